/*
 * Registers a before-event script hook for EDI upload with a single script input: the upload
 * parameters, supplied under the generic "Object" ID and seen by the script as ediParameters.
 */
using PriraVik.Client.Infrastructure.Integration;
using System.Collections.Generic;
using PELVAVIO.Shipping.BusinessObjects.Services;

namespace PELVAVIO.Shipping.ShippingProvider.LinkCSharp
{
    public class BeforeEDIUploadLinkCSharp : ICSharpScriptActionItem
    {
        public string Name { get { return PriraVik.Languages.Resources.Resources.Link_Event_BEFORE_EDI_UPLOAD; } }

        public string EventListeningID { get { return "PELVAVIO_BEFORE_EDI_UPLOAD"; } }

        /// <summary>
        /// True marks this as a before-upload hook; it declares only the parameters, whereas the
        /// after-upload hook adds a status input.
        /// </summary>
        public bool BeforeEvent { get { return true; } }

        /// <summary>
        /// https://stackoverflow.com/questions/26002291/c-sharp-name-of-method
        /// </summary>
        public string MethodName { get { return typeof(BeforeEDIUploadLinkCSharp).Name; } }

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
                // Returns a one-element array that is rebuilt on each read.
                return list.ToArray();
            }
        }

    }
}
