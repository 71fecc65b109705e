/*
 * Describes one integration wizard record. The ID, modify date, user and group are nullable, so a
 * record not yet stored can leave them unset, and batch mappings are keyed by int.
 */
using System;
using System.Collections.Generic;

namespace PriraVik.Client.Infrastructure.Integration
{
    public class IntegrationWizardItem
    {
        public int? DatabaseID { get; set; }
        public DateTime? ModifyDate { get; set; }
        public string Name { get; set; }
        public int? UserID { get; set; }    // nullable db field
        public int? GroupID { get; set; }   // nullable db field
        /// <summary>
        /// The property initializer runs before the constructor body, which doesn't touch Owner, so
        /// a new item starts as "Unknown".
        /// </summary>
        public string  Owner { get; set; } = "Unknown";  // This is not in db but needed for UI
        public Dictionary<int, string> BatchMappings { get; set; }
        public IntegrationWizardItem()
        {
            DatabaseID = null;
            ModifyDate = null;
            Name = "";
            UserID = null;
            GroupID = null;
            BatchMappings = new Dictionary<int, string>();
        }
    }
}
