/*
 * Direction of a transfer, with None meaning neither import nor export.
 */
namespace PriraVik.Client.Infrastructure.Events
{
    public enum ImportExport
    {
       Import,
       Export,
       None
    }
}
