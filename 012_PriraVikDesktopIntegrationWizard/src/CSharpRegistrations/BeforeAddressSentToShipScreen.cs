/*
 * Describes a before-event C# script hook through constant ICSharpScriptActionItem members, with a
 * single AddressBookItem input named address. It declares the same input as
 * BeforeAddressSentToReturnsScreen, and only the event ID, method name and display name differ.
 */
namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.CSharpRegistrations
{
    using System.Collections.Generic;
    using PriraVik.BusinessObjects;
    using PriraVik.Client.Infrastructure.Integration;

    public class BeforeAddressSentToShipScreen : ICSharpScriptActionItem
    {
        #region ICSharpScriptActionItem Members

        /// <summary>
        /// True, as for every Before registration here.
        /// </summary>
        public bool BeforeEvent
        {
            get { return true; }
        }

        public string EventListeningID
        {
            get
            {
                return "Shipping_BEFORE_ADDRESS_BOOK_SEND_TO_SCREEN_20150313";
            }
        }

        public string MethodName
        {
            get { return "BeforeAddressSentToShipScreen"; }
        }

        public string Name
        {
            get { return "Shipping: Before Address Book Send to Ship Screen"; }
        }

        public CSharpScriptProperty[] Properties
        {
            get
            {
                // Built afresh on each read, and the one entry below is the whole result.
                List<CSharpScriptProperty> prop = new List<CSharpScriptProperty>();

                // Empty SubPath, with ObjectConstantID "Object".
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
