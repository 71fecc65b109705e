/*
 * One reported transaction: a user, source, service and count, plus open-ended key and value
 * properties kept as JSON through DynamicProperty. Each new instance gets its own empty property
 * list.
 */
using System.Collections.Generic;

namespace PriraVik.Reporting.Service
{
    public class Transaction
	{
		private string _UserID;
        private string _TransactionSource;
        private string _Service;
		private int _Count;

		private List<DynamicProperty> _TransactionDynamicProperties;

		public string UserID { get { return _UserID; } set { _UserID = value; } }
        public string TransactionSource { get { return _TransactionSource;} set { _TransactionSource = value; } }
        public string Service { get { return _Service; } set { _Service = value; } }
		public int Count { get { return _Count;} set { _Count = value; } }

		public List<DynamicProperty> TransactionDynamicProperties { get { return _TransactionDynamicProperties; } set { _TransactionDynamicProperties = value; } }

		public Transaction()
		{
			UserID = "";
			Count = 0;
			TransactionSource = "";
			// Service starts as the text NONE rather than empty, unlike the other strings here.
			Service = "NONE";
            TransactionDynamicProperties = new List<DynamicProperty>();
        }
    }
}
