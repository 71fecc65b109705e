using PriraVik.Client.Infrastructure.Security;

namespace PELVAVIO.NewInstall.GUI.Models
{
    /// <summary>
    /// Main security class for this module
    /// </summary>
    public class Security
    {
        /// <summary>
        /// Module unique identifier guid.
        /// </summary>
        public const string GUID = "a98ce358-9177-4752-9468-5ff1a4806643";

        /// <summary>
        /// Menu security settings.
        /// </summary>
        public static SecuredKeyDescription Menu { get { return new SecuredKeyDescription() { Key = "PELVAVIO.NewInstall.GUI_63228e93-8b65-4e1e-95e7-e5cbd697e8d2", Name = "PELVAVIO.NewInstall.GUI" }; } }

    }
}
