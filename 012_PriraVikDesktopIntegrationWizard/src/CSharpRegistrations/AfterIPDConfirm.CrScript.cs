/*
 * Registers the after-IPD-confirm hook with one input, an IPDReply named ipdReply, and an empty
 * SubPath. Its descriptor list is identical to AfterIPDCreate's, so the two hooks differ only in
 * EventListeningID, MethodName and Name. Properties allocates a new one-element array on every
 * read.
 */
namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.CSharpRegistrations
{
    using System;
    using System.Collections.Generic;
    using PriraVik.BusinessObjects.Shipping;
    using PriraVik.Client.Infrastructure.Integration;
    using PriraVik.Shipping.Integration;
    using System.Windows;

    public class AfterIPDConfirm : ICSharpScriptActionItem
    {
        public bool BeforeEvent => false;

        public string EventListeningID => "Shipping_AFTER_IPD_CONFIRM _20150313";

        public string MethodName => "AfterIPDConfirm";

        public string Name => "Shipping: After IPD Confirm";

        public CSharpScriptProperty[] Properties
        {
            get
            {
                List<CSharpScriptProperty> returnList = new List<CSharpScriptProperty>();
                CSharpScriptProperty ipdReplyProperty = new CSharpScriptProperty();
                ipdReplyProperty.ObjectCastName = "ipdReply";
                ipdReplyProperty.ObjectConstantID = "Object";
                // IPDReply is resolved from the imported namespaces, and its full name is what the
                // descriptor records.
                ipdReplyProperty.ObjectTypeFullName = typeof(IPDReply).FullName;
                ipdReplyProperty.SubPath = "";
                returnList.Add(ipdReplyProperty);

                return returnList.ToArray();
            }
        }
    }
}
