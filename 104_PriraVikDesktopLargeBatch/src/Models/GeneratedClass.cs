/*
 * Builds the parts of an Open XML spreadsheet package with the DocumentFormat.OpenXml SDK.
 * CreateWorkbookPart adds one worksheet part under relationship id "rId1" and fills it with a
 * sheet whose cell A1 holds 101. It then writes the workbook element, whose single sheet "Results"
 * points at that same id. Two further worksheet builders lay out the same sheet with 102 and 103
 * in A1. AddStylePart adds a stylesheet whose cell format index 1 is a centered red fill. It reads
 * spreadsheet.WorkbookPart, so that part must already exist when it is called.
 */
using System;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace PriraVik.Desktop.LargeBatch.Models
{
    internal class GeneratedClass
    {
        // Creates an WorkbookPart instance and adds to its children.
        public void CreateWorkbookPart(DocumentFormat.OpenXml.Packaging.WorkbookPart part)
        {
            // The relationship id is given explicitly because the Sheet element in
            // GeneratePartContent refers to the worksheet by the literal "rId1". If the two
            // strings differ, the workbook names a sheet it cannot resolve.
            DocumentFormat.OpenXml.Packaging.WorksheetPart worksheetPart3 = part.AddNewPart<DocumentFormat.OpenXml.Packaging.WorksheetPart>("rId1");
            GenerateWorksheetPart3Content(worksheetPart3);

            // The Workbook element is built after the worksheet part exists, so the sheet
            // reference it writes has a matching relationship in the package.
            GeneratePartContent(part);
        }

        // Generates content of worksheetPart1.
        private void GenerateWorksheetPart1Content(DocumentFormat.OpenXml.Packaging.WorksheetPart worksheetPart1)
        {
            // DyDescent on rows and sheet format is an x14ac attribute. Declaring that prefix and
            // marking it Ignorable lets readers that do not know the extension skip the attribute
            // instead of rejecting the file.
            DocumentFormat.OpenXml.Spreadsheet.Worksheet worksheet1 = new DocumentFormat.OpenXml.Spreadsheet.Worksheet() { MCAttributes = new DocumentFormat.OpenXml.MarkupCompatibilityAttributes() { Ignorable = "x14ac" } };
            worksheet1.AddNamespaceDeclaration("r", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
            worksheet1.AddNamespaceDeclaration("mc", "http://schemas.openxmlformats.org/markup-compatibility/2006");
            worksheet1.AddNamespaceDeclaration("x14ac", "http://schemas.microsoft.com/office/spreadsheetml/2009/9/ac");
            // The dimension reports that the used range is the single cell A1, which matches the
            // one row and one cell added below.
            DocumentFormat.OpenXml.Spreadsheet.SheetDimension sheetDimension1 = new DocumentFormat.OpenXml.Spreadsheet.SheetDimension() { Reference = "A1" };

            DocumentFormat.OpenXml.Spreadsheet.SheetViews sheetViews1 = new DocumentFormat.OpenXml.Spreadsheet.SheetViews();
            // TabSelected marks this sheet's tab as selected. The other two builders leave it
            // unset.
            DocumentFormat.OpenXml.Spreadsheet.SheetView sheetView1 = new DocumentFormat.OpenXml.Spreadsheet.SheetView() { TabSelected = true, WorkbookViewId = (UInt32Value)0U };

            sheetViews1.Append(sheetView1);
            DocumentFormat.OpenXml.Spreadsheet.SheetFormatProperties sheetFormatProperties1 = new DocumentFormat.OpenXml.Spreadsheet.SheetFormatProperties() { DefaultRowHeight = 15D, DyDescent = 0.25D };

            DocumentFormat.OpenXml.Spreadsheet.SheetData sheetData1 = new DocumentFormat.OpenXml.Spreadsheet.SheetData();

            // Spans "1:1" says the row's cells run from column 1 to column 1. This matches the
            // single cell A1.
            DocumentFormat.OpenXml.Spreadsheet.Row row1 = new DocumentFormat.OpenXml.Spreadsheet.Row() { RowIndex = (UInt32Value)1U, Spans = new ListValue<StringValue>() { InnerText = "1:1" }, DyDescent = 0.25D };

            DocumentFormat.OpenXml.Spreadsheet.Cell cell1 = new DocumentFormat.OpenXml.Spreadsheet.Cell() { CellReference = "A1" };
            DocumentFormat.OpenXml.Spreadsheet.CellValue cellValue1 = new DocumentFormat.OpenXml.Spreadsheet.CellValue();
            // No DataType is set on the cell, so SpreadsheetML reads the text as a number rather
            // than a shared or inline string.
            cellValue1.Text = "103";

            cell1.Append(cellValue1);

            row1.Append(cell1);

            sheetData1.Append(row1);
            // Page margins are in inches: 0.7 at left and right, 0.75 at top and bottom, and 0.3
            // for header and footer.
            DocumentFormat.OpenXml.Spreadsheet.PageMargins pageMargins1 = new DocumentFormat.OpenXml.Spreadsheet.PageMargins() { Left = 0.7D, Right = 0.7D, Top = 0.75D, Bottom = 0.75D, Header = 0.3D, Footer = 0.3D };

            // The SpreadsheetML schema fixes the order of worksheet children (dimension, views,
            // format, data, margins). Appending them in a different order yields a file that
            // strict readers refuse.
            worksheet1.Append(sheetDimension1);
            worksheet1.Append(sheetViews1);
            worksheet1.Append(sheetFormatProperties1);
            worksheet1.Append(sheetData1);
            worksheet1.Append(pageMargins1);

            // Assigning Worksheet sets the root element that this part saves.
            worksheetPart1.Worksheet = worksheet1;
        }

        // Generates content of worksheetPart2.
        private void GenerateWorksheetPart2Content(DocumentFormat.OpenXml.Packaging.WorksheetPart worksheetPart2)
        {
            DocumentFormat.OpenXml.Spreadsheet.Worksheet worksheet1 = new DocumentFormat.OpenXml.Spreadsheet.Worksheet() { MCAttributes = new DocumentFormat.OpenXml.MarkupCompatibilityAttributes() { Ignorable = "x14ac" } };
            worksheet1.AddNamespaceDeclaration("r", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
            worksheet1.AddNamespaceDeclaration("mc", "http://schemas.openxmlformats.org/markup-compatibility/2006");
            worksheet1.AddNamespaceDeclaration("x14ac", "http://schemas.microsoft.com/office/spreadsheetml/2009/9/ac");
            DocumentFormat.OpenXml.Spreadsheet.SheetDimension sheetDimension1 = new DocumentFormat.OpenXml.Spreadsheet.SheetDimension() { Reference = "A1" };

            DocumentFormat.OpenXml.Spreadsheet.SheetViews sheetViews1 = new DocumentFormat.OpenXml.Spreadsheet.SheetViews();
            // This is the same layout as GenerateWorksheetPart1Content, except that the sheet view
            // is not tab-selected and A1 holds 102.
            DocumentFormat.OpenXml.Spreadsheet.SheetView sheetView1 = new DocumentFormat.OpenXml.Spreadsheet.SheetView() { WorkbookViewId = (UInt32Value)0U };

            sheetViews1.Append(sheetView1);
            DocumentFormat.OpenXml.Spreadsheet.SheetFormatProperties sheetFormatProperties1 = new DocumentFormat.OpenXml.Spreadsheet.SheetFormatProperties() { DefaultRowHeight = 15D, DyDescent = 0.25D };

            DocumentFormat.OpenXml.Spreadsheet.SheetData sheetData1 = new DocumentFormat.OpenXml.Spreadsheet.SheetData();

            DocumentFormat.OpenXml.Spreadsheet.Row row1 = new DocumentFormat.OpenXml.Spreadsheet.Row() { RowIndex = (UInt32Value)1U, Spans = new ListValue<StringValue>() { InnerText = "1:1" }, DyDescent = 0.25D };

            DocumentFormat.OpenXml.Spreadsheet.Cell cell1 = new DocumentFormat.OpenXml.Spreadsheet.Cell() { CellReference = "A1" };
            DocumentFormat.OpenXml.Spreadsheet.CellValue cellValue1 = new DocumentFormat.OpenXml.Spreadsheet.CellValue();
            cellValue1.Text = "102";

            cell1.Append(cellValue1);

            row1.Append(cell1);

            sheetData1.Append(row1);
            DocumentFormat.OpenXml.Spreadsheet.PageMargins pageMargins1 = new DocumentFormat.OpenXml.Spreadsheet.PageMargins() { Left = 0.7D, Right = 0.7D, Top = 0.75D, Bottom = 0.75D, Header = 0.3D, Footer = 0.3D };

            worksheet1.Append(sheetDimension1);
            worksheet1.Append(sheetViews1);
            worksheet1.Append(sheetFormatProperties1);
            worksheet1.Append(sheetData1);
            worksheet1.Append(pageMargins1);

            worksheetPart2.Worksheet = worksheet1;
        }

        // Generates content of worksheetPart3.
        private void GenerateWorksheetPart3Content(DocumentFormat.OpenXml.Packaging.WorksheetPart worksheetPart3)
        {
            DocumentFormat.OpenXml.Spreadsheet.Worksheet worksheet1 = new DocumentFormat.OpenXml.Spreadsheet.Worksheet() { MCAttributes = new DocumentFormat.OpenXml.MarkupCompatibilityAttributes() { Ignorable = "x14ac" } };
            worksheet1.AddNamespaceDeclaration("r", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
            worksheet1.AddNamespaceDeclaration("mc", "http://schemas.openxmlformats.org/markup-compatibility/2006");
            worksheet1.AddNamespaceDeclaration("x14ac", "http://schemas.microsoft.com/office/spreadsheetml/2009/9/ac");
            DocumentFormat.OpenXml.Spreadsheet.SheetDimension sheetDimension1 = new DocumentFormat.OpenXml.Spreadsheet.SheetDimension() { Reference = "A1" };

            DocumentFormat.OpenXml.Spreadsheet.SheetViews sheetViews1 = new DocumentFormat.OpenXml.Spreadsheet.SheetViews();
            // The sheet view refers to workbook view 0, the only WorkbookView that
            // GeneratePartContent appends.
            DocumentFormat.OpenXml.Spreadsheet.SheetView sheetView1 = new DocumentFormat.OpenXml.Spreadsheet.SheetView() { WorkbookViewId = (UInt32Value)0U };

            sheetViews1.Append(sheetView1);
            DocumentFormat.OpenXml.Spreadsheet.SheetFormatProperties sheetFormatProperties1 = new DocumentFormat.OpenXml.Spreadsheet.SheetFormatProperties() { DefaultRowHeight = 15D, DyDescent = 0.25D };

            DocumentFormat.OpenXml.Spreadsheet.SheetData sheetData1 = new DocumentFormat.OpenXml.Spreadsheet.SheetData();

            DocumentFormat.OpenXml.Spreadsheet.Row row1 = new DocumentFormat.OpenXml.Spreadsheet.Row() { RowIndex = (UInt32Value)1U, Spans = new ListValue<StringValue>() { InnerText = "1:1" }, DyDescent = 0.25D };

            DocumentFormat.OpenXml.Spreadsheet.Cell cell1 = new DocumentFormat.OpenXml.Spreadsheet.Cell() { CellReference = "A1" };
            DocumentFormat.OpenXml.Spreadsheet.CellValue cellValue1 = new DocumentFormat.OpenXml.Spreadsheet.CellValue();
            // This is the value written into the one sheet that CreateWorkbookPart actually
            // attaches.
            cellValue1.Text = "101";

            cell1.Append(cellValue1);

            row1.Append(cell1);

            sheetData1.Append(row1);
            DocumentFormat.OpenXml.Spreadsheet.PageMargins pageMargins1 = new DocumentFormat.OpenXml.Spreadsheet.PageMargins() { Left = 0.7D, Right = 0.7D, Top = 0.75D, Bottom = 0.75D, Header = 0.3D, Footer = 0.3D };

            worksheet1.Append(sheetDimension1);
            worksheet1.Append(sheetViews1);
            worksheet1.Append(sheetFormatProperties1);
            worksheet1.Append(sheetData1);
            worksheet1.Append(pageMargins1);

            worksheetPart3.Worksheet = worksheet1;

        }


        // Generates content of workbookPart1.
        private void GeneratePartContent(DocumentFormat.OpenXml.Packaging.WorkbookPart part)
        {
            DocumentFormat.OpenXml.Spreadsheet.Workbook workbook1 = new DocumentFormat.OpenXml.Spreadsheet.Workbook();
            workbook1.AddNamespaceDeclaration("r", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
            // The file version fields are fixed literals copied into the workbook header. Nothing
            // else in this class reads them.
            DocumentFormat.OpenXml.Spreadsheet.FileVersion fileVersion1 = new DocumentFormat.OpenXml.Spreadsheet.FileVersion() { ApplicationName = "xl", LastEdited = "5", LowestEdited = "4", BuildVersion = "9302" };

            DocumentFormat.OpenXml.Spreadsheet.WorkbookProperties workbookProperties1 = new DocumentFormat.OpenXml.Spreadsheet.WorkbookProperties() { FilterPrivacy = true, DefaultThemeVersion = (UInt32Value)124226U };

            DocumentFormat.OpenXml.Spreadsheet.BookViews bookViews1 = new DocumentFormat.OpenXml.Spreadsheet.BookViews();
            // The window position and size are fixed values. ActiveTab 0 opens the workbook on the
            // first, and only, sheet.
            DocumentFormat.OpenXml.Spreadsheet.WorkbookView workbookView1 = new DocumentFormat.OpenXml.Spreadsheet.WorkbookView() { XWindow = 240, YWindow = 105, WindowWidth = (UInt32Value)14805U, WindowHeight = (UInt32Value)8010U, ActiveTab = (UInt32Value)0U };

            bookViews1.Append(workbookView1);

            DocumentFormat.OpenXml.Spreadsheet.Sheets sheets1 = new DocumentFormat.OpenXml.Spreadsheet.Sheets();
            // Id must match the relationship id used in CreateWorkbookPart. SheetId 1 is the
            // sheet's unique number within this workbook.
            DocumentFormat.OpenXml.Spreadsheet.Sheet sheet1 = new DocumentFormat.OpenXml.Spreadsheet.Sheet() { Name = "Results", SheetId = (UInt32Value)1U, Id = "rId1" };

            sheets1.Append(sheet1);
            DocumentFormat.OpenXml.Spreadsheet.CalculationProperties calculationProperties1 = new DocumentFormat.OpenXml.Spreadsheet.CalculationProperties() { CalculationId = (UInt32Value)122211U };

            // The workbook children are appended in the order the schema requires: file version,
            // properties, book views, sheets, calculation properties.
            workbook1.Append(fileVersion1);
            workbook1.Append(workbookProperties1);
            workbook1.Append(bookViews1);
            workbook1.Append(sheets1);
            workbook1.Append(calculationProperties1);

            // Assigning Workbook replaces any workbook element the part already had.
            part.Workbook = workbook1;
        }


        // Generates content of workbookStylesPart1.
        public void AddStylePart(SpreadsheetDocument spreadsheet)
        {
            WorkbookStylesPart workbookStylesPart1;
            // WorkbookPart is dereferenced here, so calling this before the package has a workbook
            // part throws a NullReferenceException.
            workbookStylesPart1 = spreadsheet.WorkbookPart.AddNewPart<WorkbookStylesPart>();
            workbookStylesPart1.Stylesheet = new Stylesheet();
            Console.WriteLine("Creating styles");
            // Each collection's Count is set by hand and must equal the number of children
            // appended. Here that is one default font.
            workbookStylesPart1.Stylesheet.Fonts = new Fonts();
            workbookStylesPart1.Stylesheet.Fonts.Count = 1U;
            workbookStylesPart1.Stylesheet.Fonts.AppendChild(new Font());

            workbookStylesPart1.Stylesheet.Fills = new Fills();

            // This is the fill that cell format index 1 refers to. It is defined before the Fills
            // list so that it can be appended as the third entry.
            PatternFill redPatternFill = new PatternFill() { PatternType= PatternValues.Solid, ForegroundColor = new ForegroundColor() { Rgb = HexBinaryValue.FromString("FFFF0000") }, BackgroundColor = new BackgroundColor() { Indexed = 64U } };

            // Spreadsheet applications reserve fill 0 for "none" and fill 1 for "gray125". The red
            // fill therefore goes third, at index 2.
            workbookStylesPart1.Stylesheet.Fills.AppendChild(new Fill{ PatternFill = new PatternFill{ PatternType = PatternValues.None}});
            workbookStylesPart1.Stylesheet.Fills.AppendChild(new Fill { PatternFill = new PatternFill { PatternType = PatternValues.Gray125 } });
            workbookStylesPart1.Stylesheet.Fills.AppendChild(new Fill { PatternFill = redPatternFill });
            // Three fills were appended, so Count is 3. Adding or removing a fill means updating
            // this value and any FillId that points past the change.
            workbookStylesPart1.Stylesheet.Fills.Count = 3;

            workbookStylesPart1.Stylesheet.Borders = new Borders();
            workbookStylesPart1.Stylesheet.Borders.Count = 1;
            workbookStylesPart1.Stylesheet.Borders.AppendChild(new Border());
            // One default border and one default cell style format are added so that the zero
            // indexes used by the formats below resolve.
            workbookStylesPart1.Stylesheet.CellStyleFormats = new CellStyleFormats();
            workbookStylesPart1.Stylesheet.CellStyleFormats.Count = 1;
            workbookStylesPart1.Stylesheet.CellStyleFormats.AppendChild(new CellFormat());

            workbookStylesPart1.Stylesheet.CellFormats = new CellFormats();

            // Cell format index 0 is left as the default that unstyled cells use.
            workbookStylesPart1.Stylesheet.CellFormats.AppendChild(new CellFormat());
            // Cell format index 1 uses font 0, border 0 and fill 2 (the red fill). ApplyFill makes
            // the fill take effect, so a cell with StyleIndex 1 shows red.
            var cellFormat = workbookStylesPart1.Stylesheet.CellFormats.AppendChild(new CellFormat()
            {
                FormatId = 0U,
                FontId = 0U,
                BorderId = 0U, 
                FillId = 2U, // redPatternFill,
                ApplyFill = true
            });
            // The alignment is a child of the returned format, so it centers text only in cells
            // that use format index 1.
            cellFormat.AppendChild(new Alignment() { Horizontal = HorizontalAlignmentValues.Center });

            // Count is 2 to match the default format plus the red centered format appended above.
            workbookStylesPart1.Stylesheet.CellFormats.Count = 2;
            // Save writes the stylesheet into the styles part. Without it, the part stays empty.
            workbookStylesPart1.Stylesheet.Save();


        }
    }
}
