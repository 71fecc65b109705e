/*
 * Declares an after-event script action (BeforeEvent returns false) for address verification. It
 * gives the script one input, an Address business object named verifiedAddress. Properties builds
 * its one-element array anew on every read, so callers always get a separate instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PriraVik.Client.Infrastructure.Integration;
using System.Windows;
using PriraVik.DataHelpers;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.CSharpRegistrations
{
    public class AfterAddressVerification : PriraVik.Client.Infrastructure.Integration.ICSharpScriptActionItem
    {
        #region IScriptActionItem Members

        public bool BeforeEvent
        {
            get { return false; }
        }

        public string EventListeningID
        {
            get { return "Shipping_AFTER_ADDRESS_VERIFICATION_20150313"; }
        }

        public string MethodName
        {
            get { return "AfterAddressVerification"; }
        }

        public string Name
        {
            get { return "Shipping: After Address Verification"; }
        }

        public PriraVik.Client.Infrastructure.Integration.CSharpScriptProperty[] Properties
        {
            get 
            {
                List<CSharpScriptProperty> ScriptProperties = new List<CSharpScriptProperty>();
                CSharpScriptProperty verifiedAddress = new CSharpScriptProperty();
                verifiedAddress.ObjectCastName = "verifiedAddress";
                verifiedAddress.ObjectConstantID = "Object";
                // The declared type is Address, not the AddressBookItem used by the address book
                // registrations, so the script casts to a different class here.
                verifiedAddress.ObjectTypeFullName = typeof(PriraVik.BusinessObjects.Address).FullName;
                // Empty SubPath, as in the other single-input registrations.
                verifiedAddress.SubPath = "";
                ScriptProperties.Add(verifiedAddress);
                return ScriptProperties.ToArray();
            }
        }

        #endregion
    }
}
