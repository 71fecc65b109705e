/*
 * Declares a script hook whose display name places it after the final transaction is sent. It
 * passes one event-args input. Every getter returns constants, and Properties builds a new
 * one-entry array on each read.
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
    public class TransactionAfterSendFinalTransaction: ICSharpScriptActionItem
    {
        public bool BeforeEvent
        {
            get
            {
                // False marks this as an after-event hook, like the other four transaction hooks.
                return false;
            }
        }

        public string EventListeningID
        {
            get
            {
                return "_transactionProcessing_afterSendFinalTransaction_20170721_nz";
            }
        }

        public string MethodName
        {
            get
            {
                return "AfterSendFinalTransaction";
            }
        }

        public string Name
        {
            get
            {
                return "Transaction: After Send Final Transaction";
            }
        }

        public CSharpScriptProperty[] Properties
        {
            get 
            {
                List<CSharpScriptProperty> csharpProperties = new List<CSharpScriptProperty>();
                // This entry is typed TransactionStringEventArgs, the same as
                // TransactionBeforeSendFinalTransaction. The non-final transaction hooks use
                // TransactionSendingEventArgs instead, so a script written for one group expects a
                // different args type than the other.
                csharpProperties.Add(new CSharpScriptProperty { ObjectCastName = "args", ObjectConstantID = "Object", ObjectTypeFullName = typeof(TransactionStringEventArgs).FullName, SubPath = "" });
                 
                return csharpProperties.ToArray();
            }
        }
        
    }

    
}
