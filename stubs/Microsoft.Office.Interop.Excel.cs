// Stand-in for Microsoft Excel and its interop assembly: a host program that this machine lacks.
// Only the members that ExcelFileReader calls. It opens only workbooks already saved as XML
// Spreadsheet 2003 and saves them unchanged; the rest does nothing.
using System.IO;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlFileFormat { xlXMLSpreadsheet = 46 }

    public enum XlSaveAsAccessMode { xlNoChange = 1 }

    public enum XlSaveConflictResolution { xlLocalSessionChanges = 2 }

    public class ApplicationClass
    {
        public bool DisplayAlerts { get; set; }
        public bool ScreenUpdating { get; set; }
        public bool UserControl { get; set; }
        public Workbooks Workbooks { get; } = new Workbooks();

        public void Quit()
        {
        }
    }

    public class Workbooks
    {
        public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password,
            object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable,
            object Notify, object Converter, object AddToMru, object Local, object CorruptLoad)
        {
            if (!File.Exists(Filename))
                throw new FileNotFoundException("The workbook could not be found.", Filename);
            return new Workbook(Filename);
        }

        public void Close()
        {
        }
    }

    public class Workbook
    {
        private readonly string _fileName;

        internal Workbook(string fileName)
        {
            _fileName = fileName;
        }

        public bool Saved { get; set; } = true;

        public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword,
            object ReadOnlyRecommended, object CreateBackup, XlSaveAsAccessMode AccessMode, object ConflictResolution,
            object AddToMru, object TextCodepage, object TextVisualLayout, object Local)
        {
            if (XlFileFormat.xlXMLSpreadsheet.Equals(FileFormat))
                File.Copy(_fileName, (string)Filename, true);
            Saved = true;
        }

        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
        }
    }
}
