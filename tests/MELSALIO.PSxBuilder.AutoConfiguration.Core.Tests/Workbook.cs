using System.IO;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using MELSALIO.Common.ExcelLibray;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.Tests
{
    /// <summary>
    /// A configuration workbook in the layout the import reads: the three sheets (HiddenData, Local &amp; Remote,
    /// Distributed), filled through the program's Excel library.
    /// </summary>
    internal static class Workbook
    {
        public static string NewFile(string extension)
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "psx-autoconf-tests")).FullName;
            return Path.Combine(folder, Path.GetRandomFileName() + extension);
        }

        /// <summary>An empty workbook with the named sheets (the Excel library opens workbooks, it does not create them).</summary>
        public static string Create(params string[] sheetNames)
        {
            string file = NewFile(".xlsx");
            using (SpreadsheetDocument document = SpreadsheetDocument.Create(file, SpreadsheetDocumentType.Workbook))
            {
                WorkbookPart workbookPart = document.AddWorkbookPart();
                workbookPart.Workbook = new DocumentFormat.OpenXml.Spreadsheet.Workbook();
                Sheets sheets = workbookPart.Workbook.AppendChild(new Sheets());
                uint id = 1;
                foreach (string name in sheetNames)
                {
                    WorksheetPart worksheetPart = workbookPart.AddNewPart<WorksheetPart>();
                    worksheetPart.Worksheet = new Worksheet(new SheetData());
                    sheets.Append(new Sheet { Id = workbookPart.GetIdOfPart(worksheetPart), SheetId = id++, Name = name });
                }
                workbookPart.Workbook.Save();
            }
            return file;
        }

        /// <summary>
        /// A workbook for the CPU with the given local/remote area headers (row 1, one area every 4 columns from
        /// column 5) and distributed area headers (row 1, one area every 16 columns from column 5).
        /// </summary>
        public static string Configuration(string cpu, string[] localAndRemoteAreas, string[] distributedAreas)
        {
            string file = Create("HiddenData", "Local & Remote", "Distributed");
            SLDocument workbook = new SLDocument(file);

            workbook.SelectWorksheet("HiddenData");
            workbook.SetCellValue("L2", "03.00");
            workbook.SetCellValue("J12", "Automatic");
            workbook.SetCellValue("J13", "Manual");
            workbook.SetCellValue("C12", "Basic");

            workbook.SelectWorksheet("Local & Remote");
            workbook.SetCellValue(1, 4, "Area");
            workbook.SetCellValue(11, 5, cpu);
            for (int index = 0; index < localAndRemoteAreas.Length; index++)
            {
                workbook.SetCellValue(1, 5 + index * 4, localAndRemoteAreas[index]);
            }
            workbook.SetCellValue(24, 1, "EOF");

            workbook.SelectWorksheet("Distributed");
            for (int index = 0; index < distributedAreas.Length; index++)
            {
                workbook.SetCellValue(1, 5 + index * 16, distributedAreas[index]);
            }
            workbook.SetCellValue(19, 1, "EOF");

            workbook.SaveAs(file);
            workbook.Dispose();
            return file;
        }
    }
}
