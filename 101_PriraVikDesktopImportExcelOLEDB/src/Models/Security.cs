/*
 * Exposes one compile-time string constant, GUID, as a static member.
 */
namespace PriraVik.Desktop.Import.ExcelOLEDB.Models
{
    public static class Security
    {
        public const string GUID = "16298ExcelOLD36-B7BE-94582DB2419E";
    }
}
