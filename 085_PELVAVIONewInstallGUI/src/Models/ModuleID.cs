namespace PELVAVIO.NewInstall.GUI.Models
{
    /// <summary>
    /// Class with key header.
    /// </summary>
    public static class ModuleID
    {
        /// <summary>
        /// Module unique identifier guid.
        /// </summary>
        public const string GUID = "FE334C47-C2BB-4090-886B-A187CEB631FC";
    }
}
