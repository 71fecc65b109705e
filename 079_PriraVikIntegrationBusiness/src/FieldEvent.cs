/*
 * Holds a field identifier and the value it carried; both start as empty strings rather than null.
 */
namespace PriraVik.Integration.Business
{
    public class FieldEvent
    {
        private string _FieldID;
        private object _FieldValue;
        public string FieldID { get { return _FieldID; } set { _FieldID = value; } }
        public object FieldValue { get { return _FieldValue; } set { _FieldValue = value; } }

        public FieldEvent()
        {
            FieldID = "";
            FieldValue = "";
        }
    }
}
