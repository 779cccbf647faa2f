using System;
using System.Linq;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using System.Reflection;

namespace LANTALIO
{
    /// <summary>
    /// Static helper whose only method writes a DataGridView into a new Excel workbook through COM
    /// automation and saves it.
    /// </summary>
    class Excel1
    {
        /// <summary>
        /// 导出Excel(DataGridView)控件
        /// </summary>
        /// <param name="lv">DataGridView控件</param>
        /// <param name="strFileName">保存的目标文件</param>
        public static void ExcelExport(DataGridView lv, string str1, string strFileName)
        {
            // Declared outside the try block so the catch block can still quit an Excel instance
            // that was already started.
            Microsoft.Office.Interop.Excel.Application oXL = null;
            try
            {
                // The grid's last row is never exported, so a grid of one row or none has nothing
                // to save.
                if (lv.Rows.Count <= 1)
                {
                    MessageBox.Show("无保存数据", "提示");
                    return;
                }
                Microsoft.Office.Interop.Excel.Workbook oWB;
                Microsoft.Office.Interop.Excel.Worksheet oSheet;
                Microsoft.Office.Interop.Excel.Range oRange;
                //Start Excel and get Application object.
                oXL = (Microsoft.Office.Interop.Excel.Application)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046")));

                //Get a new workbook.
                oWB = (Microsoft.Office.Interop.Excel.Workbook)(oXL.Workbooks.Add(Missing.Value));
                // Excel collections and cells are 1-based, so this is the first sheet.
                oSheet = (Microsoft.Office.Interop.Excel.Worksheet)oWB.Worksheets[1];

                int i;
                /*生成字段名称*/
                for (i = 0; i < lv.Columns.Count; i++)
                {
                    // Headers fill sheet row 1, and grid column i goes to sheet column i + 1.
                    oSheet.Cells[1, i + 1] = lv.Columns[i].HeaderText;
                }

                // count holds the last sheet row written; it starts at 1 for the header row.
                int count = 1;
                int j = 1;
                foreach (DataGridViewRow row in lv.Rows)
                {
                    // Skips the grid's last row: with 4 grid rows, rows 0 to 2 go to sheet rows 2
                    // to 4, and count ends at 4.
                    if (lv.Rows.IndexOf(row) >= lv.Rows.Count - 1)
                        break;
                    j = 1;
                    count++;
                    foreach (DataGridViewCell cell in row.Cells)
                    {
                        // A null cell value becomes an empty string.
                        oSheet.Cells[count, j] = Convert.ToString(cell.Value);
                        j++;
                    }
                }

                //设置列宽
                oSheet.Columns[1, Missing.Value].ColumnWidth = 8;
                oSheet.Columns[2, Missing.Value].ColumnWidth = 12;
                oSheet.Columns[3, Missing.Value].ColumnWidth = 12;
                oSheet.Columns[4, Missing.Value].ColumnWidth = 12;
                oSheet.Columns[5, Missing.Value].ColumnWidth = 24;
                //设置标题字体加粗
                oSheet.Rows[1, Missing.Value].Font.Bold = true;
                //设置标题的行高
                oSheet.Rows[1, Missing.Value].RowHeight = 22.857142857142858;

                Excel.Borders border = null;
                // With count 4 the range is "A1:E4", covering the header and data rows but only
                // columns A to E.
                oRange = oSheet.get_Range("A1:E" + count, Missing.Value);
                oRange.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                border = oRange.Borders;
                border.LineStyle = Excel.XlLineStyle.xlContinuous;
                border.Weight = 2d;
                //禁止Excel警示
                oXL.DisplayAlerts = false;

                // DisplayAlerts is already off, so this save does not wait on an Excel prompt.
                oWB.SaveAs(strFileName, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Excel.XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);

                oWB.Close(true, Type.Missing, Type.Missing);//关闭Excel
                oXL.Quit();
                oXL = null;
            }
            catch (Exception theException)
            {
                // Any failure, including Excel not being installed, is shown to the user. An Excel
                // already started is quit without saving.
                if (oXL != null)
                {
                    oXL.DisplayAlerts = false;
                    oXL.Quit();
                }
                MessageBox.Show(theException.Message, "错误提示");
            }
        }
    }
}
