using System;
using System.Windows;
using System.Collections.Generic;
using System.Linq;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.Properties;
using PriraVik.Integration.Business;
using PriraVik.BusinessObjects;
using PriraVik.Desktop.Integration.GUI.ClientData;
using PriraVik.DataHelper;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Desktop.Integration.GUI.Events;
using PriraVik.Client.Infrastructure.Events;
using Microsoft.Practices.Prism.PubSubEvents;

namespace PriraVik.Desktop.Integration.GUI.CSharp
{
    /// <summary>
    /// Declares a script hook whose display name places it before the final transaction is sent. It
    /// passes one event-args input, and its BeforeEvent flag is false. Every getter returns
    /// constants, and Properties builds a new one-entry array on each read.
    /// </summary>
    public class TransactionBeforeSendFinalTransaction : ICSharpScriptActionItem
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
                return "_transactionProcessing_beforeSendFinalTransaction_20170721_nz";
            }
        }

        public string MethodName
        {
            get
            {
                return "BeforeSendFinalTransaction";
            }
        }

        public string Name
        {
            get
            {
                return "Transaction: Before Send Final Transaction";
            }
        }

        public CSharpScriptProperty[] Properties
        {
            get 
            {
                List<CSharpScriptProperty> csharpProperties = new List<CSharpScriptProperty>();
                // The entry is typed TransactionStringEventArgs, pairing with the after-final hook
                // rather than with the non-final hooks, which use TransactionSendingEventArgs.
                csharpProperties.Add(new CSharpScriptProperty { ObjectCastName = "args", ObjectConstantID = "Object", ObjectTypeFullName = typeof(TransactionStringEventArgs).FullName, SubPath = "" });
                 
                // The array holds this single entry under the generic Object constant ID.
                return csharpProperties.ToArray();
            }
        }
    }
}
