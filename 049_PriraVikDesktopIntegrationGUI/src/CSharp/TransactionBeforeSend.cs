/*
 * Declares a script hook whose display name places it before a transaction is sent. It passes one
 * event-args input, and its BeforeEvent flag is still false. Every getter returns constants, and
 * Properties builds a new one-entry array on each read.
 */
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
    public class TransactionBeforeSend : ICSharpScriptActionItem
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
                return "_transactionProcessing_beforeSendTransaction_20170721_nz";
            }
        }

        public string MethodName
        {
            get
            {
                return "BeforeSendTransaction";
            }
        }

        public string Name
        {
            get
            {
                return "Transaction: Before Send Transaction";
            }
        }

        public CSharpScriptProperty[] Properties
        {
            get 
            {
                List<CSharpScriptProperty> csharpProperties = new List<CSharpScriptProperty>();
                // The entry matches the after-send hook's: cast name args, constant ID Object,
                // type TransactionSendingEventArgs.
                csharpProperties.Add(new CSharpScriptProperty { ObjectCastName = "args", ObjectConstantID = "Object", ObjectTypeFullName = typeof(TransactionSendingEventArgs).FullName, SubPath = "" });
                
                // The result is a one-entry array built fresh on each read.
                return csharpProperties.ToArray();
            }
        }
    }
}
