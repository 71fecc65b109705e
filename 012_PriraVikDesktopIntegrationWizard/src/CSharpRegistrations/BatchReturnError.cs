/*
 * Describes one C# script hook for the integration wizard, with every property a constant read
 * through ICSharpScriptActionItem. It mirrors BatchReprocessReturnError, with the same event ID
 * and the same four inputs, but BeforeEvent is false and the method and display names differ.
 * Properties lists the inputs the script method takes, in a fixed order.
 */
namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.CSharpRegistrations
{
    using System.Collections.Generic;
    using PriraVik.BusinessObjects.Shipping;
    using PriraVik.Client.Infrastructure.Integration;

    public class BatchReturnError : ICSharpScriptActionItem
    {
        #region ICSharpScriptActionItem Members

        /// <summary>
        /// False, while BatchReprocessReturnError returns true for the same event ID string.
        /// </summary>
        public bool BeforeEvent
        {
            get { return false; }
        }

        public string EventListeningID
        {
            get
            {
                return "Shipping_Batch_AfterError_RETURNS_Export_20161020";
            }
        }

        public string MethodName
        {
            get { return "AfterBatchReturnError"; }
        }

        public string Name
        {
            get { return "Shipping: After Batch Return Error"; }
        }

        public CSharpScriptProperty[] Properties
        {
            get
            {
                // Rebuilt on every read, so the returned array is never shared between callers.
                List<CSharpScriptProperty> properties = new List<CSharpScriptProperty>();

                // The order is shipment, reply, computerName, userName, and each entry pairs a
                // cast name with a SubPath and a type name.
                properties.Add(new CSharpScriptProperty()
                {
                    ObjectCastName = "shipment",
                    ObjectConstantID = "Object",
                    ObjectTypeFullName = typeof(Shipment).FullName,
                    SubPath = "shipment",
                });

                properties.Add(new CSharpScriptProperty()
                {
                    ObjectCastName = "reply",
                    ObjectConstantID = "Object",
                    ObjectTypeFullName = typeof(ShipmentReply).FullName,
                    SubPath = "reply",
                });

                properties.Add(new CSharpScriptProperty()
                {
                    ObjectCastName = "computerName",
                    ObjectConstantID = "Object",
                    ObjectTypeFullName = typeof(string).FullName,
                    SubPath = "ComputerName",
                });

                // Both string inputs carry "System.String" as ObjectTypeFullName, taken from
                // typeof(string).FullName.
                properties.Add(new CSharpScriptProperty()
                {
                    ObjectCastName = "userName",
                    ObjectConstantID = "Object",
                    ObjectTypeFullName = typeof(string).FullName,
                    SubPath = "UserName",
                });
                return properties.ToArray();
            }
        }

        #endregion ICSharpScriptActionItem Members
    }
}
