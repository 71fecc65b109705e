/*
 * Stores saved print settings: name, title and fonts, the column list, margins, spacing, and
 * whether to number rows. The constructor sets every property. A new template therefore has a
 * 50-unit page margin, 10 units between columns and no extra row spacing. Its row font is size 10,
 * its header font size 12, and its title font a bold size 12.
 */
using System.Collections.Generic;
using System.Windows;
using PriraVik.DataHelper.ExportSource;

namespace PriraVik.DataHelper.Printing
{
    public class PrintingTemplateItem
    {
        public string Name { get; set; }
        public bool DisplayLineNumbers { get; set; }
        public int SpacingBetweenColumns { get; set; }
        public int SpacingBetweenRows { get; set; }
        public int PageMargin { get; set; }
        public Fontz RowFont { get; set; }
        public Fontz HeaderFont { get; set; }
        public List<ExportColumn> Columns { get; set; }
        public bool PrintAllFieldsNoTranslations { get; set; }
        public string Title { get; set; }
        public Fontz TitleFont { get; set; }
        public string PrintDataTypeString { get; set; }
        public string PrintDataTypeAssembly { get; set; }
        public PrintingTemplateItem()
        {
            PrintDataTypeAssembly = "";
            PrintDataTypeString = "";
            Name = "";
            DisplayLineNumbers = false;
            SpacingBetweenColumns = 10;
            PageMargin = 50;
            RowFont = new Fontz();
            // Each font starts from the Fontz defaults of Tahoma in black; only its size changes,
            // and for the title also its weight.
            RowFont.size = 10;
            HeaderFont = new Fontz();
            HeaderFont.size = 12;
            SpacingBetweenRows = 0;
            Columns = new List<ExportColumn>();
            Title = "";
            TitleFont = new Fontz();
            TitleFont.size = 12;
            TitleFont.weight = FontWeights.Bold;
        }
    }
}
