using DocumentFormat.OpenXml.Spreadsheet;

namespace MELSALIO.Common.ExcelLibray
{
    /// <summary>
    /// Cell style made by SLDocument.CreateStyle and applied with SetCellStyle; what is left unset
    /// keeps the cell's current formatting.
    /// </summary>
    public class SLStyle
    {
        public SLStyle()
        {
            this.Font = new SLFont();
            this.Alignment = new SLAlignment();
        }

        public SLFont Font { get; private set; }

        public SLAlignment Alignment { get; private set; }
    }

    public class SLFont
    {
        public bool? Bold { get; set; }
    }

    public class SLAlignment
    {
        public HorizontalAlignmentValues? Horizontal { get; set; }
    }
}
