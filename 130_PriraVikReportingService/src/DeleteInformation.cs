/*
 * Pairs a service type name with a count; a new instance starts with an empty name and a count of
 * zero.
 */
namespace PriraVik.Reporting.Service
{
    public class DeleteInformation
    {
        private string _ServiceType;
        private int _Count;

        public string ServiceType { get { return _ServiceType; } set { _ServiceType = value; } }
        public int Count { get { return _Count; } set { _Count = value; } }

        public DeleteInformation()
        {
            ServiceType = "";
            Count = 0;
        }
    }
}
