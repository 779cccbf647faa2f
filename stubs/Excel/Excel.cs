// Stand-in for Microsoft.Office.Interop.Excel. Excel is a host program that Mono cannot start, and its
// interop assembly is not served: this declares only the types and members that Excel1 uses, with no
// behaviour. Excel1 creates the application through COM, which fails here, and shows its own error.
namespace Microsoft.Office.Interop.Excel
{
    public interface Application
    {
        Workbooks Workbooks { get; }
        bool DisplayAlerts { get; set; }
        void Quit();
    }

    public interface Workbooks
    {
        Workbook Add(object Template);
    }

    public interface Workbook
    {
        Sheets Worksheets { get; }
        void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword,
            object ReadOnlyRecommended, object CreateBackup, XlSaveAsAccessMode AccessMode,
            object ConflictResolution, object AddToMru, object TextCodepage, object TextVisualLayout,
            object Local);
        void Close(object SaveChanges, object Filename, object RouteWorkbook);
    }

    public interface Sheets
    {
        object this[object Index] { get; }
    }

    public interface Worksheet
    {
        Range Cells { get; }
        Range Columns { get; }
        Range Rows { get; }
        Range get_Range(object Cell1, object Cell2);
    }

    public interface Range
    {
        dynamic this[object RowIndex, object ColumnIndex] { get; set; }
        object HorizontalAlignment { get; set; }
        Borders Borders { get; }
    }

    public interface Borders
    {
        object LineStyle { get; set; }
        object Weight { get; set; }
    }

    public enum XlHAlign
    {
        xlHAlignCenter
    }

    public enum XlLineStyle
    {
        xlContinuous
    }

    public enum XlSaveAsAccessMode
    {
        xlNoChange
    }
}
