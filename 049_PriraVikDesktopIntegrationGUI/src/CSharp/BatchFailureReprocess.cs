/*
 * Declares a script hook whose display name places it before a failed batch item is reprocessed.
 * It reports a fixed event ID, method name and display name, and eight named inputs, each pairing
 * a variable name with a constant ID and a type name. Every getter returns constants and
 * Properties builds a new array on each read, so the class holds no state and needs no call order.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using System.Linq;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.Properties;
using PriraVik.Integration.Business;
using PriraVik.BusinessObjects;
using PriraVik.Desktop.Integration.GUI.ClientData;
using PriraVik.DataHelper;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Desktop.Integration.GUI.Events;
using PriraVik.Client.Infrastructure.Events;
using Microsoft.Practices.Prism.PubSubEvents;

namespace PriraVik.Desktop.Integration.GUI.CSharp
{
    public class BatchFailureReprocess : ICSharpScriptActionItem
    {
        public bool BeforeEvent
        {
            get
            {
                // True marks this as a before-event hook. That is the one way it differs in kind
                // from AfterBatchFailureProcess, whose input list matches this one entry for
                // entry.
                return true;
            }
        }

        public string EventListeningID
        {
            get
            {
                return "BeforeBatchReprocessItem_20161019_nz";
            }
        }

        public string MethodName
        {
            get
            {
                return "BeforeBatchReprocess";
            }
        }

        public string Name
        {
            get
            {
                return "Batch: Reprocess Failure";
            }
        }

        public CSharpScriptProperty[] Properties
        {
            get 
            {
                List<CSharpScriptProperty> csharpProperties = new List<CSharpScriptProperty>();
                csharpProperties.Add(new CSharpScriptProperty { ObjectCastName = "inputObject", ObjectConstantID = "Object", ObjectTypeFullName = typeof(object).FullName, SubPath = "" });
                csharpProperties.Add(new CSharpScriptProperty { ObjectCastName = "outputObject", ObjectConstantID = "BATCH_REPLY", ObjectTypeFullName = typeof(object).FullName, SubPath = "" });
                csharpProperties.Add(new CSharpScriptProperty { ObjectCastName = "eventID", ObjectConstantID = "EventID", ObjectTypeFullName = typeof(String).FullName, SubPath = "" });
                // The list type is spelled in C# source form rather than taken from typeof. The
                // FullName of a generic list would come out in the backtick runtime form instead.
                csharpProperties.Add(new CSharpScriptProperty { ObjectCastName = "datasourceMapping", ObjectConstantID = "BATCH_ITEMS", ObjectTypeFullName = "System.Collections.Generic.List<PriraVik.Client.Infrastructure.Integration.BatchImportedValue>", SubPath = "" });
                csharpProperties.Add(new CSharpScriptProperty { ObjectCastName = "fileName", ObjectConstantID = "BATCH_FILE_NAME", ObjectTypeFullName = typeof(String).FullName, SubPath = "" });
                // rowIndex is the only entry typed System.Int32. The rest are System.Object,
                // System.String or the list type above.
                csharpProperties.Add(new CSharpScriptProperty { ObjectCastName = "rowIndex", ObjectConstantID = "ROW_NUMBER", ObjectTypeFullName = typeof(int).FullName, SubPath = "" });
                csharpProperties.Add(new CSharpScriptProperty { ObjectCastName = "failureMessage", ObjectConstantID = "Message", ObjectTypeFullName = typeof(string).FullName, SubPath = "" });
                csharpProperties.Add(new CSharpScriptProperty { ObjectCastName = "batchID", ObjectConstantID = "BATCH_GUID", ObjectTypeFullName = typeof(string).FullName, SubPath = "" });
                 
                // The array follows Add order, so index 0 is inputObject and index 7 is batchID.
                return csharpProperties.ToArray();
            }
        }
    }
}
