/*
 * Declares the script action item for the event after an address is updated. It passes the Address
 * under "Object" and the address type enum under "ADDRESS_TYPE". BeforeEvent returns false.
 */
using System.Collections.Generic;
using PriraVik.Languages.Resources;
using PriraVik.Client.Infrastructure.Integration;

namespace PELVAVIO.Shipping.BusinessObjects.LinkCSharp
{
    public class AfterUpdateAddressLinkCSharp : ICSharpScriptActionItem
    {
        #region ICSharpScriptActionItem Members

        public bool BeforeEvent
        {
            get { return false; }
        }

        public string EventListeningID
        {
            get { return "PELVAVIO_AFTER_UPDATE_ADDRESS"; }
        }

        public string Name
        {
            get { return Resources.Link_Event_AFTER_UPDATE_ADDRESS; }
        }

        public CSharpScriptProperty[] Properties
        {
            get
            {
                // Insertion order fixes the array: the address at index 0 and the address type at
                // index 1.
                List<CSharpScriptProperty> properties = new List<CSharpScriptProperty>();

                CSharpScriptProperty property;
                property = new CSharpScriptProperty();
                property.ObjectCastName = "address";
                property.ObjectConstantID = "Object";
                property.ObjectTypeFullName = typeof(Address).FullName;
                property.SubPath = "";
                properties.Add(property);

                // The second entry needs its own instance. Otherwise both slots would hold the
                // same object, carrying the addressType values.
                property = new CSharpScriptProperty();
                property.ObjectCastName = "addressType";
                property.ObjectConstantID = "ADDRESS_TYPE";
                // FullName of this enum is
                // "PELVAVIO.Shipping.BusinessObjects.Enums.PELVAVIOAddressTypes", its
                // namespace-qualified name.
                property.ObjectTypeFullName = typeof(PELVAVIO.Shipping.BusinessObjects.Enums.PELVAVIOAddressTypes).FullName;
                property.SubPath = "";
                properties.Add(property);

                return properties.ToArray();
            }
        }

        public string MethodName
        {
            get { return typeof(AfterUpdateAddressLinkCSharp).Name; }
        }

        #endregion ICSharpScriptActionItem Members
    }
}
