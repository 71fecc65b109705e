/*
 * Describes one script hook to the integration host: a before-event keyed
 * PELVAVIO_BEFORE_SHIPMENT_HISTORY_DELETE, with a localized display name, a method name taken from
 * the class name and one script property. The members return constants or freshly built values, so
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
    public class BeforeShipmentHistoryDeleteLinkCSharp : ICSharpScriptActionItem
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
            get { return "PELVAVIO_BEFORE_SHIPMENT_HISTORY_DELETE"; }
        }

        /// <summary>
        /// Read from the resource class on each get, so it follows the current resource culture.
        /// </summary>
        public string Name
        {
            get { return Resources.Link_Event_BEFORE_SHIPMENT_HISTORY_DELETE; }
        }

        /// <summary>
        /// This is not required, but it can be here for Property Letter to 
        /// auto-create properties in the wizard and auto-populate code for yoU.
        /// </summary>
        public CSharpScriptProperty[] Properties
        {
            get
            {
                // Builds a new array on every get; the single entry exposes the value under key
                // "Object" as a variable named shipment.
                List<CSharpScriptProperty> properties = new List<CSharpScriptProperty>();
                CSharpScriptProperty ObjectExample = new CSharpScriptProperty();
                ObjectExample.ObjectCastName = "shipment";
                ObjectExample.ObjectConstantID = "Object";
                // Although the variable is called shipment, its declared type is
                // ShipmentWriteBackInformation, not Shipment, so script code written against it
                // must use that type's members.
                ObjectExample.ObjectTypeFullName = typeof(ShipmentWriteBackInformation).FullName;
                ObjectExample.SubPath = "";
                properties.Add(ObjectExample);
                return properties.ToArray();
            }
        }

        public string MethodName
        {
            // Gives the bare class name "BeforeShipmentHistoryDeleteLinkCSharp", which changes
            // with any rename of the class.
            get { return typeof(BeforeShipmentHistoryDeleteLinkCSharp).Name; }
        }

    }
}
