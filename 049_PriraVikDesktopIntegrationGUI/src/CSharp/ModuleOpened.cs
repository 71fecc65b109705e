/*
 * Declares a script hook whose display name refers to a toolbox module being opened. All three of
 * its inputs are bound to the one Object constant, each picked out by a different SubPath. Every
 * getter returns constants, and Properties builds a new array on each read.
 */
using System;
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
    public class ModuleOpened : ICSharpScriptActionItem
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
                return "TOOLBOX_MODULE_OPENED_20170809_NZ";
            }
        }

        public string MethodName
        {
            get
            {
                return "ModuleOpened";
            }
        }

        public string Name
        {
            get
            {
                return "Toolbox:  Module Opened";
            }
        }

        public CSharpScriptProperty[] Properties
        {
            get 
            {
                List<CSharpScriptProperty> csharpProperties = new List<CSharpScriptProperty>();
                // The three entries share the Object constant ID and differ only in SubPath, cast
                // name and type, so SubPath is what sets them apart. Here SubPath is ModuleName
                // and the type is System.String.
                csharpProperties.Add(new CSharpScriptProperty { ObjectCastName = "moduleName", ObjectConstantID = "Object", ObjectTypeFullName = typeof(string).FullName, SubPath = "ModuleName" });
                // typeof(Boolean) is the same type as typeof(bool), so this resolves to
                // System.Boolean.
                csharpProperties.Add(new CSharpScriptProperty { ObjectCastName = "popupView", ObjectConstantID = "Object", ObjectTypeFullName = typeof(Boolean).FullName, SubPath = "Popup" });
                // viewModel is typed System.Object, so no specific view model type is named for
                // it.
                csharpProperties.Add(new CSharpScriptProperty { ObjectCastName = "viewModel", ObjectConstantID = "Object", ObjectTypeFullName = typeof(object).FullName, SubPath = "ViewModel" });
                
                
                return csharpProperties.ToArray();
            }
        }
    }
}
