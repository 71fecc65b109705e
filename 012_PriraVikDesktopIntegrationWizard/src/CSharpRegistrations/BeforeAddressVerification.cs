/*
 * Describes a before-event C# script hook through constant ICSharpScriptActionItem members for the
 * address verification event. Its one input, cast as address, is typed Address rather than the
 * AddressBookItem that the address book registrations use.
 */
namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.CSharpRegistrations
{
    using System.Collections.Generic;
    using PriraVik.BusinessObjects;
    using PriraVik.Client.Infrastructure.Integration;

    public class BeforeAddressVerification : ICSharpScriptActionItem
    {
        #region ICSharpScriptActionItem Members

        public bool BeforeEvent
        {
            get { return true; }
        }

        public string EventListeningID
        {
            get
            {
                return "Shipping_BEFORE_ADDRES_SVERIFICATION_20150313";
            }
        }

        public string MethodName
        {
            get { return "BeforeAddressVerification"; }
        }

        public string Name
        {
            get { return "Shipping: Before Address Verification"; }
        }

        public CSharpScriptProperty[] Properties
        {
            get
            {
                // A new list is built on each read, so each caller receives its own one-element
                // array.
                List<CSharpScriptProperty> prop = new List<CSharpScriptProperty>();

                // typeof(Address).FullName resolves Address through this file's using directives,
                // and SubPath is empty.
                prop.Add(new CSharpScriptProperty()
                {
                    ObjectCastName = "address",
                    ObjectConstantID = "Object",
                    ObjectTypeFullName = typeof(Address).FullName,
                    SubPath = ""
                });

                return prop.ToArray();
            }
        }

        #endregion ICSharpScriptActionItem Members
    }
}
