namespace PriraVik.DataHelper.ImportTemplate
{
    /// <summary>
    /// Class for tracking the settings for an import or conversion.  Also used in the modification scripts.
    /// </summary>
    public class IntegrationTemplate : ImportTemplate
    {

        /// <summary>
        /// Suffix appended to template file names; differs from the base class ending so
        /// integration templates and plain import templates can be told apart on disk.
        /// </summary>
        public const string FileEnding = "_IntegrationTemplate.XML";

        /// <summary>
        ///  Must be set.  This will check for the type.  Export will fail if this is empty.
        /// </summary>
        public string IntegrationTypeGUID { get; set; }


        /// <summary>
        ///  Must be set.  This will check for the type.  Export will fail if this is empty.
        /// </summary>
        public string IntegrationGUID { get; set; }


        public IntegrationTemplate()
        {
            // Both GUIDs start empty rather than null, so the exported XML carries empty elements
            // until a caller sets them.
            IntegrationTypeGUID = "";
            IntegrationGUID = "";
        }
    }
}
