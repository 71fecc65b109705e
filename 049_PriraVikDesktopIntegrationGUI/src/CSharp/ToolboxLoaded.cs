/*
 * Declares a script hook whose display name ties it to the toolbox shell starting once databases
 * are loaded and authentication is completed. It passes a user and a sender. Every getter returns
 * constants, and Properties builds a new two-entry array on each read.
 */
using System.Windows;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Properties;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.DataHelper;
using PriraVik.Integration.Business;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.Utilities;
using PriraVik.Desktop.Integration.GUI.ClientData;
using PriraVik.Desktop.Integration.GUI.Events;
using Microsoft.Practices.Prism.PubSubEvents;

namespace PriraVik.Desktop.Integration.GUI.CSharp
{
    public class ToolboxLoaded : ICSharpScriptActionItem
    {
        public bool BeforeEvent
        {
            get
            {
                return false;
            }
        }

        public string EventListeningID
        {
            get
            {
                return "TOOLBOX_STARTED_EVENT_20170809_NZ";
            }
        }

        public string MethodName
        {
            get
            {
                return "ToolboxStarted";
            }
        }

        public string Name
        {
            get
            {
                return "Toolbox:  Shell started databases loaded authentication completed";
            }
        }

        public CSharpScriptProperty[] Properties
        {
            get 
            {
                List<CSharpScriptProperty> csharpProperties = new List<CSharpScriptProperty>();
                // The type name comes from typeof(IUser).FullName, so it follows the namespace of
                // IUser wherever that type is declared.
                csharpProperties.Add(new CSharpScriptProperty { ObjectCastName = "user", ObjectConstantID = "USER", ObjectTypeFullName = typeof(IUser).FullName, SubPath = "" });
                // Both entries use their own constant IDs, USER and SENDER, rather than the
                // generic Object ID.
                csharpProperties.Add(new CSharpScriptProperty { ObjectCastName = "sender", ObjectConstantID = "SENDER", ObjectTypeFullName = typeof(Sender).FullName, SubPath = "" });
                
                
                return csharpProperties.ToArray();
            }
        }
    }
}
