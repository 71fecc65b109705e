/*
 * Describes one script hook to the integration host: a before-event keyed
 * PELVAVIO_BEFORE_SHIP_SHIPMENT, with a localized display name and a method name from the class
 * name. Its Properties list two script values, the shipment under key "Object" and the package IDs
 * to print under key "PACKAGES_TO_PRINT". The members return constants or freshly built values, so
 * the descriptor holds no state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;


using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Integration;

using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Modularity;
using Unity;


using System.Windows;
using System.Windows.Media;
using System.Linq.Expressions;

using PriraVik.Client.Infrastructure.Adapters.Logging;

using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;

using System.Printing;
using System.Windows.Xps;

using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Xps.Packaging;

using PriraVik.Client.Infrastructure.Services;



using System.Windows.Threading;
using System.Collections.Concurrent;




using PriraVik.DataHelper.Translation;

using PELVAVIO.Shipping.BusinessObjects.LinkActions;

using PELVAVIO.Shipping.BusinessObjects;
using PriraVik.Languages.Resources;
using Color = System.Windows.Media.Color;
using FontFamily = System.Windows.Media.FontFamily;
using Image = System.Windows.Controls.Image;
using Point = System.Windows.Point;
using Size = System.Windows.Size;

namespace PELVAVIO.Shipping.BusinessObjects.LinkCSharp
{
    public class BeforeShipShipmentLinkCSharp : ICSharpScriptActionItem
    {

        /// <summary>
        /// Always true, marking this hook as one that runs before its event.
        /// </summary>
        public bool BeforeEvent
        {
            get { return true; }
        }


        /// <summary>
        /// Fixed key for this hook; a different value here is a different event.
        /// </summary>
        public string EventListeningID
        {
            get { return "PELVAVIO_BEFORE_SHIP_SHIPMENT"; }
        }

        /// <summary>
        /// Read from the resource class on each get, so it follows the current resource culture.
        /// </summary>
        public string Name
        {
            get { return Resources.Link_Event_BEFORE_SHIP_SHIPMENT; }
        }

        /// <summary>
        /// This is not required, but it can be here for Property Letter to 
        /// auto-create properties in the wizard and auto-populate code for yoU.
        /// </summary>
        public CSharpScriptProperty[] Properties
        {
            get
            {
                // Builds a new two-entry array on every get; entry order is shipment first, then
                // packageIDsToPrint.
                List<CSharpScriptProperty> properties = new List<CSharpScriptProperty>();
                CSharpScriptProperty ObjectExample1 = new CSharpScriptProperty();
                ObjectExample1.ObjectCastName = "shipment";
                ObjectExample1.ObjectConstantID = "Object";
                // Taken from typeof, so the name is namespace-qualified and follows the Shipment
                // class.
                ObjectExample1.ObjectTypeFullName = typeof(Shipment).FullName;
                ObjectExample1.SubPath = "";
                properties.Add(ObjectExample1);

                CSharpScriptProperty ObjectExample2 = new CSharpScriptProperty();
                ObjectExample2.ObjectCastName = "packageIDsToPrint";
                ObjectExample2.ObjectConstantID = "PACKAGES_TO_PRINT";
                // Written in C# source form; typeof(List<string>).FullName would instead give the
                // runtime form beginning "System.Collections.Generic.List`1", so the two styles do
                // not compare equal.
                ObjectExample2.ObjectTypeFullName = "List<string>";
                ObjectExample2.SubPath = "";
                properties.Add(ObjectExample2);

                return properties.ToArray();
            }
        }

        public string MethodName
        {
            // Gives the bare class name "BeforeShipShipmentLinkCSharp", which changes with any
            // rename of the class.
            get { return typeof(BeforeShipShipmentLinkCSharp).Name; }
        }

    }
}
