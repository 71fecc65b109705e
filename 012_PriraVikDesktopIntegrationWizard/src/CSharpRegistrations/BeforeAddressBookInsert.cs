/*
 * Describes a before-event C# script hook through constant ICSharpScriptActionItem members, with
 * one AddressBookItem input named address. BeforeAddressBookUpdate and the two address
 * send-to-screen registrations declare the same single input and differ only in IDs and names.
 */
namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.CSharpRegistrations
{
    using System.Collections.Generic;
    using PriraVik.BusinessObjects;
    using PriraVik.Client.Infrastructure.Integration;

    public class BeforeAddressBookInsert : ICSharpScriptActionItem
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
                return "Shipping_BEFORE_ADDRESSBOOK_INSERT_20150313";
            }
        }

        public string MethodName
        {
            get { return "BeforeAddressBookInsert"; }
        }

        public string Name
        {
            get { return "Shipping: Before Insert into Address Book"; }
        }

        public CSharpScriptProperty[] Properties
        {
            get
            {
                // Each read creates a new list and array, so a caller can change the result
                // without touching later reads.
                List<CSharpScriptProperty> prop = new List<CSharpScriptProperty>();

                // ObjectConstantID is "Object" and SubPath is empty, as in every single-input
                // registration here.
                prop.Add(new CSharpScriptProperty()
                {
                    ObjectCastName = "address",
                    ObjectConstantID = "Object",
                    ObjectTypeFullName = typeof(AddressBookItem).FullName,
                    SubPath = ""
                });

                return prop.ToArray();
            }
        }

        #endregion ICSharpScriptActionItem Members
    }
}
