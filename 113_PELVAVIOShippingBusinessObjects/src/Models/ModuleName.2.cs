/*
 * Holds this module's name as a constant string.
 */
namespace PELVAVIO.Shipping.BusinessObjects.Models
{
    [System.Serializable]
    public static class ModuleName
    {
        public const string Name = "PELVAVIO Business Objects";
    }
}
