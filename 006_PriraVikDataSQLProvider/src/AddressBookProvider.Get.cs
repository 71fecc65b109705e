using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Enums;
using PriraVik.Client.Infrastructure.DataProviders;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace PriraVik.Data.SQLProvider
{
    /// <summary>
    /// The address book reads: one entry, the entries a user sees (shared, own and group
    /// entries), a search over them, and a list of entries by row ID.
    /// </summary>
    public partial class AddressBookProvider
    {
        /// <summary>
        /// Throws unless exactly one row has this ID.
        /// </summary>
        public AddressBookItem Get(int id)
        {
            using (var entities = new AddressBookEntities(Connection))
            {
                var rows = entities.AddressBook.Include("Address").Include("AdditionalInformation").Where(k => k.ID == id).ToList();
                if (rows.Count != 1)
                    throw new Exception("A unique address was not returned from the database.");
                var a = rows[0];
                return FormatItem(a, a.UserID, a.GroupID, "", a.AdditionalInformation.ToList());
            }
        }

        /// <summary>
        /// Shared entries, the user's own entries and the entries of the given groups, each once,
        /// sorted by code. NONE and None mean any PELVAVIO address type, as does ContactNameAndNoPostcode,
        /// which names 052's commercial invoice lookup, not a stored type. The address book holds no
        /// address type, so every type sees the same entries.
        /// </summary>
        List<AddressBookItem> IAdddressBookProvider2.Get(AddressType type, int? User, List<int> Groups, bool returnGlobals, PELVAVIOAddressTypes PELVAVIOAddressType)
        {
            var result = new List<AddressBookItem>();
            using (var entities = new AddressBookEntities(Connection))
            {
                IQueryable<AddressBook> rows = entities.AddressBook.Include("Address").Include("AdditionalInformation");
                if (PELVAVIOAddressType != PELVAVIOAddressTypes.NONE && PELVAVIOAddressType != PELVAVIOAddressTypes.None && PELVAVIOAddressType != PELVAVIOAddressTypes.ContactNameAndNoPostcode)
                {
                    string pelvavio = PELVAVIOAddressType.MemberName();
                    rows = rows.Where(a => a.PELVAVIOAddressType == pelvavio);
                }
                if (returnGlobals)
                {
                    foreach (var a in rows.Where(a => a.UserID == null && a.GroupID == null).ToList())
                        if (result.Count(k => k.DatabaseID == a.ID) < 1) result.Add(FormatItem(a, null, null, "", a.AdditionalInformation.ToList()));
                }
                if (User != null && User.Value > -1)
                {
                    foreach (var a in rows.Where(a => a.UserID == User.Value && a.GroupID == null).ToList())
                        if (result.Count(k => k.DatabaseID == a.ID) < 1) result.Add(FormatItem(a, User, null, "", a.AdditionalInformation.ToList()));
                }
                if (Groups != null && Groups.Count > 0)
                {
                    foreach (var a in rows.Where(a => a.UserID == null && a.GroupID != null && Groups.Contains(a.GroupID.Value)).ToList())
                        if (result.Count(k => k.DatabaseID == a.ID) < 1) result.Add(FormatItem(a, null, a.GroupID, "", a.AdditionalInformation.ToList()));
                }
            }
            return result.OrderBy(k => k.ID).ToList();
        }

        /// <summary>
        /// The entries the user sees that meet every criterion. The comparisons ignore case and run
        /// on the decrypted values, so account numbers can be searched too.
        /// </summary>
        private List<AddressBookItem> Get(List<AddressSearchCriteria> criteria, AddressType addressType, int? User, List<int> Groups, bool returnGlobals, PELVAVIOAddressTypes PELVAVIOAddressType)
        {
            IEnumerable<AddressBookItem> items = ((IAdddressBookProvider2)this).Get(addressType, User, Groups, returnGlobals, PELVAVIOAddressType);
            if (criteria != null)
            {
                foreach (var c in criteria)
                {
                    var crit = c;
                    if (crit.searchField == AddressSearchType.Name)
                        items = items.Where(k => NameMatches(k, crit.value, crit.searchType)).ToList();
                    else
                        items = items.Where(k => Matches(SearchValue(k, crit.searchField), crit.value, crit.searchType)).ToList();
                }
            }
            return items.ToList();
        }

        private static string SearchValue(AddressBookItem item, AddressSearchType field)
        {
            switch (field)
            {
                case AddressSearchType.AddressID:
                case AddressSearchType.GUID:
                    return item.ID;
                case AddressSearchType.Company: return item.Address.Company;
                case AddressSearchType.Contact: return item.Address.Contact;
                case AddressSearchType.Address1: return item.Address.Address1;
                case AddressSearchType.Address2: return item.Address.Address2;
                case AddressSearchType.City: return item.Address.City;
                case AddressSearchType.State: return item.Address.State;
                case AddressSearchType.PostalCode: return item.Address.PostalCode;
                case AddressSearchType.Country: return item.Address.Country;
                case AddressSearchType.AccountNumber: return item.AccountNumber;
                case AddressSearchType.Phone: return item.PhoneNumber == null ? "" : item.PhoneNumber.PhoneNumber;
                default: return "";
            }
        }

        /// <summary>
        /// An entry's name is its company or its contact: one of them matches, or for Not_Equal
        /// neither is the value.
        /// </summary>
        private static bool NameMatches(AddressBookItem item, string value, SearchQualifier qualifier)
        {
            if (qualifier == SearchQualifier.Not_Equal)
                return !NameMatches(item, value, SearchQualifier.Equal);
            return Matches(item.Address.Company, value, qualifier) || Matches(item.Address.Contact, value, qualifier);
        }

        private static bool Matches(string stored, string value, SearchQualifier qualifier)
        {
            stored = (stored ?? "").Trim().ToUpper();
            value = (value ?? "").Trim().ToUpper();
            switch (qualifier)
            {
                case SearchQualifier.Like: return stored.Contains(value);
                case SearchQualifier.Not_Equal: return stored != value;
                case SearchQualifier.Starts_With: return stored.StartsWith(value);
                case SearchQualifier.Ends_With: return stored.EndsWith(value);
                default: return stored == value;
            }
        }

        /// <summary>
        /// The entries with these row IDs, each with its owner.
        /// </summary>
        private List<AddressBookItem> get(List<int> ids)
        {
            using (var entities = new AddressBookEntities(Connection))
            {
                return entities.AddressBook.Include("Address").Include("AdditionalInformation")
                    .Where(a => ids.Contains(a.ID)).ToList()
                    .Select(a => FormatItem(a, a.UserID, a.GroupID, "", a.AdditionalInformation.ToList())).ToList();
            }
        }
    }
}
