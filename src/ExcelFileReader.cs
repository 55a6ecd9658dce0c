using System;
using System.Data;
using System.Reflection;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using Excel = Microsoft.Office.Interop.Excel; 
using System.Diagnostics;

namespace WinChartinWinGrid
{
    public class ExcelFileReader
    {
        public ExcelFileReader()
        {
          
        }
        /// <summary>
        /// Opens the file in its own Excel instance and saves it as XML Spreadsheet to a fixed path
        /// under CommonAppDataPath. It then parses the first worksheet table into columns named by
        /// the first row. Returns null on failure or when there is no table.
        /// </summary>
        public static DataTable ReadExcelFile(string ExcelFile)
        {
            List<int> processIDsBefore = new List<int>();
            int newProcessCount = 0;
            int processID = 0;
            // Because the name is fixed, concurrent calls would share this one file.
            string xmlFileName = System.Windows.Forms.Application.CommonAppDataPath + @"\TestExcel.xsl";
            try
            {
                Excel.ApplicationClass theExcelApp = null;
                Excel.Workbook theWorkBook = null;

                try
                {
                    // Get all current Excel Processes prior to opening a new one
                    foreach (Process theProcess in Process.GetProcessesByName("EXCEL"))
                    {
                        processIDsBefore.Add(theProcess.Id);
                    }

                    // The process Ids before and after the start are compared. For example, 100 and
                    // 200 before and 200 and 450 after gives 450, even though 100 has exited.
                    theExcelApp = new Microsoft.Office.Interop.Excel.ApplicationClass();

                    // Get all current Excel processes after opening a new one
                    foreach (Process theProcess in Process.GetProcessesByName("EXCEL"))
                    {
                        if (!processIDsBefore.Contains(theProcess.Id))
                        {
                            newProcessCount++;
                            processID = theProcess.Id;
                        }
                    }

                    // The main process ID of the Excel app is the one new process ID. With none, or with
                    // another Excel started at the same time, it is not known and none is killed.
                    if (newProcessCount != 1)
                        processID = 0;

                    // With alerts off, SaveAs over an existing file does not prompt.
                    theExcelApp.DisplayAlerts = false;
                    theWorkBook = theExcelApp.Workbooks.Open(ExcelFile, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                        Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    // xlXMLSpreadsheet writes the namespaces registered on the XmlNamespaceManager
                    // below.
                    theWorkBook.SaveAs(xmlFileName, Excel.XlFileFormat.xlXMLSpreadsheet, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                        Excel.XlSaveAsAccessMode.xlNoChange, Excel.XlSaveConflictResolution.xlLocalSessionChanges, true, Type.Missing, Type.Missing, Type.Missing);

                    do
                    {
                        // Messages are pumped until Excel reports the workbook saved.
                        System.Windows.Forms.Application.DoEvents();
                    }
                    while (theWorkBook.Saved == false);
                       
                }
                catch (Exception ex)
                {
                    string Error = "The ExcelFile Couldnt be opened " + ex.Message;
                }
                finally
                {
                    if (theWorkBook != null)
                        theWorkBook.Close(true, xmlFileName, false);
                    theExcelApp.ScreenUpdating = true;
                    theExcelApp.UserControl = false;
                    theExcelApp.DisplayAlerts = false;

                    if (theWorkBook != null)
                    {
                        // COM references are released before Quit so Excel is not held open by
                        // this process.
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(theWorkBook);
                        theWorkBook = null;
                    }

                    theExcelApp.Workbooks.Close();
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(theExcelApp.Workbooks);

                    theExcelApp.Quit();
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(theExcelApp);
                    theExcelApp = null;

                    // Kill only the Excel process we created, not all EXCEL process running. Once it
                    // has exited after Quit, it is no longer listed.
                    foreach (Process theProcess in Process.GetProcessesByName("EXCEL"))
                    {
                        if (theProcess.Id == processID)
                        {
                            theProcess.Kill();
                        }
                    }
                    // The collection finalizes any remaining runtime-callable wrappers.
                    GC.Collect();
                }

                DataTable theTable = new DataTable();

                XmlDocument xmldoc = new XmlDocument();
                // With no resolver, loading fetches no external DTDs or entities.
                xmldoc.XmlResolver = null;
                xmldoc.Load(xmlFileName);
                XmlNamespaceManager xmlnsmgr = new XmlNamespaceManager(xmldoc.NameTable);
                xmlnsmgr.AddNamespace("o", "urn:schemas-microsoft-com:office:office");
                xmlnsmgr.AddNamespace("x", "urn:schemas-microsoft-com:office:excel");
                xmlnsmgr.AddNamespace("ss", "urn:schemas-microsoft-com:office:spreadsheet");


                // SelectSingleNode returns only the first Worksheet's Table.
                XmlElement theTableNode = (XmlElement)xmldoc.DocumentElement.SelectSingleNode(@"//ss:Worksheet/ss:Table", xmlnsmgr);
                if (theTableNode == null)
                    return null;

                XmlNodeList list = theTableNode.SelectNodes("ss:Row", xmlnsmgr);
                // A value of -1 marks the header row. Data rows start at 0, matching the DataTable
                // row index, so each SetCol call appends the next row. A Row element without cells,
                // such as a formatted empty row, adds no row and is not counted.
                int rowNumber = -1;
                int colNumber = 0;
                Dictionary<int, string> theHeader = new Dictionary<int, string>();
                foreach (XmlElement rowItem in list)
                {
                    XmlNodeList cells = rowItem.SelectNodes("ss:Cell", xmlnsmgr);
                    colNumber = 0;
                    foreach (XmlElement item in cells)
                    {
                        //If the Excel can Contain Decimals they can be imported as exponential strings
                        //Some Extra care has to be taken while imprting the xml if it contains strings
                        //so the below lines will take care of exponential data(Decimal)
                        if (item.InnerXml.IndexOf("String") < 0)
                        {
                            try
                            {
                                // Non-string cells that parse as a float, including exponent form,
                                // are rounded to 3 decimals. For example, "1.2345678E-1" becomes
                                // 0.123. The file writes numbers with a period whatever the culture.
                                // Cells that do not parse keep their text.
                                item.InnerText = Convert.ToString(Math.Round(Decimal.Parse(item.InnerText, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture),3));
                            }
                            catch (Exception)
                            {
                                
                            }
                        }
                        if (rowNumber == -1)
                        { 
                            // Each header cell becomes a column, and theHeader maps its position
                            // to the column name. Duplicate header text makes Columns.Add throw,
                            // which aborts the import with null.
                            theTable.Columns.Add(item.InnerText);
                            theHeader[colNumber++] = item.InnerText;
                        }
                        else
                        {
                            if (item.Attributes["ss:Index"] != null)
                            {
                                // ss:Index is 1-based and follows skipped empty cells. For
                                // example, ss:Index="4" writes to column position 3.
                                colNumber = int.Parse(item.Attributes["ss:Index"].InnerText) - 1;
                            }
                            // A data cell past the header width has no key in theHeader, so the
                            // lookup throws and the import returns null.
                            ExcelFileReader.SetCol(theTable, rowNumber, theHeader[colNumber++], item.InnerText, typeof(string));
                        }
                    }
                    if (cells.Count > 0)
                        rowNumber++;
                }

                return theTable;
            }
            catch (Exception ex)
            {
                string Error = "Please Format the Excel File and Load Again!Import aborted!!";
                return null;
            }
            finally
            {
                // This runs after either return. File.Delete does nothing when the file is absent.
                File.Delete(xmlFileName);
            }

        }


        /// <summary>
        /// Use this method to add rows to populate the columns with a value
        /// Without adding rows, attempting to set the value of the table will throw
        /// an exception.  This method loops through all the columns in the datatable, 
        /// verifies the type, and sets a value of DBNull.Value if the column allows nulls
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static int AddRow(DataTable dt, bool AcceptChanges)
        {
            // Non-nullable columns with a real default get that default. Every other entry stays
            // null, which Rows.Add fills with the column default.
            object[] _RowData = new object[dt.Columns.Count];

            for (int i = 0; (i < dt.Columns.Count); i++)
            {
                if (!(dt.Columns[i].AllowDBNull))
                {
                    if ((!(dt.Columns[i].DefaultValue == null) && !(dt.Columns[i].DefaultValue == System.DBNull.Value)))
                    {
                            _RowData[i] = dt.Columns[i].DefaultValue;
                    }
                }
            }
            dt.Rows.Add(_RowData);
            if (AcceptChanges == true)
            {
                dt.AcceptChanges();
            }
            // Returns the index of the new row.
            return (dt.Rows.Count - 1);
        }//AddRow

  
        /// <summary>
        /// Use this method to set the value of a specific field in the DataTable
        /// where the value to set is of some sort of primative type (int, decimal, char, string, etc...
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="ColumnName"></param>
        /// <param name="Value"></param>
        /// <returns></returns>
        public static DataColumn SetCol(DataTable dt, int Row, string ColumnName, object Value, Type TypeOfValue)
        {
            // A null table or a null or empty column name changes nothing and returns null.
            if (!(dt == null) && !(ColumnName == null) && (ColumnName != "")) 
            {
                if ((Value == null))
                {
                    Value = System.DBNull.Value;
                }
                int intColumnNbr = -1;
                DataColumn theColumn = null;

                if (dt.Columns.Contains(ColumnName))
                {
                    theColumn = dt.Columns[ColumnName];
                }
                else
                {
                    // A missing column is created with TypeOfValue.
                    theColumn = dt.Columns.Add(ColumnName, TypeOfValue);
                }

                // ReadOnly is cleared on the column itself and stays cleared.
                if (theColumn.ReadOnly)
                    theColumn.ReadOnly = false;

                intColumnNbr = theColumn.Ordinal;

                //if unassigned, assume this is for the next row to add
                if (dt.Rows.Count == Row && Row >= 0)
                {
                    AddRow(dt, false);
                }

                if (Row >= 0)
                {
                    dt.Rows[Row][intColumnNbr] = Value;
                }
                else if (Row == -1)
                {
                    //set all rows for this field agregrately, skip deleted... 
                    try
                    {
                        for (Row = 0; Row < dt.Rows.Count; Row++)
                        {
                            if (dt.Rows[Row].RowState != DataRowState.Deleted)
                                dt.Rows[Row][intColumnNbr] = Value;
                        }
                    }
                    catch (Exception ex)
                    {
                        //this is not a good thing, but we'll continue...
                    }
                }

                return (theColumn);
            }
            else
                return null;
        }//SetCol
    }//ExcelFileReader


}
