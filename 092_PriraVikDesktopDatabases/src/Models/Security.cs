/*
 * Catalogue of the secured keys for the database screens. Each property builds a new
 * SecuredKeyDescription with a fixed Key and a display Name, so changes to a returned object never
 * reach later reads. GetItemSecurity in DatabaseSecurity matches a key against SecuredItem.KeyName
 * by exact string equality. Any Key string used that way has to stay exactly as written to keep
 * matching its stored permissions.
 */
using PriraVik.Client.Infrastructure.Security;

namespace PriraVik.Desktop.Databases.Models
{
    public static class Security
    {
        /// <summary>
        /// GUID is a plain constant; none of the properties below builds on it.
        /// </summary>
        public const string GUID = "F98AE23C-5490-4995-B0FD-3AC2F0A7AD54";
        public static SecuredKeyDescription LTLItemsMenu
        {
            get
            {
                var result = new SecuredKeyDescription();
                // Unlike most keys here, this one has no full GUID-style suffix, only its last two
                // groups after a hyphen.
                result.Key = "LTLItems-89A6-B38280DE57F3";
                result.Name = "LTL Items";
                return result;
            }
        }

        public static SecuredKeyDescription LocationsMenu
        {
            get
            {
                var result = new SecuredKeyDescription();
                // Locations, AddressMenu and CafeMeterMenu end in the same suffix; only the prefix
                // before the underscore keeps them apart.
                result.Key = "Locations_0FE24D79-6092-44FC-89A6-B38280DE57F3";
                result.Name = "Locations";
                return result;
            }
        }

        public static SecuredKeyDescription AddressMenu
        {
            get
            {
                var result = new SecuredKeyDescription();
                // ImportAddress below repeats this exact key and name.
                result.Key = "AddressBook_0FE24D79-6092-44FC-89A6-B38280DE57F3";
                result.Name = "Address Book";
                return result;
            }
        }

        public static SecuredKeyDescription SmartPostHubsMenu
        {
            get
            {
                var result = new SecuredKeyDescription();
                result.Key = "SmartPostHubs_4B273A94-5212-4376-BDB1-6C13E90889C6";
                // SmartPost Hubs uses its own suffix, not the one shared by the address book keys.
                result.Name = "SmartPost Hubs";
                return result;
            }
        }

        public static SecuredKeyDescription CafeMeterMenu
        {
            get
            {
                var result = new SecuredKeyDescription();
                result.Key = "CafeMeter_0FE24D79-6092-44FC-89A6-B38280DE57F3";
                // The display name does not follow the key prefix; only Key takes part in
                // matching.
                result.Name = "PriraVik Ship Manager Software Accounts";
                return result;
            }
        }

        public static SecuredKeyDescription AccountMenu
        {
            get
            {
                var result = new SecuredKeyDescription();
                // Like LTLItemsMenu, this key carries only a partial suffix after a hyphen.
                result.Key = "AccountMenu-B38280DE57F3";
                result.Name = "Accounts";
                return result;
            }
        }

        public static SecuredKeyDescription FSMCafeMenu
        {
            get
            {
                var result = new SecuredKeyDescription();
                result.Key = "FSMCafe_55A08559-D49F-48EE-B67E-9C126935F97E";
                // FSMCafeMenu and CafeMeterMenu have unrelated keys, so a denial matched to one
                // does not apply to the other.
                result.Name = "PriraVik ShipManager Software";
                return result;
            }
        }

        public static SecuredKeyDescription BrokersMenu
        {
            get
            {
                var result = new SecuredKeyDescription();
                result.Key = "Brokers_91AF3363-2B3D-41A7-90A6-D470535D02BB";
                result.Name = "Brokers";
                return result;
            }
        }

        public static SecuredKeyDescription ReferencesMenu
        {
            get
            {
                var result = new SecuredKeyDescription();
                result.Key = "References_F3C3D758-353F-4126-BC3F-F338237655A2";
                // Name is only display text; renaming it leaves key matching unchanged.
                result.Name = "References Database";
                return result;
            }
        }

        public static SecuredKeyDescription DimensionsMenu
        {
            get
            {
                var result = new SecuredKeyDescription();
                result.Key = "Dimensions_CFA9C681-0DF3-436F-AE55-B82D6AF9AD34";
                result.Name = "Dimensions Database";
                return result;
            }
        }

