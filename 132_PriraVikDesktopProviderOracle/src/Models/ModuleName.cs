/*
 * Holds the module's constants: its display name, its module GUID, and the secured menu key and
 * name. Menu builds a new SecuredKeyDescription on every read, so each caller gets its own
 * instance.
 */
using PriraVik.Client.Infrastructure.Security;

namespace PriraVik.Desktop.Provider.Oracle.Models
{
    public class ModuleName
    {

        public const string Name = "Import Provider Oracle";
    }

    public class Security
    {

        #region Module Description

        public const string GUID = "2dfc44e9-37b3-4083-ac3c-0f9e81762a0b";
        #endregion Module Description

        #region Menu Description

        public static SecuredKeyDescription Menu
        {
            get
            {
                return new SecuredKeyDescription
                {
                    Key = "PriraVik.Desktop.Provider.Oracle_17c087be-bb96-44cd-829b-ab68980b3d50",
                    Name = "PriraVik.Desktop.Provider.Oracle"
                };
            }
        }
        #endregion Menu Description
    }
}
