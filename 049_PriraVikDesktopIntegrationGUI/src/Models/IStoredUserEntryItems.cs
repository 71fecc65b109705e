/*
 * Holds a batch flag and a list of AdditionalField entries as settable state for user entries.
 */
using System.Collections.Generic;
using PriraVik.Integration.Business;

namespace PriraVik.Desktop.Integration.GUI.Models
{
    public interface IStoredUserEntryItems
    {   

        bool Batch { get; set; }
        List<AdditionalField> Fields { get; set; }

    }
}
