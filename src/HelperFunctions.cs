using System;
using Infragistics.Win.UltraWinChart;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;



namespace WinChartinWinGrid
{
    public class HelperFunctions
    {
        /// <summary>
        /// ChartToLayout
        /// Loads the Layout from an instance of Infragistics.Win.UltraWinChart.UltraChart.
        /// </summary>
        /// <returns>
        /// Returns a copy of the layout in an instance of the ChartLayout Class
        /// </returns>
        public static ChartLayout ChartToLayout (UltraChart theChart)
        {
            ChartLayout retval = new ChartLayout();
            // Binding first makes SaveTo render the current data rather than a previous binding.
            theChart.Data.DataBind();
            retval.ChartType = theChart.ChartType;
            retval.DataSource = theChart.Data.DataSource;
            retval.X = theChart.Transform3D.XRotation;
            retval.Y = theChart.Transform3D.YRotation;
            retval.Z = theChart.Transform3D.ZRotation;
            retval.Scale = theChart.Transform3D.Scale;
            retval.TitleTop = theChart.TitleTop.Text;

            //get Image
            MemoryStream Buffer = new MemoryStream();
            // The chart is rendered as BMP into memory. Image.FromStream needs its stream open for
            // the image's lifetime, so Buffer is not disposed here.
            theChart.SaveTo(Buffer, ImageFormat.Bmp);
            retval.Image = Image.FromStream(Buffer);
            return (retval);
        }//ChartToLayout


        /// <summary>
        /// LayoutToChart
        /// Copies the parameters in the ChartLayout Object into the UltraChart object.
        /// </summary>
        /// <param name="theLayout"></param>
        public static void LayoutToChart(ChartLayout theLayout, UltraChart theChart)
        {
            // The chart type, title, rotation, scale and data source are restored. Colours stay as
            // the chart currently has them.
            theChart.ChartType = theLayout.ChartType;
            theChart.TitleTop.Text = theLayout.TitleTop;
            theChart.Transform3D.XRotation = theLayout.X;
            theChart.Transform3D.YRotation = theLayout.Y;
            theChart.Transform3D.ZRotation = theLayout.Z;
            theChart.Transform3D.Scale = theLayout.Scale;
            theChart.Data.DataSource = theLayout.DataSource;
            theChart.Data.DataBind();
        }//LayoutToChart

    }//HelperFunctions
}
