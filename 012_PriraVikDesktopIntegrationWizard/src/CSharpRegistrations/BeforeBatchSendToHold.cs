/*
 * Describes a before-event C# script hook through constant ICSharpScriptActionItem members,
 * passing one Shipment input named shipment. Its Properties match BeforeBatchItem and
 * BeforeConfirmShipment entry for entry, and only the event ID, method name and display name set
 * it apart.
 */
namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.CSharpRegistrations
{
    using System.Collections.Generic;
    using PriraVik.BusinessObjects.Shipping;
    using PriraVik.Client.Infrastructure.Integration;

    public class BeforeBatchSendToHold : ICSharpScriptActionItem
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
                return "Shipping_BEFORE_BATCH_SEND_TO_HOLD_20170616";
            }
        }

        public string MethodName
        {
            get { return "BeforeBatchSendToHold"; }
        }

        public string Name
        {
            get { return "Shipping: Before Batch Send To Hold"; }
        }

        public CSharpScriptProperty[] Properties
        {
            get
            {
                // A fresh list is built on each read and turned into an array by ToArray.
                List<CSharpScriptProperty> prop = new List<CSharpScriptProperty>();

                // The single entry has an empty SubPath and ObjectConstantID "Object".
                prop.Add(new CSharpScriptProperty()
                {
                    ObjectCastName = "shipment",
                    ObjectConstantID = "Object",
                    ObjectTypeFullName = typeof(Shipment).FullName,
                    SubPath = ""
                });

                return prop.ToArray();
            }
        }

        #endregion ICSharpScriptActionItem Members
    }
}
