/*
 * Declares a script hook whose display name places it before an import file is read. It passes one
 * string input holding the file name. Every getter returns constants, and Properties builds a new
 * one-entry array on each read.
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
    public class BeforeReadFile : ICSharpScriptActionItem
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
                return "LinkFileBeforeReadFileForDataset_20161018";
            }
        }

        public string MethodName
        {
            get
            {
                return "BeforeReadImportFile";
            }
        }

        public string Name
        {
            get
            {
                return "Before: Read Import File";
            }
        }

        public CSharpScriptProperty[] Properties
        {
            get 
            {
                List<CSharpScriptProperty> csharpProperties = new List<CSharpScriptProperty>();
                // The file name is bound under FILE_NAME here. The batch hooks bind theirs under
                // BATCH_FILE_NAME, so the two are different constant IDs.
                csharpProperties.Add(new CSharpScriptProperty { ObjectCastName = "fileName", ObjectConstantID = "FILE_NAME", ObjectTypeFullName = typeof(string).FullName, SubPath = "" });
                 
                // The array holds this one entry, whose type name resolves to System.String.
                return csharpProperties.ToArray();
            }
        }
    }
}
