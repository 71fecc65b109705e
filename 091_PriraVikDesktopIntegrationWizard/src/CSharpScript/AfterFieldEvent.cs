/*
 * Describes the script hook that runs after a screen field event. Its EventListeningID is the same
 * string as FieldActionEvent's ListeningID. Properties tells the script builder which entries of
 * the event's values to pass into the script method. Each entry names a variable, the value key it
 * is read from and the variable's type.
 */
using PriraVik.Client.Infrastructure.Integration;
using System.Collections.Generic;
using System.Linq;

namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent.CSharpScript
{
    public class AfterFieldEvent : ICSharpScriptActionItem
    {
        public bool BeforeEvent => false;
        public string EventListeningID => "FldEvt-8B4C4FD29A963EE8B8C91845";

        public string MethodName => "AfterScreenFieldEvent";

        public string Name => "Screen: Field Event";

        /// <summary>
        /// A new array is built on each read, so changing the returned descriptors does not affect
        /// later reads.
        /// </summary>
        public CSharpScriptProperty[] Properties
        {
            get
            {
                List<CSharpScriptProperty> list = new List<CSharpScriptProperty>();

                /*0*/
                CSharpScriptProperty n = new CSharpScriptProperty();
                // These three keys are the same names that FieldActionEvent reads when it decides
                // whether it fired.
                n.ObjectCastName = "fieldID";
                n.ObjectConstantID = "FieldId";
                n.ObjectTypeFullName = typeof(string).FullName;
                n.SubPath = "";
                list.Add(n);

                /*1*/
                CSharpScriptProperty n2 = new CSharpScriptProperty();
                n2.ObjectCastName = "fieldName";
                n2.ObjectConstantID = "FieldName";
                n2.ObjectTypeFullName = typeof(string).FullName;
                n2.SubPath = "";
                list.Add(n2);

                /*2*/
                CSharpScriptProperty p = new CSharpScriptProperty();
                p.ObjectCastName = "eventName";
                p.ObjectConstantID = "SecondaryID";
                p.ObjectTypeFullName = typeof(string).FullName;
                p.SubPath = "";
                list.Add(p);

                /*3*/
                CSharpScriptProperty p3 = new CSharpScriptProperty();
                // The Value key is exposed twice: once as object here, and once as string in the
                // next descriptor.
                p3.ObjectCastName = "fieldValueAsObject";
                p3.ObjectConstantID = "Value";
                p3.ObjectTypeFullName = typeof(object).FullName;
                p3.SubPath = "";
                list.Add(p3);

                /*4*/
                CSharpScriptProperty p4 = new CSharpScriptProperty();
                p4.ObjectCastName = "fieldValue";
                p4.ObjectConstantID = "Value";
                p4.ObjectTypeFullName = typeof(string).FullName;
                p4.SubPath = "";
                list.Add(p4);

                return list.ToArray();
            }
        }
    }
}
