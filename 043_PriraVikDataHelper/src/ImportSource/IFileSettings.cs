/*
 * Shared by every importer's settings; the header-line flag is the only common setting.
 */
namespace PriraVik.DataHelper.ImportSource
{
    /// <summary>
    /// Base object for settings used while importing or exporting files 
    /// </summary>
    public interface IFileSettings
    {
        bool ColumnHeaders  { get; set; }
    }
}
