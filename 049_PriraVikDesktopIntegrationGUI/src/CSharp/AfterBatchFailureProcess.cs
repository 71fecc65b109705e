/*
 * Declares a script hook for a batch item that has failed to process. It reports a fixed event ID,
 * a script method name and a display name. It also lists eight named inputs, each pairing a
 * variable name with a constant ID and a type name. Every getter returns constants, and Properties
 * builds a new array on each read, so the class holds no state and needs no call order.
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
    /// <summary>
    /// The class has no access modifier, so C# makes it internal to its assembly, unlike the public
    /// hooks beside it.
    /// </summary>
    class AfterBatchFailureProcess : ICSharpScriptActionItem
    {
        public bool BeforeEvent
        {
            get
            {
                // False marks this as an after-event hook. BatchFailureReprocess carries the same
                // eight inputs but returns true.
                return false;
            }
        }

        public string EventListeningID
        {
            get
            {
                return "AfterBatchProcessedFailure_20161019_nz";
            }
        }

        public string MethodName
        {
            get
            {
                return "AfterBatchProcessedFailure";
            }
        }

        public string Name
        {
            get
            {
                return "Batch: After Process Failure";
            }
        }

        public CSharpScriptProperty[] Properties
        {
            get 
            {
                // The list is new on each read, so a caller that edits the returned array changes
                // nothing that later reads see.
                List<CSharpScriptProperty> csharpProperties = new List<CSharpScriptProperty>();
                csharpProperties.Add(new CSharpScriptProperty { ObjectCastName = "inputObject", ObjectConstantID = "Object", ObjectTypeFullName = typeof(object).FullName, SubPath = "" });
                csharpProperties.Add(new CSharpScriptProperty { ObjectCastName = "outputObject", ObjectConstantID = "BATCH_REPLY", ObjectTypeFullName = typeof(object).FullName, SubPath = "" });
                csharpProperties.Add(new CSharpScriptProperty { ObjectCastName = "eventID", ObjectConstantID = "EventID", ObjectTypeFullName = typeof(String).FullName, SubPath = "" });
                // This type name is written in C# source form.
                // typeof(List<BatchImportedValue>).FullName would give the runtime form, with a
                // backtick and assembly-qualified arguments, so the two strings are not
                // interchangeable.
                csharpProperties.Add(new CSharpScriptProperty { ObjectCastName = "datasourceMapping", ObjectConstantID = "BATCH_ITEMS", ObjectTypeFullName = "System.Collections.Generic.List<PriraVik.Client.Infrastructure.Integration.BatchImportedValue>", SubPath = "" });
                csharpProperties.Add(new CSharpScriptProperty { ObjectCastName = "fileName", ObjectConstantID = "BATCH_FILE_NAME", ObjectTypeFullName = typeof(String).FullName, SubPath = "" });
                csharpProperties.Add(new CSharpScriptProperty { ObjectCastName = "rowIndex", ObjectConstantID = "ROW_NUMBER", ObjectTypeFullName = typeof(int).FullName, SubPath = "" });
                csharpProperties.Add(new CSharpScriptProperty { ObjectCastName = "failureMessage", ObjectConstantID = "Message", ObjectTypeFullName = typeof(string).FullName, SubPath = "" });
                csharpProperties.Add(new CSharpScriptProperty { ObjectCastName = "batchID", ObjectConstantID = "BATCH_GUID", ObjectTypeFullName = typeof(string).FullName, SubPath = "" });
                 
                // Entries keep their Add order, so index 0 is inputObject and index 7 is batchID.
                // The typeof names resolve to System.Object, System.String and System.Int32.
                return csharpProperties.ToArray();
            }
        }
    }
}
