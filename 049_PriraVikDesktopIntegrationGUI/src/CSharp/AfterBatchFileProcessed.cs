/*
 * Declares a script hook whose display name places it after a batch file data source has been
 * processed. It reports a fixed event ID, method name and display name, and two typed inputs.
 * Every getter returns constants and Properties builds a new array on each read, so the class
 * holds no state and needs no call order.
 */
using System.Windows;
using System.Collections.Generic;
using System.Linq;
using System.IO;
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
    public class AfterBatchFileProcessed: ICSharpScriptActionItem
    {
        public bool BeforeEvent
        {
            get
            {
                // False marks this as an after-event hook.
                return false;
            }
        }

        public string EventListeningID
        {
            get
            {
                return "FileProcessedFromLink_20160816_NZ";
            }
        }

        public string MethodName
        {
            get 
            { 
                return "AfterBatchFileProcessed"; 
            }
        }

        public string Name
        {
            get 
            { 
                return "Batch: File Data Source Processed"; 
            }
        }

        public CSharpScriptProperty[] Properties
        {
            get 
            {
                List<CSharpScriptProperty> csharpProperties = new List<CSharpScriptProperty>();
                // The cast name here is fieldID, yet it is bound to the EventID constant. The
                // batch failure hooks bind that same constant to eventID.
                csharpProperties.Add(new CSharpScriptProperty { ObjectCastName = "fieldID", ObjectConstantID = "EventID", ObjectTypeFullName = typeof(string).FullName, SubPath = "" });
                csharpProperties.Add(new CSharpScriptProperty { ObjectCastName = "fileName", ObjectConstantID = "BATCH_FILE_NAME", ObjectTypeFullName = typeof(string).FullName, SubPath = "" });
                 
                // The result has two entries in Add order, and both type names resolve to
                // System.String.
                return csharpProperties.ToArray();
            }
        }
    }
}
