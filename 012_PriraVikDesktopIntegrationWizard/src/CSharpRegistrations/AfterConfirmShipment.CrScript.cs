/*
 * Describes the after-confirm-shipment hook: a script action item with constant names and five
 * input descriptors, namely a Shipment, a ShipmentReply and three strings for the user, computer
 * and group name. Every descriptor uses the same ObjectConstantID "Object" and takes its type name
 * from typeof(...).FullName, so renaming or moving Shipment or ShipmentReply changes the recorded
 * names with it. Properties is rebuilt on each get and returns a new array.
 */
namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.CSharpRegistrations
{
    using PriraVik.BusinessObjects.Shipping;
    using PriraVik.Client.Infrastructure.Integration;
    using PriraVik.Shipping.Integration;
    using System;
    using System.Collections.Generic;
    using System.Windows;

    public class AfterConfirmShipment : ICSharpScriptActionItem
    {
        public bool BeforeEvent => false;

        public string EventListeningID => "ShippingAFTER_CONFIRM_SHIPMENT_20150313";

        public string MethodName => "AfterConfirmShipment";

        public string Name => "Shipping: After Confirm Shipment";

        public CSharpScriptProperty[] Properties
        {
            get
            {
                List<CSharpScriptProperty> returnList = new List<CSharpScriptProperty>();
                CSharpScriptProperty shipmentProperty = new CSharpScriptProperty();
                shipmentProperty.ObjectCastName = "shipment";
                shipmentProperty.ObjectConstantID = "Object";
                shipmentProperty.ObjectTypeFullName = typeof(Shipment).FullName;
                shipmentProperty.SubPath = "shipment";
                returnList.Add(shipmentProperty);

                CSharpScriptProperty replyProperty = new CSharpScriptProperty();
                // ObjectCastName and SubPath are separate fields, so the cast name need not match
                // the path; here addPackageShippingReply pairs with the path reply.
                replyProperty.ObjectCastName = "addPackageShippingReply";
                replyProperty.ObjectConstantID = "Object";
                replyProperty.ObjectTypeFullName = typeof(ShipmentReply).FullName;
                replyProperty.SubPath = "reply";
                returnList.Add(replyProperty);

                CSharpScriptProperty userNameProperty = new CSharpScriptProperty();
                userNameProperty.ObjectCastName = "userName";
                userNameProperty.ObjectConstantID = "Object";
                // typeof(string).FullName yields System.String, the same value for all three
                // identity strings that follow.
                userNameProperty.ObjectTypeFullName = typeof(string).FullName;
                userNameProperty.SubPath = "UserName";
                returnList.Add(userNameProperty);

                CSharpScriptProperty computerNameProperty = new CSharpScriptProperty();
                computerNameProperty.ObjectCastName = "computerName";
                computerNameProperty.ObjectConstantID = "Object";
                computerNameProperty.ObjectTypeFullName = typeof(string).FullName;
                computerNameProperty.SubPath = "ComputerName";
                returnList.Add(computerNameProperty);

                CSharpScriptProperty groupNameProperty = new CSharpScriptProperty();
                groupNameProperty.ObjectCastName = "groupName";
                groupNameProperty.ObjectConstantID = "Object";
                groupNameProperty.ObjectTypeFullName = typeof(string).FullName;
                groupNameProperty.SubPath = "GroupName";
                returnList.Add(groupNameProperty);

                // Five entries, in the order they were added: shipment, reply, user, computer,
                // group.
                return returnList.ToArray();
            }
        }
    }
}
