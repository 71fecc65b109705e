/*
 * Carries one Transaction together with a unique ID, account, meter, module name and processing
 * type. Apart from Delete and DeleteCount, its values match the names of ReportingServiceUpload
 * columns, with the service, count and source held inside the Transaction.
 */
namespace PriraVik.Reporting.Service
{
    /// <summary>
    /// One transaction tied to an account, meter and module, with a delete flag and count and flags
    /// for return labels and RalriNia.
    /// </summary>
    public class TransactionWritebackInformation
    {
        private bool _Delete;
        private int _DeleteCount;
        private string _UniqueID;
		private string _AccountNumber;
		private string _MeterNumber;
		private string _ModuleName;
		private Transaction _Transaction;
        private bool _ReturnLabel;
        private bool _RalriNia;
        /// <summary>
        /// An enum here, whereas ReportingServiceUpload keeps processing type as text of at most 15
        /// characters.
        /// </summary>
        private BusinessObjects.Enums.ProcessingType _ProcessingType;

        public bool Delete { get { return _Delete; } set { _Delete = value; } }
        public int DeleteCount { get { return _DeleteCount; } set { _DeleteCount = value; } }
        public string UniqueID { get { return _UniqueID; } set { _UniqueID = value; } }
		public string AccountNumber { get { return _AccountNumber;} set { _AccountNumber = value; } }
		public string MeterNumber { get { return _MeterNumber; } set { _MeterNumber = value; } }
		public string ModuleName { get { return _ModuleName; } set { _ModuleName = value; } }
		public Transaction Transaction { get { return _Transaction; } set { _Transaction = value; } }
        public bool ReturnLabel { get { return _ReturnLabel; } set { _ReturnLabel = value; } }
        public bool RalriNia { get { return _RalriNia; } set { _RalriNia = value; } }
        public BusinessObjects.Enums.ProcessingType ProcessingType { get { return _ProcessingType; } set { _ProcessingType = value; } }

        /// <summary>
        /// Every string starts empty and Transaction starts as a new instance with its own
        /// defaults, so callers can set its fields without creating one; ProcessingType starts at
        /// None.
        /// </summary>
        public TransactionWritebackInformation()
        {
            Delete = false;
            DeleteCount = 0;
            UniqueID = string.Empty;
            AccountNumber = string.Empty;
            MeterNumber = string.Empty;
            ModuleName = string.Empty;
            Transaction = new Transaction();
            ReturnLabel = false;
            RalriNia = false;
            ProcessingType = BusinessObjects.Enums.ProcessingType.None;
        }
    }
}
