using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Infragistics.UltraChart.Shared.Styles;

namespace WinChartinWinGrid
{
    public partial class Form1 : Form
    {
        private ChartInsideGridCellDrawFilter _drawFilter;

        public Form1()
        {
            InitializeComponent();
            // The filter adds its chart to this form, so it is created once the grid sits on it.
            _drawFilter = new ChartInsideGridCellDrawFilter(ultraGrid1);
            _drawFilter.ChartInfoRequested += new ChartInsideGridCellDrawFilter.ChartInfoRequestedDelegate(_drawFilter_ChartInfoRequested);
            ultraGrid1.DrawFilter = _drawFilter;
            ultraGrid1.DisplayLayout.Override.DefaultRowHeight = 150;
        }

        private void btnLoad_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog theDialog = new OpenFileDialog())
            {
                theDialog.Filter = "Excel workbooks (*.xls;*.xlsx;*.xml)|*.xls;*.xlsx;*.xml";
                if (theDialog.ShowDialog(this) != DialogResult.OK)
                    return;
                DataTable theTable = ExcelFileReader.ReadExcelFile(theDialog.FileName);
                if (theTable == null)
                    MessageBox.Show(this, "The file could not be imported: " + theDialog.FileName, Text);
                else
                    ShowTable(theTable);
            }
        }

        /// <summary>
        /// Shows the table in the grid with a CHART column, whose cells the draw filter fills.
        /// </summary>
        public void ShowTable(DataTable theTable)
        {
            theTable.Columns.Add("CHART");
            ultraGrid1.DataSource = theTable;
            ultraGrid1.DisplayLayout.Bands[0].Columns["CHART"].Width = 250;
        }

        /// <summary>
        /// Configures the shared chart for e.Row. Everything is set every time, since whatever is left
        /// set carries over to the next row; each row gets a data source of its own, which its
        /// ChartLayout keeps.
        /// </summary>
        void _drawFilter_ChartInfoRequested(object Sender, ChartInfoEventArgs e)
        {
            e.WinChart.ChartType = ChartType.ColumnChart3D;
            e.WinChart.TitleTop.Text = e.Row.Cells[0].Text;
            DataTable theData = new DataTable();
            List<object> theValues = new List<object>();
            for (int i = 1; i < e.Row.Cells.Count; i++)
            {
                // The import gives every cell as text, so the numbers are parsed here.
                double theValue;
                if (double.TryParse(e.Row.Cells[i].Text, out theValue))
                {
                    theData.Columns.Add(e.Row.Cells[i].Column.Key, typeof(double));
                    theValues.Add(theValue);
                }
            }
            theData.Rows.Add(theValues.ToArray());
            e.WinChart.Data.DataSource = theData;
        }
    }
}
