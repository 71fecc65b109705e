/*
 * Contract between the shell and an integration for reading field contents and for finding, adding
 * and selecting senders. Four events each sit beside the operation they name. GetSender and the
 * two by-account selections have no event of their own.
 */
using System.Collections.Generic;
using PriraVik.BusinessObjects;

namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// Handler shape for SelectSenderEvent; handlers receive the sender selection arguments.
    /// </summary>
    public delegate void SenderSelectByNameEvent(SenderSelectionEventArgs e);

    public interface IIntegrationInteractionService
    {
        event FieldContentsEvent GetFieldContentsEvent;
        object GetFieldContents(string name);

        event FindSendersEvent GetSendersEvent;
        List<Sender> GetSenders();
        Sender GetSender();

        event AddSenderToListEvent AddSenderEvent;
        void AddSenderList(Sender senderToAdd, bool addToDatabase);

        event SenderSelectByNameEvent SelectSenderEvent;
        void SelectSenderByName(string name);

        void SelectSenderByAccount(string account);
        void SelectSenderByAccount(string account, string name);
    }
}
