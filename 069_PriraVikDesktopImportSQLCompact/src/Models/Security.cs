using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Import.SQLCompact.Models
{
    /// <summary>
    /// Provides an overview of the constant strings associated with this module.
    /// </summary>
    public static class Security
    {
        #region Fields

        /// <summary>
        /// The GUID registered with the Permissions Registry.
        /// </summary>
        public const string GUID = "16298010-461D-4C36-B7BE-94582DB2419E";

        #endregion
    }
}
