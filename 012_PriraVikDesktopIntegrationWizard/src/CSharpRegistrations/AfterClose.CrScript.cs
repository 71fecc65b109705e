/*
 * Registers an after-event script hook for the close or end-of-day step by implementing
 * ICSharpScriptActionItem with constant identity strings and a Properties list that describes two
 * script inputs. BeforeEvent is false, Name is the display text, and MethodName and
 * EventListeningID are fixed strings. Each read of Properties builds new CSharpScriptProperty
 * objects, so every caller gets its own array and may change it without affecting later reads.
 */
namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.CSharpRegistrations
{
    using System;
    using System.Collections.Generic;
    using PriraVik.BusinessObjects.Shipping;
    using PriraVik.Client.Infrastructure.Integration;
    using PriraVik.Shipping.Integration;
    using System.Windows;

    public class AfterClose : ICSharpScriptActionItem
    {
        public bool BeforeEvent => false;

        public string EventListeningID => "Shipping_AFTER_CLOSE_20150313";

        public string MethodName => "AfterClose";

        public string Name => "Shipping: After Close / End Of Day";

        public CSharpScriptProperty[] Properties
        {
            get
            {
                // Entries are added request first, then reply, and ToArray keeps that order.
                List<CSharpScriptProperty> returnList = new List<CSharpScriptProperty>();
                CSharpScriptProperty requestProperty = new CSharpScriptProperty();
                requestProperty.ObjectCastName = "request";
                requestProperty.ObjectConstantID = "Object";
                requestProperty.ObjectTypeFullName = typeof(CloseRequest).FullName;
                requestProperty.SubPath = "request";
                returnList.Add(requestProperty);

                CSharpScriptProperty replyProperty = new CSharpScriptProperty();
                replyProperty.ObjectCastName = "reply";
                replyProperty.ObjectConstantID = "Object";
                replyProperty.ObjectTypeFullName = typeof(CloseReply).FullName;
                replyProperty.SubPath = "reply";
                returnList.Add(replyProperty);

                return returnList.ToArray();
            }
        }


    }
}
