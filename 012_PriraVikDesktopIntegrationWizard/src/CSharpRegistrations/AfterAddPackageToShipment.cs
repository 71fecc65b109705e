/*
 * Declares an after-event script action (BeforeEvent returns false) that hands five named values
 * to a C# script: the shipment, the reply to adding a package, the user name, the computer name
 * and the package index. Each value becomes one CSharpScriptProperty that pairs the variable name
 * the script casts to, the constant ID "Object", the value's full type name and a SubPath key.
 * Properties rebuilds the list on each read and returns it as an array in insertion order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PriraVik.Client.Infrastructure.Integration;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.CSharpRegistrations
{
    public class AfterAddPackageToShipment : PriraVik.Client.Infrastructure.Integration.ICSharpScriptActionItem
    {
        #region IScriptActionItem Members

        public bool BeforeEvent
        {
            get { return false; }
        }

        public string EventListeningID
        {
            get { return "Shipping_AFTER_ADD_PACKAGETO_SHIPMENT_20150313"; }
        }

        public string MethodName
        {
            get { return "AfterAddPackageToShipment"; }
        }

        public string Name
        {
            get { return "Shipping: After Add Package To Shipment"; }
        }

        public PriraVik.Client.Infrastructure.Integration.CSharpScriptProperty[] Properties
        {
            get
            {
                List<CSharpScriptProperty> ScriptProperties = new List<CSharpScriptProperty>();
                CSharpScriptProperty shipment = new CSharpScriptProperty();
                shipment.ObjectCastName = "shipment";
                shipment.ObjectConstantID = "Object";
                shipment.ObjectTypeFullName = typeof(PriraVik.BusinessObjects.Shipping.Shipment).FullName;
                shipment.SubPath = "shipment";
                ScriptProperties.Add(shipment);
                // The script variable is addPackageShippingReply while its SubPath key is just
                // "reply". The two strings are set independently, so renaming one leaves the other
                // unchanged.
                CSharpScriptProperty addPackageShippingReply = new CSharpScriptProperty();
                addPackageShippingReply.ObjectCastName = "addPackageShippingReply";
                addPackageShippingReply.ObjectConstantID = "Object";
                addPackageShippingReply.ObjectTypeFullName = typeof(PriraVik.BusinessObjects.Shipping.ShipmentReply).FullName;
                addPackageShippingReply.SubPath = "reply";
                ScriptProperties.Add(addPackageShippingReply);
                CSharpScriptProperty userName = new CSharpScriptProperty();
                userName.ObjectCastName = "userName";
                userName.ObjectConstantID = "Object";
                userName.ObjectTypeFullName = typeof(string).FullName;
                userName.SubPath = "UserName";
                ScriptProperties.Add(userName);
                CSharpScriptProperty computerName = new CSharpScriptProperty();
                computerName.ObjectCastName = "computerName";
                computerName.ObjectConstantID = "Object";
                computerName.ObjectTypeFullName = typeof(string).FullName;
                computerName.SubPath = "ComputerName";
                ScriptProperties.Add(computerName);
                // typeof(int).FullName yields "System.Int32", so the index is declared as a value
                // type, whereas the user and computer name entries above declare "System.String".
                CSharpScriptProperty packageIndex = new CSharpScriptProperty();
                packageIndex.ObjectCastName = "packageIndex";
                packageIndex.ObjectConstantID = "Object";
                packageIndex.ObjectTypeFullName = typeof(int).FullName;
                packageIndex.SubPath = "packageIndex";
                ScriptProperties.Add(packageIndex);
                // Resulting order: shipment, reply, userName, computerName, packageIndex.
                return ScriptProperties.ToArray();
            }
        }

        #endregion
    }
}
