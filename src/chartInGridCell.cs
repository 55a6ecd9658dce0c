using System;
using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.UltraChart;
using Infragistics.Win.UltraWinChart;
using Excel = Microsoft.Office.Interop.Excel; 
using System.Windows.Forms;

namespace WinChartinWinGrid
{
    /// <summary>
    /// Draw filter that paints each CHART cell with a cached chart image. On hover, it lays one
    /// shared live UltraChart over the cell. The cached state lives in the cell's Tag as a
    /// ChartLayout.
    /// </summary>
    public class ChartInsideGridCellDrawFilter : IUIElementDrawFilter
    {
        #region Data Members
        
        Infragistics.Win.UltraWinChart.UltraChart _theChart;
        Infragistics.Win.UltraWinGrid.UltraGrid _theGrid;
        public delegate void ChartInfoRequestedDelegate(object Sender, ChartInfoEventArgs e);
        public event ChartInfoRequestedDelegate ChartInfoRequested;

        #endregion //Data Members

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="theGrid"></param>
        public ChartInsideGridCellDrawFilter(UltraGrid theGrid)
        {
            _theGrid = theGrid;
            // There is only one chart, and it is added to the grid's form, so its bounds are in
            // form coordinates. The grid must already sit on a form when this runs. It stays
            // hidden until the pointer enters a painted CHART cell.
            _theChart = new UltraChart();
            _theChart.Visible = false;
            theGrid.FindForm().Controls.Add(_theChart);
            _theGrid.MouseEnterElement += new UIElementEventHandler(_theGrid_MouseEnterElement);
            _theChart.MouseLeave += new EventHandler(_theChart_MouseLeave);
        } //ChartInsideGridCellDrawFilter
        #endregion //Constructor

        #region Members

        #region _currentCell
        private UltraGridCell _currentCell = null;
        public UltraGridCell CurrentCell
        {
            set { _currentCell = value; }
            get { return (_currentCell); }
        }//CurrentCell
        #endregion //_currentCell

        #region _theChart
        public UltraChart Chart
        {
            get
            {
                return _theChart;
            }
        }//Chart
        #endregion //_theChart

        #endregion //Members

        #region Event Handlers

        void _theGrid_MouseEnterElement(object sender, UIElementEventArgs e)
        {
            ShowChartInCell(e.Element, _theGrid);
        }//_theGrid_MouseEnterElement


        void _theChart_MouseLeave(object sender, EventArgs e)
        {
            // Leaving the chart writes its current rotation, scale, title, data and a freshly
            // rendered image back into the hovered cell's Tag, so the next paint shows the new
            // image.
            CurrentCell.Tag = HelperFunctions.ChartToLayout(Chart);
            Chart.Visible = false;
        } //_theChart_MouseLeave
        #endregion //Event Handlers

        #region Methods
        /// <summary>
        /// ShowChartInCell
        /// The function sets the apperience and bounds of the chart thereby 
        /// displaying the chart inside the cell.
        /// </summary>
        /// <param name="theUIElement"></param>
        /// <param name="theGrid"></param>
        private void ShowChartInCell(UIElement theUIElement, UltraGrid theGrid)
        {
            // Only a cell's text element triggers the overlay. Cells whose Tag is still null have
            // not been painted yet and are skipped until DrawElement caches a layout.
            if (theUIElement is EditorWithTextDisplayTextUIElement)
            {
                UltraGridCell theCell = theUIElement.GetContext(typeof(UltraGridCell)) as UltraGridCell;
                if (theCell != null && theCell.Column.Key == "CHART" && theCell.Tag != null)
                {
                    // find the bounds of the cell
                    CurrentCell = theCell;
                    
                    // Element rectangles are grid-relative, so the grid's Location is added below.
                    // A cell at (40,20) in a grid at (10,50) puts the chart at (50,70).
                    Rectangle newRect = theUIElement.Rect;
                    // A ClipRect narrower than Rect means the cell is partly hidden, so only the
                    // visible part is covered.
                    if (theUIElement.ClipRect.Width < theUIElement.Rect.Width)
                    {
                        newRect = theUIElement.ClipRect;
                    }
                    // assign the bounds to _theChart and display the chart
                    Chart.SetBounds(newRect.Location.X + theGrid.Location.X,
                                                         newRect.Location.Y + theGrid.Location.Y,
                                                         newRect.Width,
                                                         newRect.Height);
                    // The saved layout is applied before showing, so the live chart matches the
                    // cached image.
                    HelperFunctions.LayoutToChart(CurrentCell.Tag as ChartLayout, Chart);
                    Chart.Visible = true;
                    // The chart is a sibling of the grid on the form, so it must be raised above
                    // the grid to be seen.
                    Chart.BringToFront();
                    Chart.Focus();
                    Chart.Refresh();
                }
            }
        } //ShowChartInCell

