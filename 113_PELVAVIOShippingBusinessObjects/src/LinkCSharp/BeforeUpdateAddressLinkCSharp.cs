/*
 * Describes one script hook to the integration host: a before-event keyed
 * PELVAVIO_BEFORE_UPDATE_ADDRESS, with a localized display name and a method name from the class
 * name. Its Properties list two script values, the address under key "Object" and the address kind
 * under key "ADDRESS_TYPE". Unlike its sibling descriptors, it imports the Enums namespace so it
 * can name the address-kind type. The members return constants or freshly built values, so the
 * descriptor holds no state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;


using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Integration;
using PELVAVIO.Shipping.BusinessObjects.Enums;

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
    public class BeforeUpdateAddressLinkCSharp : ICSharpScriptActionItem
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
            get { return "PELVAVIO_BEFORE_UPDATE_ADDRESS"; }
        }

        /// <summary>
        /// Read from the resource class on each get, so it follows the current resource culture.
        /// </summary>
        public string Name
        {
            get { return Resources.Link_Event_BEFORE_UPDATE_ADDRESS; }
        }

        /// <summary>
        /// This is not required, but it can be here for Property Letter to 
        /// auto-create properties in the wizard and auto-populate code for yoU.
        /// </summary>
        public CSharpScriptProperty[] Properties
        {
            get
            {
                // Builds a new two-entry array on every get; entry order is address first, then
                // addressType.
                List<CSharpScriptProperty> properties = new List<CSharpScriptProperty>();
                CSharpScriptProperty ObjectExample1 = new CSharpScriptProperty();
                ObjectExample1.ObjectCastName = "address";
                ObjectExample1.ObjectConstantID = "Object";
                // The main object here is an Address rather than a Shipment, still under the
                // shared "Object" key.
                ObjectExample1.ObjectTypeFullName = typeof(Address).FullName;
                ObjectExample1.SubPath = "";
                properties.Add(ObjectExample1);


                CSharpScriptProperty ObjectExample2 = new CSharpScriptProperty();
                // The address kind is passed as a PELVAVIOAddressTypes value under the key
                // "ADDRESS_TYPE".
                ObjectExample2.ObjectCastName = "addressType";
                ObjectExample2.ObjectConstantID = "ADDRESS_TYPE";
                // Taken from typeof, so the enum's namespace-qualified name follows it through any
                // move.
                ObjectExample2.ObjectTypeFullName = typeof(PELVAVIOAddressTypes).FullName;
                ObjectExample2.SubPath = "";
                properties.Add(ObjectExample2);

                return properties.ToArray();
            }
        }

        public string MethodName
        {
            // Gives the bare class name "BeforeUpdateAddressLinkCSharp", which changes with any
            // rename of the class.
            get { return typeof(BeforeUpdateAddressLinkCSharp).Name; }
        }

    }
}
