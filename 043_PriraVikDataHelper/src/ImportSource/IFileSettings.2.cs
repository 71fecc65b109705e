/*
 * Settings every file source exposes; here only the ColumnHeaders flag.
 */
namespace PriraVik.DataHelper.ImportSource
{
    public interface IFileSettings
    {
        bool ColumnHeaders { get; set; }
    }
}
