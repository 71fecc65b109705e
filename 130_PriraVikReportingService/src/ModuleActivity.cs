/*
 * Records one module's name, version, message, an integration-or-batch tag and its transactions
 * for an account. Clone and CloneObject both build a new instance and copy the scalar fields into
 * it.
 */
using System;
using System.Collections.Generic;

namespace PriraVik.Reporting.Service
{
	public class ModuleActivity : ICloneable
	{
		private string _ModuleName;
        private string _ModuleVersion;
        private string _Message;
        private string _IntegrationOrBatch;
		private List<Transaction> _Transactions;

		public string ModuleName { get { return _ModuleName; } set { _ModuleName = value; } }
        public string ModuleVersion { get { return _ModuleVersion; } set { _ModuleVersion = value; } }
        public string Message { get { return _Message; } set { _Message = value; } }
        public string IntegrationOrBatch { get { return _IntegrationOrBatch; } set { _IntegrationOrBatch = value; } }
		public List<Transaction> Transactions { get { return _Transactions; } set { _Transactions = value; } }

		public ModuleActivity()
		{
			ModuleName = "";
            ModuleVersion = "";
            Message = "";
            Transactions = new List<Transaction>();
            Message = "";
            IntegrationOrBatch = "";
        }

		public Object Clone()
		{
			return this.CloneObject();
		}
		public ModuleActivity CloneObject()
		{
			ModuleActivity t = new ModuleActivity();
			t.Message = Message;
			t.ModuleName = ModuleName;
            t.ModuleVersion = ModuleVersion;
            t.IntegrationOrBatch = IntegrationOrBatch;
			// The clone receives the same list object, not a copy, so adding or removing
			// transactions through either instance shows in both.
			t.Transactions = Transactions;
			return t;
		}
    }
}
