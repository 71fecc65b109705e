/*
 * Declares the script action item raised before an address book entry is updated. It passes the
 * entry as PELVAVIOAddressItem under "Object" and its address type under "ADDRESS_TYPE".
 * BeforeEvent returns true, which marks the before side of the update.
 */
using System.Collections.Generic;
using PriraVik.Languages.Resources;
using PriraVik.Client.Infrastructure.Integration;

namespace PELVAVIO.Shipping.BusinessObjects.LinkCSharp
{
    public class BeforeAddressBookUpdatedLinkCSharp : ICSharpScriptActionItem
    {
        #region ICSharpScriptActionItem Members

        public bool BeforeEvent
        {
            get { return true; }
        }

        public string EventListeningID
        {
            get { return "PELVAVIO_BEFORE_ADDRESS_BOOK_UPDATED"; }
        }

        public string Name
        {
            get { return Resources.Link_Event_BEFORE_ADDRESS_BOOK_UPDATED; }
        }

        public CSharpScriptProperty[] Properties
        {
            get
            {
                // The returned array holds the address book item at index 0 and the address type
                // at index 1, in insertion order.
                List<CSharpScriptProperty> properties = new List<CSharpScriptProperty>();

                CSharpScriptProperty property;
                property = new CSharpScriptProperty();
                property.ObjectCastName = "addressBookItem";
                property.ObjectConstantID = "Object";
                property.ObjectTypeFullName = typeof(PELVAVIOAddressItem).FullName;
                property.SubPath = "";
                properties.Add(property);

                // A new instance is made here. Reusing the first object would make both slots the
                // same entry with the addressType values.
                property = new CSharpScriptProperty();
                property.ObjectCastName = "addressType";
                property.ObjectConstantID = "ADDRESS_TYPE";
                // FullName gives the namespace-qualified enum name,
                // "PELVAVIO.Shipping.BusinessObjects.Enums.PELVAVIOAddressTypes".
                property.ObjectTypeFullName = typeof(PELVAVIO.Shipping.BusinessObjects.Enums.PELVAVIOAddressTypes).FullName;
                property.SubPath = "";
                properties.Add(property);

                return properties.ToArray();
            }
        }

        public string MethodName
        {
            get { return typeof(BeforeAddressBookUpdatedLinkCSharp).Name; }
        }

        #endregion ICSharpScriptActionItem Members
    }
}
