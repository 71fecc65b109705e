/*
 * Groups the module activity recorded for one account and meter. Device holds a list of these, and
 * each one holds a list of ModuleActivity; the constructor starts with empty strings and an empty
 * list.
 */
using System.Collections.Generic;

namespace PriraVik.Reporting.Service
{
    public class AccountActivity
    {
		private string _AccountNumber;
        private string _MeterNumber;
        private List<ModuleActivity> _Modules;

        public string AccountNumber { get { return _AccountNumber; } set { _AccountNumber = value; } }
        public string MeterNumber { get { return _MeterNumber; } set { _MeterNumber = value; } }
        public List<ModuleActivity> Modules { get { return _Modules; } set { _Modules = value; } }

		public AccountActivity()
		{
			AccountNumber = "";
            MeterNumber = "";
            Modules = new List<ModuleActivity>();
        }
    }
}
