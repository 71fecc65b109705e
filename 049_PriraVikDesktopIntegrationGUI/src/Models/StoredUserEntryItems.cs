/*
 * Plain implementation of IStoredUserEntryItems: a Batch flag that starts false and a list of
 * AdditionalField entries that starts empty rather than null.
 */
using System.Collections.Generic;
using PriraVik.Integration.Business;

namespace PriraVik.Desktop.Integration.GUI.Models
{
    public class StoredUserEntryItems : IStoredUserEntryItems 
    {
        public StoredUserEntryItems()
        {
            this.Batch = false;
            Fields = new List<AdditionalField>();
        }


        #region IStoredUserEntryItems Members

        public bool Batch
        {
            get;
            set;
        }

        public List<AdditionalField> Fields
        {
            get;
            set;
        }

        #endregion
    }
}
