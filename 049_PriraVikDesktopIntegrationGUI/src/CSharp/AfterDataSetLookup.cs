/*
 * Declares a script hook whose display name places it after a batch has received a data table and
 * before objects are mapped. It reports a fixed event ID, method name and display name, and one
 * input carrying the table. Every getter returns constants, and Properties builds a new one-entry
 * array on each read.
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
    public class AfterDataSetLookup : ICSharpScriptActionItem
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
                // The ID the batch raises when the data table it read holds rows.
                return "AfterBtchDataSetFnd_20160805_nz";
            }
        }

        public string MethodName
        {
            get
            {
                // The method name is worded differently from the class name, and this string is
                // the one the hook reports.
                return "AfterBatchDataSetRead";
            }
        }

        public string Name
        {
            get
            {
                return "Batch: DataTable received before objects mapped";
            }
        }

        public CSharpScriptProperty[] Properties
        {
            get 
            {
                List<CSharpScriptProperty> csharpProperties = new List<CSharpScriptProperty>();
                // The table is bound to the generic Object constant ID. typeof(DataTable).FullName
                // gives System.Data.DataTable, the same type name that DataSetEmpty and
                // DataTableMappedToObjects use.
                csharpProperties.Add(new CSharpScriptProperty { ObjectCastName = "dataTable", ObjectConstantID = "Object", ObjectTypeFullName = typeof(DataTable).FullName, SubPath = "" });
                 
                return csharpProperties.ToArray();
            }
        }
    }
}
