/*
 * Describes a before-event C# script hook through constant ICSharpScriptActionItem members for the
 * address book update event. It takes one AddressBookItem input, cast as address, which is the
 * same input BeforeAddressBookInsert declares.
 */
namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.CSharpRegistrations
{
    using System.Collections.Generic;
    using PriraVik.BusinessObjects;
    using PriraVik.Client.Infrastructure.Integration;

    public class BeforeAddressBookUpdate : ICSharpScriptActionItem
    {
        #region ICSharpScriptActionItem Members

        public bool BeforeEvent
        {
            get { return true; }
        }

        public string EventListeningID
        {
            // Differs from the insert registration's ID only in UPDATE versus INSERT.
            get
            {
                return "Shipping_BEFORE_ADDRESSBOOK_UPDATE_20150313";
            }
        }

        public string MethodName
        {
            get { return "BeforeAddressBookUpdate"; }
        }

        public string Name
        {
            get { return "Shipping: Before Update Address Book"; }
        }

        public CSharpScriptProperty[] Properties
        {
            get
            {
                // A new one-entry list is built on every read, and ToArray copies it out.
                List<CSharpScriptProperty> prop = new List<CSharpScriptProperty>();

                // The single entry has an empty SubPath and the AddressBookItem type name.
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
