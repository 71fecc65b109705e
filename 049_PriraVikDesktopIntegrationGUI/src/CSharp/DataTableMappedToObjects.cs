/*
 * Declares a script hook whose display name reports a data table mapped to objects. It passes the
 * table as its single input. Every getter returns constants, and Properties builds a new one-entry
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
    public class DataTableMappedToObjects : ICSharpScriptActionItem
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
                // This ID differs from the one AfterDataSetLookup reports, though both hooks pass
                // the same single DataTable entry.
                return "AfterLinkDataSetFnd_20160805_nz";
            }
        }

        public string MethodName
        {
            get
            {
                return "AfterDataTableRead";
            }
        }

        public string Name
        {
            get
            {
                return "DataTable mapped to object";
            }
        }

        public CSharpScriptProperty[] Properties
        {
            get 
            {
                List<CSharpScriptProperty> csharpProperties = new List<CSharpScriptProperty>();
                // typeof(DataTable).FullName yields System.Data.DataTable. The entry is field for
                // field the same as the one in AfterDataSetLookup.
                csharpProperties.Add(new CSharpScriptProperty { ObjectCastName = "dataTable", ObjectConstantID = "Object", ObjectTypeFullName = typeof(DataTable).FullName, SubPath = "" });
                 
                return csharpProperties.ToArray();
            }
        }
    }
}
