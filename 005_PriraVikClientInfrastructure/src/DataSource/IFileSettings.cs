/*
 * Holds file options; its only member is the ColumnHeaders flag.
 */
namespace PriraVik.Client.Infrastructure.DataSource
{
    public interface IFileSettings
    {
        bool ColumnHeaders { get; set; }
    }
}
