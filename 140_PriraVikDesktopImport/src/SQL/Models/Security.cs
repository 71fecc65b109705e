/*
 * Holds one public string constant, GUID, in a static class.
 */
namespace PriraVik.Desktop.Import.SQL.Models
{
    // ''' <summary>
    // ''' Security Keys  
    // ''' </summary>
    public static class Security
    {
        public const string GUID = "00000000-0000-0000-0000-000000000000";
    }
}
