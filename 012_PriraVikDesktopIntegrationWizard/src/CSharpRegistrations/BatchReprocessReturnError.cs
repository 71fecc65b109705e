/*
 * Describes one C# script hook for the integration wizard, with every property returning a
 * constant read through ICSharpScriptActionItem. It uses the same event ID and the same four
 * inputs as BatchReturnError, and differs from it only in BeforeEvent, MethodName and Name.
 * Properties builds those inputs, one entry for each value the script method takes.
 */
namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.CSharpRegistrations
{
    using System.Collections.Generic;
    using PriraVik.BusinessObjects.Shipping;
    using PriraVik.Client.Infrastructure.Integration;

    public class BatchReprocessReturnError : ICSharpScriptActionItem
    {
        #region ICSharpScriptActionItem Members

        /// <summary>
        /// Returns true, whereas BatchReturnError returns false under the same event ID.
        /// </summary>
        public bool BeforeEvent
        {
            get { return true; }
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
            get { return "ReprocessBatchReturnError"; }
        }

        public string Name
        {
            get { return "Shipping: Before Batch Reprocess Return Error"; }
        }

        public CSharpScriptProperty[] Properties
        {
            get
            {
                // A new list is built on each read, so each caller gets its own array and changes
                // to it never reach later reads.
                List<CSharpScriptProperty> properties = new List<CSharpScriptProperty>();
             
                // Entries keep the order they are added in: shipment, reply, computerName,
                // userName. All four use the same ObjectConstantID, "Object".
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

                // typeof(string).FullName gives "System.String" for this entry and the next.
                properties.Add(new CSharpScriptProperty()
                {
                    ObjectCastName = "computerName",
                    ObjectConstantID = "Object",
                    ObjectTypeFullName = typeof(string).FullName,
                    SubPath = "ComputerName",
                });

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
