/*
 * Describes a search over stored objects: which secured levels are allowed, the item type, and an
 * optional subtype name.
 */
using System;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Client.Infrastructure.Services
{
    public class ObjectDatabaseSearch
    {
        #region Public Properties
        public AllowedSecuredSettingItems SecuredLevels { get; set; }


        public System.Type ItemType { get; set; }


        public string SubItemType { get; set; }

        #endregion

        #region Constructors
        /// <summary>
        /// Starts with a new AllowedSecuredSettingItems, no item type and an empty subtype.
        /// </summary>
        public ObjectDatabaseSearch()
        {
            SecuredLevels = new AllowedSecuredSettingItems();
            ItemType = null;
            SubItemType = "";
        }
        #endregion
    }
}
