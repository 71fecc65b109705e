/*
 * Declares a script hook whose display name places it after an object has been converted to a
 * transaction. It passes one event-args input. Every getter returns constants, and Properties
 * builds a new one-entry array on each read.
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
    public class TransactionAfterObjectConvertedToTransaction : ICSharpScriptActionItem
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
                return "_transactionProcessing_afterTranslationOfObjectToTransaction_20170721_nz";
            }
        }

        public string MethodName
        {
            get
            {
                return "AfterObjectConvertedToTransaction";
            }
        }

        public string Name
        {
            get
            {
                return "Transaction: After Object Converted To Transaction";
            }
        }

        public CSharpScriptProperty[] Properties
        {
            get 
            {
                List<CSharpScriptProperty> csharpProperties = new List<CSharpScriptProperty>();
                // args is typed TransactionSendingEventArgs, as in the send hooks and the reverse
                // conversion hook. Only the two final-transaction hooks use
                // TransactionStringEventArgs.
                csharpProperties.Add(new CSharpScriptProperty { ObjectCastName = "args", ObjectConstantID = "Object", ObjectTypeFullName = typeof(TransactionSendingEventArgs).FullName, SubPath = "" });
                 
                // The array holds this single entry, bound to the generic Object constant ID.
                return csharpProperties.ToArray();
            }
        }
    }
}