        /// <summary>
        /// Same Key and Name as AddressMenu, so a denial matched for the address book also covers
        /// importing, and the two cannot be secured apart.
        /// </summary>
        public static SecuredKeyDescription ImportAddress
        {
            get
            {
                var result = new SecuredKeyDescription();
                result.Key = "AddressBook_0FE24D79-6092-44FC-89A6-B38280DE57F3";
                result.Name = "Address Book";
                return result;
            }
        }

        public static SecuredKeyDescription SendersMenu
        {
            get
            {
                var result = new SecuredKeyDescription();
                // The key prefix is singular "Sender" while the property says Senders; the string,
                // not the property name, is what gets matched.
                result.Key = "Sender_548FD412-D4EA-4A94-9F92-775606E52037";
                result.Name = "Senders Database";
                return result;
            }
        }

        public static SecuredKeyDescription CommodityMenu
        {
            get
            {
                var result = new SecuredKeyDescription();
                result.Key = "Commodity_CEC02BF4-C235-4C1E-84B5-990F8D06EF30";
                result.Name = "Commodity Database";
                return result;
            }
        }

        public static SecuredKeyDescription HazMatMenu
        {
            get
            {
                var result = new SecuredKeyDescription();
                result.Key = "HazMat_E174B62E-2969-4483-A3A3-82BFBA96E744";
                result.Name = "HazMat Database";
                return result;
            }
        }

        public static SecuredKeyDescription ThirdPartyAccountMenu
        {
            get
            {
                var result = new SecuredKeyDescription();
                // ThirdPartyAccount and the three PELVAVIO keys share a suffix. Only the differing
                // prefix keeps them apart.
                result.Key = "ThirdPartyAccount_1E63246F-5769-4DF8-AB39-7287228A1CAC";
                result.Name = "Third Party Account Database";
                return result;
            }
        }

        public static SecuredKeyDescription PELVAVIOAddresses
        {
            get
            {
                var result = new SecuredKeyDescription();
                result.Key = "PELVAVIOAddresses_1E63246F-5769-4DF8-AB39-7287228A1CAC";
                result.Name = "PELVAVIO Addresses Database";
                return result;
            }
        }

        public static SecuredKeyDescription PELVAVIOArticles
        {
            get
            {
                var result = new SecuredKeyDescription();
                result.Key = "PELVAVIOArticles_1E63246F-5769-4DF8-AB39-7287228A1CAC";
                result.Name = "PELVAVIO Articles Database";
                return result;
            }
        }

        public static SecuredKeyDescription PELVAVIOConsignmentNumbers
        {
            get
            {
                var result = new SecuredKeyDescription();
                result.Key = "PELVAVIOConsginment_1E63246F-5769-4DF8-AB39-7287228A1CAC";
                result.Name = "PELVAVIO Consignment Numbers Database";
                return result;
            }
        }

        public static SecuredKeyDescription WebServicesAccountMenu
        {
            get
            {
                var result = new SecuredKeyDescription();
                result.Key = "WebServicesAccount_C94F9E38-C622-4374-99CD-C51A844BFC44";
                // The display name speaks of web service meters while the key prefix says
                // WebServicesAccount; both stay as written.
                result.Name = "Web Service Meters Database";
                return result;
            }
        }

        public static SecuredKeyDescription ImagesMenu
        {
            get
            {
                var result = new SecuredKeyDescription();
                result.Key = "Images_CCD6A49A-E842-41CA-B1A7-AC73CD8808A2";
                result.Name = "Images Database";
                return result;
            }
        }
        public static SecuredKeyDescription FSMSServerMenu
        {
            get
            {
                var result = new SecuredKeyDescription();
                // The key prefix is FSMServer, without the extra S in the property name.
                result.Key = "FSMServer_AB31E5FE-6EAE-4A9E-8C0D-AED4C8B87F88";
                result.Name = "FSM Server Database";
        
                return result;
            }
        }

        public static SecuredKeyDescription IORMenu
        {
            get
            {
                var result = new SecuredKeyDescription();
                // Each property follows the same pattern, so a new key is added by copying one
                // with its own Key and Name.
                result.Key = "IOR_F1793CB9-A231-47A4-9121-3CE13101715B";
                result.Name = "IOR Database";
                return result;
            }
        }
    }
}
