/*
 * Declares a before-event script hook whose display name ties it to renaming an export file in
 * batch or single runs. It passes a profile name, the object being handled, a file-name holder and
 * a batch flag. Every getter returns constants, and Properties builds a new array on each read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Properties;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Utilities;
using PriraVik.DataHelper;
using PriraVik.Desktop.Integration.GUI.ClientData;
using PriraVik.Desktop.Integration.GUI.Events;
using PriraVik.Integration.Business;
using Microsoft.Practices.Prism.PubSubEvents;

namespace PriraVik.Desktop.Integration.GUI.CSharp
{
    public class ExportRenameFileName : ICSharpScriptActionItem
    {
        public bool BeforeEvent
        {
            // Among these hooks, only this one and BatchFailureReprocess return true here.
            get { return true; }
        }

        public string EventListeningID
        {
            get { return "SaveObjectFileNameEvent_20170712_NZ"; }
        }

        public string MethodName
        {
            get { return "RenameExportFileName"; }
        }

        public string Name
        {
            get { return "Link: Rename Export File Name (Batch/Single)"; }
        }

        public CSharpScriptProperty[] Properties
        {
            get
            {
                var csharpProperties = new List<CSharpScriptProperty>();
                csharpProperties.Add(new CSharpScriptProperty { ObjectCastName = "linkProfileName", ObjectConstantID = "PROFILE_NAME", ObjectTypeFullName = typeof(string).FullName, SubPath = "" });
                csharpProperties.Add(new CSharpScriptProperty { ObjectCastName = "inputObject", ObjectConstantID = "Object", ObjectTypeFullName = typeof(object).FullName, SubPath = "" });
                // fileName is typed RenameFileName rather than string, unlike the fileName inputs
                // of the batch hooks. It is bound to EXPORT_BATCH_FILE_NAME.
                csharpProperties.Add(new CSharpScriptProperty { ObjectCastName = "fileName", ObjectConstantID = "EXPORT_BATCH_FILE_NAME", ObjectTypeFullName = typeof(RenameFileName).FullName, SubPath = "" });
                csharpProperties.Add(new CSharpScriptProperty { ObjectCastName = "isBatch", ObjectConstantID = "BATCH_PROCESS", ObjectTypeFullName = typeof(bool).FullName, SubPath = "" });

                // The array has four entries in Add order: linkProfileName, inputObject, fileName
                // and isBatch. The last one resolves to System.Boolean.
                return csharpProperties.ToArray();
            }
        }

    }
}
