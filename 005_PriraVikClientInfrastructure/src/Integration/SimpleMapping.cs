/*
 * Holds the settings for a simple file import: file type and name, qualifier, delimiter, header
 * flag, worksheet name, target object type and its list of import mappings.
 */
using System;
using System.Collections.Generic;
using PriraVik.DataHelper.ImportTemplate;

namespace PriraVik.Client.Infrastructure.Integration {
    public class SimpleMapping {
        public String Name { get; set; }
        public String MappingType { get; set; }
        public Type MappingObjectType { get; set; }
        public FileType FileType { get; set; }
        public String FileName { get; set; }
        public String Qualifier { get; set; }
        public String Delimiter { get; set; }
        public Boolean ColumnHeaders { get; set; }
        public String WorkSheetName { get; set; }
        public List<ImportMapping> Mappings { get; set; }
        public SimpleMapping() {
            Name = "";
            MappingType = "";
            this.MappingObjectType = null;
            FileType = FileType.Delimited;
            FileName = "";
            Qualifier = "";
            Delimiter = "";
            // The defaults describe a delimited file with a header line, blank strings, no target
            // type and an empty mapping list.
            ColumnHeaders = true;
            Mappings = new List<ImportMapping>();
            WorkSheetName = "";
        }
    }
}
