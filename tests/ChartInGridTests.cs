using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.UltraChart.Shared.Styles;
using Infragistics.Win.UltraWinChart;
using Infragistics.Win.UltraWinGrid;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WinChartinWinGrid.Tests
{
    public class ChartInGridTests
    {
        private UltraGrid _grid;
        private UltraChart _chart;
        // The rows whose charts were requested, in order.
        private readonly List<UltraGridRow> _requested = new List<UltraGridRow>();

        // Form1 as Program.Main starts it, showing what an Excel import gives: every cell as text.
        private Form1 ShowSheet()
        {
            Form1 form = new Form1();
            form.Show();
            _grid = form.Controls.OfType<UltraGrid>().Single();
            _chart = form.Controls.OfType<UltraChart>().Single();
            ((ChartInsideGridCellDrawFilter)_grid.DrawFilter).ChartInfoRequested += (sender, e) => _requested.Add(e.Row);
            DataTable table = new DataTable();
            table.Columns.Add("Name");
            table.Columns.Add("Q1");
            table.Columns.Add("Q2");
            table.Rows.Add("North", "3", "5.5");
            table.Rows.Add("South", "7", "n/a");
            form.ShowTable(table);
            return form;
        }

        private static void Paint(Control control)
        {
            using (Bitmap bitmap = new Bitmap(control.Width, control.Height))
                control.DrawToBitmap(bitmap, new Rectangle(Point.Empty, bitmap.Size));
        }

        // Stands in for the pointer, which no test can move.
        private static void Raise(Control control, string handler, EventArgs e)
        {
            typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });
        }

        private static MouseEventArgs At(int x, int y)
        {
            return new MouseEventArgs(MouseButtons.None, 0, x, y, 0);
        }

        [Fact]
        public void FirstPaintCachesEachRowsChartInItsCell()
        {
            using (ShowSheet())
            {
                Paint(_grid);
                Paint(_grid);
                Assert.Equal(2, _requested.Count);
                Size cellSize = new Size(_grid.DisplayLayout.Bands[0].Columns["CHART"].Width, _grid.DisplayLayout.Override.DefaultRowHeight);
                foreach (UltraGridRow row in _requested)
                {
                    UltraGridCell cell = row.Cells["CHART"];
                    ChartLayout layout = Assert.IsType<ChartLayout>(cell.Tag);
                    Assert.Equal(cellSize, layout.Image.Size);
                    Assert.Same(layout.Image, cell.Appearance.Image);
                    Assert.Equal(row.Cells[0].Text, layout.TitleTop);
                }
                // Each row's layout keeps that row's numbers; text that is no number is left out.
                Assert.Equal(new object[] { 3.0, 5.5 }, ((DataTable)((ChartLayout)_requested[0].Cells["CHART"].Tag).DataSource).Rows[0].ItemArray);
                Assert.Equal(new object[] { 7.0 }, ((DataTable)((ChartLayout)_requested[1].Cells["CHART"].Tag).DataSource).Rows[0].ItemArray);
            }
        }

        [Fact]
        public void FilterWithoutChartInfoHandlerThrowsAtFirstPaint()
        {
            using (ShowSheet())
            {
                _grid.DrawFilter = new ChartInsideGridCellDrawFilter(_grid);
                Assert.Throws<ApplicationException>(() => Paint(_grid));
            }
        }

        [Fact]
        public void HoverShowsLiveChartAndLeavingKeepsItsState()
        {
            using (ShowSheet())
            {
                Paint(_grid);
                Assert.False(_chart.Visible);
                // The filter rendered the last CHART cell painted at that cell's rectangle.
                Rectangle cellRect = _chart.Bounds;
                UltraGridCell cell = _requested[1].Cells["CHART"];
                ChartLayout before = (ChartLayout)cell.Tag;
                // Another chart type, as a handler may set for another row.
                _chart.ChartType = (ChartType)1;

                Raise(_grid, "OnMouseMove", At(cellRect.X + 5, cellRect.Y + 5));
                Assert.True(_chart.Visible);
                Assert.Equal(new Rectangle(cellRect.X + _grid.Left, cellRect.Y + _grid.Top, cellRect.Width, cellRect.Height), _chart.Bounds);
                Assert.Equal("South", _chart.TitleTop.Text);
                Assert.Equal(before.ChartType, _chart.ChartType);

                _chart.Transform3D.XRotation = 45;
                Raise(_chart, "OnMouseLeave", EventArgs.Empty);
                ChartLayout after = Assert.IsType<ChartLayout>(cell.Tag);
                Assert.NotSame(before, after);
                Assert.Equal(45, after.X);
                Assert.False(_chart.Visible);
                Paint(_grid);
                Assert.Same(after.Image, cell.Appearance.Image);

                // The row's title cell, in another column.
                Raise(_grid, "OnMouseMove", At(5, cellRect.Y + 5));
                Assert.False(_chart.Visible);
            }
        }
    }
}
