/*
 * Declares a script hook for a batch data table with nothing in it. It passes the batch file name
 * and the table itself as two inputs. Every getter returns constants, and Properties builds a new
 * two-entry array on each read.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using System.Data;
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
    public class DataSetEmpty : ICSharpScriptActionItem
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
                // The ID the batch raises when the data table it read holds no rows.
                return "BatchDataSetIsEmpty_20161018";
            }
        }

        public string MethodName
        {
            get
            {
                return "BatchDataSetEmpty";
            }
        }

        public string Name
        {
            get
            {
                return "Batch: Data Table Empty";
            }
        }

        public CSharpScriptProperty[] Properties
        {
            get 
            {
                List<CSharpScriptProperty> csharpProperties = new List<CSharpScriptProperty>();
                // Index 0 is the file name and index 1 is the table. AfterDataSetLookup, by
                // contrast, puts the table at index 0.
                csharpProperties.Add(new CSharpScriptProperty { ObjectCastName = "fileName", ObjectConstantID = "BATCH_FILE_NAME", ObjectTypeFullName = typeof(string).FullName, SubPath = "" });
                // The table arrives under the generic Object constant ID with type name
                // System.Data.DataTable, matching the entry in AfterDataSetLookup.
                csharpProperties.Add(new CSharpScriptProperty { ObjectCastName = "dataTable", ObjectConstantID = "Object", ObjectTypeFullName = typeof(DataTable).FullName, SubPath = "" });
                 
                return csharpProperties.ToArray();
            }
        }
    }
}
