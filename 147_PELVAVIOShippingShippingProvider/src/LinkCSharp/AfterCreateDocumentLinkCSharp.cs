/*
 * Registers an after-event script hook for document creation: it exposes the ID it listens for, a
 * method name taken from the class name, and the objects a script receives. Properties builds a
 * new array on every read and lists six inputs. Each input names the variable the script sees, the
 * ID under which the object is supplied, and the object's full type name. The inputs match the
 * before-create hook entry for entry.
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
    public class AfterCreateDocumentLinkCSharp : ICSharpScriptActionItem
    {
        public string Name { get { return PriraVik.Languages.Resources.Resources.Link_Event_AFTER_CREATE_DOCUMENT; } }

        public string EventListeningID { get { return "PELVAVIO_AFTER_CREATE_DOCUMENT"; } }

        /// <summary>
        /// False marks this hook as running after the event, whereas the before-create hook returns
        /// true.
        /// </summary>
        public bool BeforeEvent { get { return false; } }

        /// <summary>
        /// https://stackoverflow.com/questions/26002291/c-sharp-name-of-method
        /// </summary>
        public string MethodName { get { return typeof(AfterCreateDocumentLinkCSharp).Name; } }

        public CSharpScriptProperty[] Properties
        {
            get
            {
                List<CSharpScriptProperty> list = new List<CSharpScriptProperty>();

                CSharpScriptProperty shipment = new CSharpScriptProperty();
                shipment.ObjectCastName = "shipment";
                // The shipment is supplied under the generic "Object" ID, while every other input
                // here has its own named ID.
                shipment.ObjectConstantID = "Object";
                shipment.ObjectTypeFullName = typeof(Shipment).FullName;
                shipment.SubPath = "";
                list.Add(shipment);

                CSharpScriptProperty printRequestLists = new CSharpScriptProperty();
                printRequestLists.ObjectCastName = "printRequests";
                printRequestLists.ObjectConstantID = "PRINT_REQUEST_LISTS";
                // The list type name is built as text, so a string list becomes
                // List<System.String>; typeof on a generic list would instead give the CLR's
                // List`1 form.
                printRequestLists.ObjectTypeFullName = "List<" +  typeof(PrintItem).FullName + ">";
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
                packagesToPrint.ObjectTypeFullName = "List<" + typeof(string).FullName + ">";
                packagesToPrint.SubPath = "";
                list.Add(packagesToPrint);

                CSharpScriptProperty expresslabelReply = new CSharpScriptProperty();
                expresslabelReply.ObjectCastName = "expresslabelReply";
                expresslabelReply.ObjectConstantID = "EXPRESS_LABEL_REPLY";
                expresslabelReply.ObjectTypeFullName = typeof(ExpressLabelResponse).FullName;
                expresslabelReply.SubPath = "";
                list.Add(expresslabelReply);

                // A new list and new property objects are created on each get, so a caller that
                // changes the returned array does not affect later reads.
                return list.ToArray();
            }
        }
    }
}