        protected void onChartInfoRequested(ChartInfoEventArgs e)
        {
            if (ChartInfoRequested != null)
            {
                // Invokes the delegates. 
                ChartInfoRequested(this, e);
            }
            else
            {
                // Throws when no handler is attached, because a cell with a null Tag has no other
                // source for its chart data.
                throw new System.ApplicationException("The ChartInfoRequested event must be handled otherwise the Chart will not render");
            }
        }//onChartInfoRequested
        #endregion //Methods

        #region IUIElementDrawFilter Interface
        /// <summary>
        /// GetPhasesToFilter
        /// </summary>
        /// <param name="drawParams"></param>
        /// <returns></returns>
        public DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams)
        {

            // Only this phase is filtered, so the cell image is assigned before the image
            // background is drawn.
            return DrawPhase.BeforeDrawImageBackground;
        }//GetPhasesToFilter


        /// <summary>
        /// DrawElement
        /// </summary>
        /// <param name="drawPhase"></param>
        /// <param name="drawParams"></param>
        /// <returns></returns>
        public bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams)
        {
            bool retval = false;
            if (drawParams.Element is EditorWithTextDisplayTextUIElement)
            {
                UltraGridCell theCell = drawParams.Element.GetContext(typeof(UltraGridCell)) as UltraGridCell;
                if (theCell != null && theCell.Column.Key == "CHART")
                {
                    ChartLayout theLayout = theCell.Tag as ChartLayout;
                    Rectangle newRect = drawParams.Element.Rect;
                    // This is the first paint of this CHART cell. The handler configures the
                    // shared chart for this row, which is then bound and rendered at the cell's
                    // size. Its layout and image go into Tag, so later paints skip the event.
                    if (theLayout == null)
                    {
                        ChartInfoEventArgs args = new ChartInfoEventArgs(_theChart, theCell.Row);
                        onChartInfoRequested(args);
                        // These bounds stay grid-relative, since the chart is only used here to
                        // render an image of the cell's size.
                        if (drawParams.Element.ClipRect.Width < drawParams.Element.Rect.Width)
                        {
                            newRect = drawParams.Element.ClipRect;
                        }
                        else
                        {
                            newRect = drawParams.Element.Rect;
                        }
                        // assign the bounds to _theChart and display the chart
                        _theChart.SetBounds(newRect.X,
                                             newRect.Y,
                                             newRect.Width,
                                             newRect.Height);
                        ////Fill the Data in the Chart
                        _theChart.Data.DataBind();

                        //Store the chart's layout in the cell
                        theLayout = HelperFunctions.ChartToLayout(_theChart);
                        theCell.Tag = theLayout;

                    }
                    // Returning true marks the phase as handled for CHART cells only; every other
                    // element keeps default drawing.
                    retval = true;
                    // set the image
                    theCell.Appearance.Image = theLayout.Image;
                    // The image is centred horizontally and pinned to the top of the cell.
                    theCell.Appearance.ImageHAlign = Infragistics.Win.HAlign.Center;
                    theCell.Appearance.ImageVAlign = Infragistics.Win.VAlign.Top;
                }
            }
            return retval;
        } //DrawElement
        #endregion //IUIElementDrawFilter Interface
    }//ChartInsideGridCellDrawFilter

    /// <summary>
    /// ChartInfoEventArgs
    /// Is the EventArgs that is passed into the ChartInfoRequested event.
    /// The event constructs this object, sets the chart (to an instance of 
    /// Infragistics.Win.UltraWinChart.UltraChart), and the Row (the UltraGrid row 
    /// which is being painted.  
    /// 
    /// See ChartInsideGridCellDrawFilter.DrawElement() for details on how the event raised.
    /// </summary>
    public class ChartInfoEventArgs: EventArgs
    {
        /// <summary>
        /// WinChart is the one chart shared by the filter. Whatever a handler sets on it carries
        /// over to the next row unless the handler sets it again.
        /// </summary>
        private UltraChart _chart = null;
        private UltraGridRow _row = null;
        /// <summary>
        /// WinChart
        /// The Chart that must be configured
        /// </summary>
        /// 
        public UltraChart WinChart
        {
            get { return (_chart); }
        }//WinChart

        /// <summary>
        /// Row
        /// The Row that is being painted
        /// </summary>
        /// 
        public UltraGridRow Row
        {
            get { return (_row); }
        }//Row


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="Chart"></param>
        /// <param name="Row"></param>
        /// 
        public ChartInfoEventArgs(Infragistics.Win.UltraWinChart.UltraChart Chart, UltraGridRow Row)
        {
            _chart = Chart;
            _row = Row;
        }// ChartInfoEventArgs()           

     } //ChartInfoEventArgs
}
