/*
 * Declares the script action item raised after an address book entry is updated. It passes two
 * variables: the entry, typed as PELVAVIOAddressItem under "Object", and its address type under
 * "ADDRESS_TYPE". BeforeEvent returns false, which marks this as the after side of the update.
 */
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Languages.Resources;
using System.Collections.Generic;

namespace PELVAVIO.Shipping.BusinessObjects.LinkCSharp
{
    public class AfterAddressBookUpdatedLinkCSharp : ICSharpScriptActionItem
    {
        #region ICSharpScriptActionItem Members

        public bool BeforeEvent
        {
            get { return false; }
        }

        public string EventListeningID
        {
            get { return "pelvavio_AFTER_ADDRESS_BOOK_UPDATE"; }
        }

        public string Name
        {
            get { return Resources.Link_Event_AFTER_ADDRESS_BOOK_UPDATE; }
        }

        public CSharpScriptProperty[] Properties
        {
            get
            {
                // Entries are added in order, so the returned array holds the address book item at
                // index 0 and the address type at index 1.
                List<CSharpScriptProperty> properties = new List<CSharpScriptProperty>();

                CSharpScriptProperty property;
                property = new CSharpScriptProperty();
                property.ObjectCastName = "addressBookItem";
                property.ObjectConstantID = "Object";
                property.ObjectTypeFullName = typeof(PELVAVIOAddressItem).FullName;
                property.SubPath = "";
                properties.Add(property);

                // A new instance is created before the second entry. If the first object were
                // reused, both list slots would point at it and both would end up with the
                // addressType values.
                property = new CSharpScriptProperty();
                property.ObjectCastName = "addressType";
                property.ObjectConstantID = "ADDRESS_TYPE";
                // FullName of this non-nested enum is its namespace-qualified name,
                // "PELVAVIO.Shipping.BusinessObjects.Enums.PELVAVIOAddressTypes".
                property.ObjectTypeFullName = typeof(PELVAVIO.Shipping.BusinessObjects.Enums.PELVAVIOAddressTypes).FullName;
                property.SubPath = "";
                properties.Add(property);

                return properties.ToArray();
            }
        }

        public string MethodName
        {
            get { return typeof(AfterAddressBookUpdatedLinkCSharp).Name; }
        }

        #endregion ICSharpScriptActionItem Members
    }
}
