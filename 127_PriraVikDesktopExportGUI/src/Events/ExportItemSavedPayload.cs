namespace PriraVik.Desktop.Export.GUI.Events
{
    public class ExportItemSavedPayload
    {
        public string DataType { get; set; }
        public int? DatabaseID { get; set; }
        public string Name { get; set; }
        public bool BasicMapping { get; set; }
        public string BasicMappingFileName { get; set; }
        
        /// <summary>
        /// Strings start empty and DatabaseID starts null, so a payload built with no setters still
        /// has no null strings.
        /// </summary>
        public ExportItemSavedPayload()
        {
            this.DataType = "";
            this.DatabaseID = null;
            this.Name = "";
            this.BasicMapping = false;
            this.BasicMappingFileName = "";

        }
    }
}
