/*
 * Declares the script action item for the event after a package is added to the screen, with one
 * variable named package under the ID "Object". The type of that variable is given as a literal
 * string rather than through typeof, so the compiler does not check that the named GUI type exists
 * or that it follows a rename.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PELVAVIO.Shipping.BusinessObjects;
using PriraVik.Languages.Resources;
using PriraVik.Client.Infrastructure.Integration;

namespace PELVAVIO.Shipping.BusinessObjects.LinkCSharp
{
    public class AfterAddPackageToScreenLinkCSharp : ICSharpScriptActionItem
    {
        #region ICSharpScriptActionItem Members

        public bool BeforeEvent
        {
            get { return false; }
        }

        public string EventListeningID
        {
            get { return "PELVAVIO_AFTER_ADD_PACKAGE_SCREEN"; }
        }

        public string Name
        {
            get { return Resources.Link_Event_AFTER_ADD_PACKAGE_SCREEN; }
        }

        public CSharpScriptProperty[] Properties
        {
            get
            {
                // Properties has no backing field. Each read creates one new entry and returns it
                // in a one-element array.
                List<CSharpScriptProperty> properties = new List<CSharpScriptProperty>();
                CSharpScriptProperty property;

                property = new CSharpScriptProperty();
                property.ObjectCastName = "package";
                property.ObjectConstantID = "Object";
                property.ObjectTypeFullName = " PELVAVIO.Shipping.GUI.Models.GUIPackage";
                property.SubPath = "";
                properties.Add(property);

                return properties.ToArray();
            }
        }

        public string MethodName
        {
            // MethodName is the class's own simple name, "AfterAddPackageToScreenLinkCSharp", so
            // renaming the class also changes this value.
            get { return typeof(AfterAddPackageToScreenLinkCSharp).Name; }
        }

        #endregion ICSharpScriptActionItem Members
    }
}
