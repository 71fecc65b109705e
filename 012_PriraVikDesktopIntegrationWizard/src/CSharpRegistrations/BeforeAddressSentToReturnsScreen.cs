/*
 * Describes a before-event C# script hook through constant ICSharpScriptActionItem members, with
 * one AddressBookItem input cast as address. It pairs with BeforeAddressSentToShipScreen, whose ID
 * lacks only the RETURN_ part and whose input is identical.
 */
namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.CSharpRegistrations
{
    using System.Collections.Generic;
    using PriraVik.BusinessObjects;
    using PriraVik.Client.Infrastructure.Integration;

    public class BeforeAddressSentToReturnsScreen : ICSharpScriptActionItem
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
                return "Shipping_BEFORE_ADDRESS_BOOK_SEND_TO_RETURN_SCREEN_20150313";
            }
        }

        public string MethodName
        {
            get { return "BeforeAddressSentToReturnsScreen"; }
        }

        public string Name
        {
            get { return "Shipping: Before Address Book Send to Return Screen"; }
        }

        public CSharpScriptProperty[] Properties
        {
            get
            {
                // Each read builds a fresh list, so the returned array belongs to the caller.
                List<CSharpScriptProperty> prop = new List<CSharpScriptProperty>();

                // This is the lone input; SubPath stays empty and the type name comes from
                // typeof(AddressBookItem).FullName.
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
