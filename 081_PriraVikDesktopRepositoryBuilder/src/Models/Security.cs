/*
 * Holds constants for this module's security registration. Menu builds a new SecuredKeyDescription
 * on every read, so callers never share one instance.
 */
using PriraVik.Client.Infrastructure.Security;

namespace PriraVik.Desktop.RepositoryBuilder.Models
{
    public class Security
    {
        public const string GUID = "Repository Builder__61353F490E86__CHANGE_THIS";
        public static SecuredKeyDescription Menu
        {
            get
            {
                return new SecuredKeyDescription()
                {
                    Key = "RepositoryBuilder_D8E815A0-0221-470B-A312-3F4F4E4027A1",
                    Name = "Repository Builder" };
            }
        }
    }
}
