/*
 * Registers a before-event script hook for document creation and describes the objects a script
 * receives. These are the shipment, the list of PrintItem requests, the DocumentType, the express
 * label request and reply, and a string list named packagesToPrint. Properties rebuilds the array
 * on each read; every entry gives the script's variable name, the supply ID and the full type
 * name. The list matches the after-create hook entry for entry.
 */
using PriraVik.Client.Infrastructure.Integration;
using System;
using System.Collections.Generic;
using System.Linq;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Print;
using PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Request;
using PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Response;

namespace PELVAVIO.Shipping.ShippingProvider.LinkCSharp
{
    public class BeforeCreateDocumentLinkCSharp : ICSharpScriptActionItem
    {
        public string Name { get { return PriraVik.Languages.Resources.Resources.Link_Event_BEFORE_CREATE_DOCUMENT; } }

        public string EventListeningID { get { return "PELVAVIO_BEFORE_CREATE_DOCUMENT"; } }

        /// <summary>
        /// True marks this hook as running before the event, which, along with its name and IDs, is
        /// the only difference from the after-create hook.
        /// </summary>
        public bool BeforeEvent { get { return true; } }

        /// <summary>
        /// https://stackoverflow.com/questions/26002291/c-sharp-name-of-method
        /// </summary>
        public string MethodName { get { return typeof(BeforeCreateDocumentLinkCSharp).Name; } }

        public CSharpScriptProperty[] Properties
        {
            get
            {
                List<CSharpScriptProperty> list = new List<CSharpScriptProperty>();

                CSharpScriptProperty shipment = new CSharpScriptProperty();
                shipment.ObjectCastName = "shipment";
                // "Object" is the ID used for the event's main object, which here is the shipment.
                shipment.ObjectConstantID = "Object";
                shipment.ObjectTypeFullName = typeof(Shipment).FullName;
                shipment.SubPath = "";
                list.Add(shipment);

                CSharpScriptProperty printRequestLists = new CSharpScriptProperty();
                printRequestLists.ObjectCastName = "printRequests";
                printRequestLists.ObjectConstantID = "PRINT_REQUEST_LISTS";
                // The type name is assembled as text in the C# spelling, List< followed by
                // PrintItem's namespace-qualified name and >, rather than the CLR's List`1 form.
                printRequestLists.ObjectTypeFullName = "List<" + typeof(PrintItem).FullName + ">";
                printRequestLists.SubPath = "";
                list.Add(printRequestLists);

                CSharpScriptProperty documentType = new CSharpScriptProperty();
                documentType.ObjectCastName = "documentType";
                documentType.ObjectConstantID = "DOCUMENT_TYPE";
                documentType.ObjectTypeFullName = typeof(DocumentType).FullName;
                documentType.SubPath = "";
                list.Add(documentType);

                CSharpScriptProperty expresslabelRequest = new CSharpScriptProperty();
                expresslabelRequest.ObjectCastName = "expresslabelRequest";
                expresslabelRequest.ObjectConstantID = "EXPRESS_LABLE_REQUEST";
                expresslabelRequest.ObjectTypeFullName = typeof(ExpressLabelRequest).FullName;
                expresslabelRequest.SubPath = "";
                list.Add(expresslabelRequest);

                CSharpScriptProperty packagesToPrint = new CSharpScriptProperty();
                packagesToPrint.ObjectCastName = "packagesToPrint";
                packagesToPrint.ObjectConstantID = "PACKAGES_TO_PRINT";
                // This yields List<System.String>, because typeof(string).FullName is
                // System.String.
                packagesToPrint.ObjectTypeFullName = "List<" + typeof(string).FullName + ">";
                packagesToPrint.SubPath = "";
                list.Add(packagesToPrint);

                CSharpScriptProperty expresslabelReply = new CSharpScriptProperty();
                expresslabelReply.ObjectCastName = "expresslabelReply";
                expresslabelReply.ObjectConstantID = "EXPRESS_LABEL_REPLY";
                expresslabelReply.ObjectTypeFullName = typeof(ExpressLabelResponse).FullName;
                expresslabelReply.SubPath = "";
                list.Add(expresslabelReply);

                // Entries keep the order in which they were added, ending with the reply.
                return list.ToArray();
            }
        }
    }
}
