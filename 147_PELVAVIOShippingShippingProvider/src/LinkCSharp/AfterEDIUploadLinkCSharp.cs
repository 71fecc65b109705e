/*
 * Registers an after-event script hook for EDI upload that gives a script two inputs: the upload
 * parameters under the generic "Object" ID, and the upload status under its own ID as ediStatus.
 */
using PriraVik.Client.Infrastructure.Integration;
using System.Collections.Generic;
using PELVAVIO.Shipping.BusinessObjects.Services;

namespace PELVAVIO.Shipping.ShippingProvider.LinkCSharp
{
    public class AfterEDIUploadLinkCSharp : ICSharpScriptActionItem
    {
        public string Name { get { return PriraVik.Languages.Resources.Resources.Link_Event_AFTER_EDI_UPLOAD; } }

        public string EventListeningID { get { return "PELVAVIO_AFTER_EDI_UPLOAD"; } }

        /// <summary>
        /// False places the hook after the upload; unlike the before-upload hook, it also declares
        /// a status input.
        /// </summary>
        public bool BeforeEvent { get { return false; } }

        /// <summary>
        /// https://stackoverflow.com/questions/26002291/c-sharp-name-of-method
        /// </summary>
        public string MethodName { get { return typeof(AfterEDIUploadLinkCSharp).Name; } }

        public CSharpScriptProperty[] Properties
        {
            get
            {
                List<CSharpScriptProperty> list = new List<CSharpScriptProperty>();

                CSharpScriptProperty ediParameters = new CSharpScriptProperty();
                ediParameters.ObjectCastName = "ediParameters";
                ediParameters.ObjectConstantID = "Object";
                ediParameters.ObjectTypeFullName = typeof(EDIUploadParameters).FullName;
                ediParameters.SubPath = "";
                list.Add(ediParameters);

                CSharpScriptProperty ediStatus = new CSharpScriptProperty();
                ediStatus.ObjectCastName = "ediStatus";
                ediStatus.ObjectConstantID = "EDI_UPLOAD_STATUS";
                ediStatus.ObjectTypeFullName = typeof(DropProviderUploadStatus).FullName;
                ediStatus.SubPath = "";
                list.Add(ediStatus);
                // Returns a new array on each read, ordered with the parameters first and the
                // status second.
                return list.ToArray();
            }
        }

    }
}
