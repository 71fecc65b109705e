/*
 * Declares a script hook whose display name places it after user entry items are captured. It
 * passes the entry fields, two identifier strings and a batch flag. Every getter returns
 * constants, and Properties builds a new four-entry array on each read, so nothing is shared
 * between reads.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.Properties;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.DataHelper;
using PriraVik.Integration.Business;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Utilities;
using PriraVik.Desktop.Integration.GUI.ClientData;
using PriraVik.Desktop.Integration.GUI.Events;
using Microsoft.Practices.Prism.PubSubEvents;

namespace PriraVik.Desktop.Integration.GUI.CSharp
{
    public class LinkUserEntryItems : ICSharpScriptActionItem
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
                return "AfterUserEntryItemsCaptured_20161128_nz";
            }
        }

        public string MethodName
        {
            get
            {
                return "LinkUserEntryCapture";
            }
        }

        public string Name
        {
            get
            {
                return "User Entry Items Captured";
            }
        }

        public CSharpScriptProperty[] Properties
        {
            get 
            {
                List<CSharpScriptProperty> csharpProperties = new List<CSharpScriptProperty>();
                // The list type is given in C# source form rather than from typeof, which would
                // give a backtick runtime name. The fields come in under the generic Object
                // constant ID.
                csharpProperties.Add(new CSharpScriptProperty { ObjectCastName = "entryFields", ObjectConstantID = "Object", ObjectTypeFullName = "System.Collections.Generic.List<PriraVik.Integration.Business.AdditionalField>", SubPath = "" });
                csharpProperties.Add(new CSharpScriptProperty { ObjectCastName = "integrationGUID", ObjectConstantID = "IntegrationID", ObjectTypeFullName = typeof(string).FullName, SubPath = "" });
                csharpProperties.Add(new CSharpScriptProperty { ObjectCastName = "uniqueID", ObjectConstantID = "UniqueID", ObjectTypeFullName = typeof(string).FullName, SubPath = "" });
                // This constant ID is lower-case and equal to its cast name. The other entries use
                // upper-case or Pascal-case IDs that differ from their cast names.
                csharpProperties.Add(new CSharpScriptProperty { ObjectCastName = "batch", ObjectConstantID = "batch", ObjectTypeFullName = typeof(bool).FullName, SubPath = "" });
                 
                // Entries keep Add order: entryFields, integrationGUID, uniqueID, batch. Their
                // type names are the list type, System.String twice, then System.Boolean.
                return csharpProperties.ToArray();
            }
        }
    }
}
