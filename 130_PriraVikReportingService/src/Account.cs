/*
 * Plain data holder for an account: a name, a number, a web-services meter number and an activity
 * flag. The constructor sets every string to empty and the flag to false, so a new instance starts
 * with no null strings.
 */
namespace PriraVik.Reporting.Service
{
    public class Account
    {
        private bool _HadActivity;
        private string _Name;
        private string _WebServicesMeterNumber;
        private string _Number;

        public bool HadActivity { get { return _HadActivity; } set { _HadActivity = value; } }
        public string Name { get { return _Name;} set { _Name = value; } }
        public string WebServicesMeterNumber { get { return _WebServicesMeterNumber; } set { _WebServicesMeterNumber = value; } }
        public string Number { get { return _Number; } set { _Number = value; } }

        public Account()
        {
            HadActivity = false;
            Name = "";
            WebServicesMeterNumber = "";
            Number = "";
        }
    }
}
