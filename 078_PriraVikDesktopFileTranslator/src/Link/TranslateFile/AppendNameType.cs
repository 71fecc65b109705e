using System.ComponentModel;

namespace PriraVik.Desktop.File.Translator.Link.TranslateFile
{
    /// <summary>
    /// None is 0, so an unassigned value appends nothing to the name. Each Description holds
    /// readable text for its option.
    /// </summary>
    public enum AppendNameType
    {
        /// <summary>
        /// Do not append to file name
        /// </summary>
        [Description("Do not append to name")]
        None,
        /// <summary>
        /// Append start of file name
        /// </summary>
        [Description("Append to start")]
        AppendStart,
        /// <summary>
        /// Append end of file name
        /// </summary>
        [Description("Append to end")]
        AppendEnd,
        /// <summary>
        /// Replace a name
        /// </summary>
        [Description("Replace Name")]
        ReplaceName
    }
}
