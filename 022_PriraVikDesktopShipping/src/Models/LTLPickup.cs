using System;
using PriraVik.BusinessObjects.Shipping;
namespace PriraVik.Desktop.Shipping.Models
{
    /// <summary>
    /// The freight pickup asked for with a freight shipment, when and whom to pick up from, and
    /// the carrier's answer.
    /// </summary>
    public class LTLPickup : BaseModel
    {
        private bool _IsEnabled;
        private DateTime _PickupDate = DateTime.Today;
        private bool _Created;
        private string _ReplyMessage = "";

        public bool IsEnabled { get { return _IsEnabled; } set { _IsEnabled = value; OnPropertyChanged("IsEnabled"); } }
        public DateTime PickupDate { get { return _PickupDate; } set { _PickupDate = value; OnPropertyChanged("PickupDate"); } }
        /// <summary>True once the carrier has accepted the pickup.</summary>
        public bool Created { get { return _Created; } set { _Created = value; OnPropertyChanged("Created"); } }
        public string ReplyMessage { get { return _ReplyMessage; } set { _ReplyMessage = value; OnPropertyChanged("ReplyMessage"); } }

        // What the pickup request carries besides the shipment (CreateLTLPickupEventPayload).
        public Time ReadyTime { get; set; } = new Time();
        public Time CloseTime { get; set; } = new Time();
        public string ContactName { get; set; } = "";
        public string Phone { get; set; } = "";
        public string Email { get; set; } = "";
        public string Remarks { get; set; } = "";
    }
}
