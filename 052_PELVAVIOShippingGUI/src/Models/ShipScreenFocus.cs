/*
 * Holds four bool flags (RecipientID, RecipientID2, IntegrationID, InvoiceValue) and raises a
 * change notification through the BaseModel's OnPropertyChanged on every set, even when the value
 * is unchanged. Clear sets all four flags to false, and the constructor calls Clear so a new
 * instance starts with every flag off.
 */
using BaseModel = PELVAVIO.Shipping.BusinessObjects.BaseModel;
namespace PELVAVIO.Shipping.GUI.Models
{
    public class ShipScreenFocus:BaseModel
    {
        private bool _RecipientID;
        public bool RecipientID
        {
            get { return _RecipientID; }
            set
            {
                _RecipientID = value;
                OnPropertyChanged("RecipientID");
            }
        }
        private bool _RecipientID2;
        public bool RecipientID2
        {
            get { return _RecipientID2; }
            set
            {
                _RecipientID2 = value;
                OnPropertyChanged("RecipientID2");
            }
        }
        private bool _IntegrationID;
        public bool IntegrationID
        {
            get { return _IntegrationID; }
            set
            {
                _IntegrationID = value;
                OnPropertyChanged("IntegrationID");
            }
        }
        private bool _InvoiceValue;
        public bool InvoiceValue
        {
            get { return _InvoiceValue; }
            set
            {
                _InvoiceValue = value;
                OnPropertyChanged("InvoiceValue");
            }
        }
        /// <summary>
        /// Each assignment goes through its property setter, so one Clear call raises four
        /// notifications, one per flag.
        /// </summary>
        public void Clear()
        {
            RecipientID = false;
            RecipientID2 = false;
            IntegrationID = false;
            InvoiceValue = false;
        }
        public ShipScreenFocus()
        {
            Clear();
        }
    }
}
