using System.Collections.Generic;
using PriraVik.BusinessObjects;

namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// This interfaces the Sender helper class and is implemented in each integration to expose
    /// common behaviors for senders.
    /// </summary>
    public interface ISenderHelper
    {                
        Sender CurrentSender { get; }
        List<Sender> GetSenders();
        void SelectSender(string SenderName);        
        void UpdateSender(string SenderName, SenderUpdatedAddress sa);
        /// <summary>
        /// Updates the sender's address and then makes that sender the current one.
        /// </summary>
        void UpdateSenderAndSelect(string SenderName, SenderUpdatedAddress sa);
        Sender CloneSender(string SenderName, string NewName);
        void DeleteSender(string SenderName);
        void SetDisplayStatus(bool b);
    }
}
