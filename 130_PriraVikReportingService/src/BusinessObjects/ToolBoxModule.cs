/*
 * Describes one toolbox module: its name, version, install date, and whether it had activity.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;

namespace PriraVik.Reporting.Service.BusinessObjects
{
    public class ToolBoxModule
    {
        private bool _HadActivity;
        private string _Name;
        private string _VersionNumber;
        private string _InstallDate;

        public bool HadActivity
        {
            get { return _HadActivity; }
            set { _HadActivity = value; }
        }
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        public string VersionNumber
        {
            get { return _VersionNumber; }
            set { _VersionNumber = value; }
        }
        public string InstallDate
        {
            get { return _InstallDate; }
            set { _InstallDate = value; }
        }

        public ToolBoxModule()
        {
            HadActivity = false;
            Name = "";
            VersionNumber = "0.0.0.0";
            InstallDate = "1900-01-01";
        }
    }
}
