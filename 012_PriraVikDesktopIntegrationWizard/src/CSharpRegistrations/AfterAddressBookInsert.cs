/*
 * Declares an after-event script action (BeforeEvent returns false) keyed to an address book
 * insert. Its script receives one input, the AddressBookItem, cast as addressBookItem. Properties
 * creates a new one-element array on every read, so modifying a returned array never changes the
 * next one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PriraVik.Client.Infrastructure.Integration;
using System.Windows;
using PriraVik.DataHelpers;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.CSharpRegistrations
{
    public class AfterAddressBookInsert : PriraVik.Client.Infrastructure.Integration.ICSharpScriptActionItem
    {
        #region IScriptActionItem Members

        public bool BeforeEvent
        {
            get { return false; }
        }

        public string EventListeningID
        {
            // Fixed literal key; editing any character changes the event ID this registration
            // reports.
            get { return "Shipping_AFTER_ADDRESSBOOK_INSERT_20150313"; }
        }

        public string MethodName
        {
            get { return "AfterAddressBookInsert"; }
        }

        public string Name
        {
            get { return "Shipping: After Address Book Insert"; }
        }

        public PriraVik.Client.Infrastructure.Integration.CSharpScriptProperty[] Properties
        {
            get 
            {
                List<CSharpScriptProperty> ScriptProperties = new List<CSharpScriptProperty>();
                CSharpScriptProperty addressBookItem = new CSharpScriptProperty();
                addressBookItem.ObjectCastName = "addressBookItem";
                addressBookItem.ObjectConstantID = "Object";
                addressBookItem.ObjectTypeFullName = typeof(PriraVik.BusinessObjects.AddressBookItem).FullName;
                // SubPath stays empty here, unlike the multi-value registrations, which give each
                // value its own key.
                addressBookItem.SubPath = "";
                ScriptProperties.Add(addressBookItem);
                return ScriptProperties.ToArray();
            }
        }

        #endregion
    }
}
