/*
 * Holds a saved print layout of title, fonts, columns, spacing, margin and line number setting;
 * PrintObject and TabularPaginator read it when printing.
 */
using PriraVik.DataHelper.ExportSource;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PriraVik.DataHelper.Printing
{
    public class PrintingTemplateItem
    {
        public String Name { get; set; }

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

        public String PrintDataTypeString { get; set; }

        public String PrintDataTypeAssembly { get; set; }

        /// <summary>
        /// Defaults are 10 between columns, 0 extra per row and a margin of 50. The row font is
        /// size 10, header and title are size 12 with a bold title, there are no columns, and name,
        /// title and type strings are empty.
        /// </summary>
        public PrintingTemplateItem()
        {
            PrintDataTypeAssembly = "";
            PrintDataTypeString = "";
            Name = "";
            DisplayLineNumbers = false;
            SpacingBetweenColumns = 10;
            PageMargin = 50;
            RowFont = new Fontz();
            RowFont.size = 10;
            HeaderFont = new Fontz();
            HeaderFont.size = 12;
            SpacingBetweenRows = 0;
            Columns = new List<ExportColumn>();
            Title = "";
            TitleFont = new Fontz();
            TitleFont.size = 12;
            TitleFont.weight = System.Windows.FontWeights.Bold;
        }
    }
}
