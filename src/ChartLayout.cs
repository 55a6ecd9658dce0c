/*
 * Holds a chart's type, data source, rendered image, colour appearance, top title and 3D view as
 * plain fields and properties with no checks, so any value set, null included, is returned
 * unchanged. HelperFunctions.ChartToLayout fills one from an UltraChart, and LayoutToChart copies
 * the type, title, rotation, scale and data source back.
 */
using System;

using Infragistics.UltraChart.Resources.Appearance;
using Infragistics.UltraChart.Shared.Styles;
using System.Drawing;

namespace WinChartinWinGrid
{
    /// <summary>
    /// ChartLayout Class
    /// This class manages the state of the 
    /// chart so that saving and restoring the chart between requests is possible.
    /// </summary>
    public class ChartLayout   
    {
        #region Data Members
        /// <summary>
        /// X, Y and Z hold the rotation about each axis and Scale the zoom, copied to and from the
        /// chart's Transform3D.
        /// </summary>
        public float X;
        public float Y;
        public float Z;
        public float Scale;

        private ChartType _ChartType;
        private Object _DataSource;
        /// <summary>
        /// Image holds a bitmap snapshot of the chart that the grid draws in the cell while the
        /// live chart is hidden.
        /// </summary>
        private Image _Image;
        private ColorAppearance _ColorAppearance;
        private string _TitleTop;

        #endregion //Data Members

        #region Properties

        public ChartType ChartType
        {
            set
            {
                _ChartType = value;
            }
            get
            {
                return (_ChartType);
            }
        }// ChartType

        public object DataSource
        {
            set
            {
                _DataSource = value;
            }
            get
            {
                return (_DataSource);
            }
        }//DataSource

        public Image Image
        {
            set
            {
                _Image = value;
            }
            get
            {
                return (_Image);
            }
        }//Image

        public ColorAppearance ColorModel
        {
            set
            {
                _ColorAppearance = value;
            }
            get
            {
                return (_ColorAppearance);
            }
        }//ColorModel

        public string TitleTop
        {
            set
            {
                _TitleTop = value;
            }
            get
            {
                return (_TitleTop);
            }
        }//TitleTop



        #endregion //Properties
    }//ChartLayout
}
