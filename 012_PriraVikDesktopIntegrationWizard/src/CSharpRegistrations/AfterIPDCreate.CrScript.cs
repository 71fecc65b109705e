/*
 * Registers the after-IPD-create hook, exposing one IPDReply object to scripts under the cast name
 * ipdReply with an empty SubPath. BeforeEvent is false and the identity members are constant
 * strings. The reply type is the same one AfterIPDConfirm uses, so a script written for either
 * receives the same kind of object.
 */
namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.CSharpRegistrations
{
    using System;
    using System.Collections.Generic;
    using PriraVik.BusinessObjects.Shipping;
    using PriraVik.Client.Infrastructure.Integration;
    using PriraVik.Shipping.Integration;
    using System.Windows;

    public class AfterIPDCreate : ICSharpScriptActionItem
    {
        public bool BeforeEvent => false;

        public string EventListeningID => "Shipping_AFTER_IPD_CREATE _20150313";

        public string MethodName => "AfterIPDCreate";

        public string Name => "Shipping: After IPD Create";

        public CSharpScriptProperty[] Properties
        {
            get
            {
                // A list is used even for a single entry, then copied into an array by ToArray.
                List<CSharpScriptProperty> returnList = new List<CSharpScriptProperty>();
                CSharpScriptProperty ipdReplyProperty = new CSharpScriptProperty();
                ipdReplyProperty.ObjectCastName = "ipdReply";
                ipdReplyProperty.ObjectConstantID = "Object";
                ipdReplyProperty.ObjectTypeFullName = typeof(IPDReply).FullName;
                ipdReplyProperty.SubPath = "";
                returnList.Add(ipdReplyProperty);

                return returnList.ToArray();
            }
        }
    }
}
