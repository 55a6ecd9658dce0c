using System.Data;
using Xunit;

namespace WinChartinWinGrid.Tests
{
    public class ExcelFileReaderTests
    {
        [Fact]
        public void SetColAddsRowsAndColumnsAndSetsWholeColumns()
        {
            DataTable table = new DataTable();
            Assert.Null(ExcelFileReader.SetCol(null, 0, "Count", 1, typeof(int)));
            Assert.Null(ExcelFileReader.SetCol(table, 0, "", 1, typeof(int)));
            Assert.Empty(table.Columns);

            // Row equal to Rows.Count adds the row; the missing column gets the given type.
            DataColumn count = ExcelFileReader.SetCol(table, 0, "Count", 1, typeof(int));
            ExcelFileReader.SetCol(table, 1, "Count", 2, typeof(int));
            Assert.Equal(typeof(int), count.DataType);
            Assert.Equal(2, table.Rows.Count);

            // Row -1 sets every row but deleted ones.
            table.AcceptChanges();
            table.Rows[0].Delete();
            ExcelFileReader.SetCol(table, -1, "Count", 9, typeof(int));
            Assert.Equal(1, table.Rows[0]["Count", DataRowVersion.Original]);
            Assert.Equal(9, table.Rows[1]["Count"]);
        }

        [Fact]
        public void AddRowGivesNonNullableColumnsTheirDefault()
        {
            DataTable table = new DataTable();
            table.Columns.Add("Name");
            DataColumn count = table.Columns.Add("Count", typeof(int));
            count.AllowDBNull = false;
            count.DefaultValue = 4;
            Assert.Equal(0, ExcelFileReader.AddRow(table, true));
            Assert.Equal(4, table.Rows[0]["Count"]);
            Assert.Equal(DataRowState.Unchanged, table.Rows[0].RowState);
        }
    }
}
