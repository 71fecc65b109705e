using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Shipping.Integration;
using PriraVik.Client.Infrastructure.Logger;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.CSharpRegistrations
{
    /// <summary>
    /// C# user routine Before event call right before a Shipping Print-As-You-Go LANNEVEL Add Package call
    /// </summary>
    public class BeforePrintAsYouGo : ICSharpScriptActionItem
    {
        #region ICSharpScriptActionItem Members

        public bool BeforeEvent
        {
            get { return true; }
        }

        public string EventListeningID
        {
            // This abbreviated key must still match exactly what the Shipping module raises before
            // a print-as-you-go package add.
            get { return "Ship_BEF_PRNT_AS_YOU_GOMPS_ADDPKG_20150313"; }
        }

        public string MethodName
        {
            // User scripts bind to this method name.
            get { return "BeforePrintAsYouGoAddPackage"; }
        }

        public string Name
        {
            get { return "Shipping: Before Add Package Print-As-You-Go"; }
        }

        public CSharpScriptProperty[] Properties
        {
            get
            {
                // Create an array of Properties that contain the definitions of objects the user can
                // access within the C# code.
                List<CSharpScriptProperty> properties = new List<CSharpScriptProperty>();

                // LANNEVEL Add Package for P-A-Y-G properties
                CSharpScriptProperty csharpScriptProperty1 = new CSharpScriptProperty();
                csharpScriptProperty1.ObjectCastName = "package";
                csharpScriptProperty1.ObjectConstantID = "Object";
                csharpScriptProperty1.ObjectTypeFullName = typeof(PriraVik.Shipping.Integration.Package).FullName;
                // An empty sub path passes the whole event object as the integration Package.
                csharpScriptProperty1.SubPath = "";
                properties.Add(csharpScriptProperty1);

                return properties.ToArray();
            }
        }

        #endregion
    }
}
