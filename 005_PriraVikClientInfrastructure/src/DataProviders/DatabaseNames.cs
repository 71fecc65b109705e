/*
 * Central table of string keys naming the program's data stores, so providers and callers refer to
 * each store through one constant rather than repeating literals. Every member is a public const
 * string, so its value is copied into callers when they are compiled, and a change here reaches
 * them only after they are rebuilt.
 */
namespace PriraVik.Client.Infrastructure.DataProviders
{
    public static class DatabaseNames
    {
        /// <summary>
        /// Several constant names differ from their values; ACCOUNT, for example, holds "ACCOUNTS".
        /// Code that compares against stored names sees the value, not the constant's name.
        /// </summary>
        public  const string ACCOUNT = "ACCOUNTS";
        public const string ADDRESS_BOOK = "ADDRESS_BOOK";
        public const string BROKER = "BROKER";
        public const string COMMODITY = "COMMODITY";
        public const string COUNTRY = "COUNTRY";
        public const string DIMENSIONS = "DIMENSIONS";
        public const string FSM_CAFE_ACCOUNT = "FSM_CAFE_ACCOUNT";
        public const string FSMS_SERVER = "FSMS_SERVER";
        public const string HAZMAT = "HAZMAT_ITEM";
        public const string IMAGE = "IMAGES";
        public const string IMPORTER_OR_RECORD = "IMPORTER_OF_RECORD";
        public const string REFERENCE = "REFERENCE";
        public const string SENDER = "SENDER";
        public const string SMARTPOST_HUBS = "SMARTPOST_HUBS";
        public const string THIRD_PARTY_ACCOUNTS = "THIRD_PARTY_ACCOUNTS";
        public const string WEB_SERVICES_ACCOUNTS = "WEB_SERVICES_ACCOUNTS";
        public const string PRODUCT_CODE = "PRODUCT_CODES";
        public const string PICKUPS = "PICKUPS";
        public const string SHIPMENTS = "SHIPMENTS";
        public const string OPEN_SHIPMENTS = "OPEN_SHIPMENTS";
        public const string IPD = "IPD_SHIPMENTS";
        public const string HOLD_FILE = "HOLD_FILE";
        public const string DANGEROUS_GOODS = "DANGEROUS_GOODS";
        public const string POSTAL_CODE = "POSTAL_CODE";
        public const string STATE = "STATE";
        public const string CITY = "CITY";
        /// <summary>
        /// Unlike the other values, this one is mixed case, so a case-sensitive comparison against
        /// "FSM_CAFE" would not match it.
        /// </summary>
        public const string FSM_CAFE = "FSM_Cafe";
        public const string SEEDS = "SEEDS";
        public const string SETTINGS = "SETTINGS";
        public const string GROUPS = "GROUPS";
        public const string ROLES = "ROLES";
        public const string ROLE = "ROLE";
        public const string USER = "USER";
        public const string EXTERNAL_GROUP = "EXTERNAL_GROUP";
        public const string DATASOURCE_PROVIDER = "DATASOURCE_PROVIDER";

        /// <summary>
        /// The four names below carry a TNT prefix, while their values use the PELVAVIO prefix.
        /// </summary>
        public const string TNTADDRESSES = "PELVAVIO_ADDRESSES";
        public const string TNTARTICLES = "PELVAVIO_ARTICLES";
        public const string TNTCONSIGNMENTNUMBERS = "PELVAVIO_CONSIGNMENT_NUMBERS";
        public const string ADDRESS_GROUP = "ADDRESS_GROUPS";
    }
}
