/*
 * Describes a script hook for the transaction step before an object is translated into a
 * transaction: its listening ID, display name, method name and the one argument the script
 * receives. BeforeEvent is false, and Properties declares a single parameter, cast as args, of
 * type TransactionSendingEventArgs.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Presentation;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Integration.Business;
using PriraVik.Client.Infrastructure.DTO;
using PriraVik.BusinessObjects;

namespace PriraVik.Desktop.Integration.GUI.CSharp
{
	public class TransactionBeforeTranslationOfObjectToTransaction : ICSharpScriptActionItem
	{
		#region ICSharpScriptActionItem Members

		public bool BeforeEvent
		{
			get { return false; }
		}

		public string EventListeningID { get { return "_transactionProcessing_beforeTranslationOfObjectToTransaction_20170721_nz"; } }

		public string MethodName
		{
			get { return "BeforeObjTranslation"; }
		}

		public string Name
		{
			get { return "Transaction: Before Translation of Object to Transaction"; }
		}


		public CSharpScriptProperty[] Properties
		{
			get
			{
				// A new array is built on every read, so callers can change it without affecting
				// later reads.
				List<CSharpScriptProperty> d = new List<CSharpScriptProperty>();

				CSharpScriptProperty p1 = new CSharpScriptProperty();
				p1.ObjectCastName = "args";
				p1.ObjectConstantID = "Object";
				p1.ObjectTypeFullName = typeof(TransactionSendingEventArgs).FullName;
				p1.SubPath = "";
				d.Add(p1);
				return d.ToArray();
			}
		}

		#endregion
	}
}
