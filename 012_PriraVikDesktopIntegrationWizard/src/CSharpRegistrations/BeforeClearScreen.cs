/*
 * Describes a before-event C# script hook through constant ICSharpScriptActionItem members,
 * passing one string input named screenName. It is the only registration here whose single input
 * is a plain string.
 */
namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.CSharpRegistrations
{
    using System.Collections.Generic;
    using PriraVik.Client.Infrastructure.Integration;

    public class BeforeClearScreen : ICSharpScriptActionItem
    {
        #region ICSharpScriptActionItem Members

        public bool BeforeEvent
        {
            get { return true; }
        }

        public string EventListeningID
        {
            get
            {
                return "Shipping_ BEFORE_CLEAR_SCREEN_20150313";
            }
        }

        public string MethodName
        {
            get { return "BeforeClearScreen"; }
        }

        public string Name
        {
            get { return "Shipping: Before Clear Screen"; }
        }

        public CSharpScriptProperty[] Properties
        {
            get
            {
                // Built anew on each read, so every caller gets a separate array.
                List<CSharpScriptProperty> prop = new List<CSharpScriptProperty>();

                // ObjectTypeFullName is "System.String", the value of typeof(string).FullName, and
                // SubPath is empty.
                prop.Add(new CSharpScriptProperty()
                {
                    ObjectCastName = "screenName",
                    ObjectConstantID = "Object",
                    ObjectTypeFullName = typeof(string).FullName,
                    SubPath = ""
                });

                return prop.ToArray();
            }
        }

        #endregion ICSharpScriptActionItem Members
    }
}
