/*
 * Relays requests between callers and the handlers subscribed to its events. Each method packs its
 * inputs into an event-args object and raises the matching event synchronously. The query methods
 * then read back whatever the handler wrote into that same object. When no handler is subscribed,
 * the command methods do nothing. In that case GetFieldContents and GetSender return null, and
 * GetSenders returns an empty list.
 */
using System.Collections.Generic;


using PriraVik.BusinessObjects;
using Unity;

namespace PriraVik.Client.Infrastructure.Services
{
    public class IntegationInteractionService : IIntegrationInteractionService
    {
        public event FieldContentsEvent GetFieldContentsEvent;
        public event FindSendersEvent GetSendersEvent;
        public event AddSenderToListEvent AddSenderEvent;
        public event SenderSelectByNameEvent SelectSenderEvent;

        public void SelectSenderByName(string name)
        {
            if (SelectSenderEvent != null)
            {
                var ssea = new SenderSelectionEventArgs();
                // SelectionType tells the handler which fields to match on. Name uses SenderName
                // only.
                ssea.SelectionType = SenderSelectionEventArgs.SelectionMethod.Name;
                ssea.SenderName = name;
                SelectSenderEvent(ssea);
            }
        }

        public void SelectSenderByAccount(string account)
        {
            if (SelectSenderEvent != null)
            {
                var ssea = new SenderSelectionEventArgs();
                ssea.SelectionType = SenderSelectionEventArgs.SelectionMethod.Account;
                // The name is blanked so that the handler sees only the account when SelectionType
                // is Account.
                ssea.SenderName = "";
                ssea.SenderAccount = account;
                SelectSenderEvent(ssea);
            }
        }

        public void SelectSenderByAccount(string account, string name)
        {
            if (SelectSenderEvent != null)
            {
                var ssea = new SenderSelectionEventArgs();
                ssea.SelectionType = SenderSelectionEventArgs.SelectionMethod.Both;
                ssea.SenderName = name;
                ssea.SenderAccount = account;
                SelectSenderEvent(ssea);
            }
        }

        public void AddSenderList(Sender sender, bool addToDatabase)
        {
            if (AddSenderEvent != null)
            {
                SenderAddEventArgs args = new SenderAddEventArgs();
                args.Sender = sender;   
                args.AddToDatabase = addToDatabase;
                AddSenderEvent(args);
            }
        }

        /// <summary>
        /// The handler answers by setting args.FieldValue. If it leaves the value untouched, the
        /// caller gets the empty-string default from FieldContentsEventArgs rather than null. Null
        /// comes back only when nothing is subscribed.
        /// </summary>
        public object GetFieldContents(string name)
        {
            FieldContentsEventArgs args = new FieldContentsEventArgs();
            args.FieldName = name;
            if (GetFieldContentsEvent != null)
            {
                GetFieldContentsEvent(args);
                if (args != null)
                    return args.FieldValue;
            }
            return null;
        }

        /// <summary>
        /// The result is whatever list the handler leaves in args.Sender. That list starts empty,
        /// so the handler may add to it or replace it. The local list is returned only when there
        /// is no subscriber.
        /// </summary>
        public List<Sender> GetSenders()
        {
            List<Sender> list = new List<BusinessObjects.Sender>();
            SendersEventArgs args = new SendersEventArgs();
            if (GetSendersEvent != null)
            {
                GetSendersEvent(args);
                if (args != null)
                    return args.Sender;
            }
            return list;
        }

        /// <summary>
        /// This method raises the same event as GetSenders, but with CurrentOnly set. A sender is
        /// returned only when exactly one comes back; zero senders, or two or more, give null.
        /// </summary>
        public Sender GetSender()
        {
            List<Sender> list = new List<Sender>();
            SendersEventArgs args = new SendersEventArgs();
            args.CurrentOnly = true;
            if (GetSendersEvent != null)
            {
                GetSendersEvent(args);
                if (args != null)
                    if (args.Sender != null)
                        if (args.Sender.Count == 1)
                            return args.Sender[0];
            }
            return null;
        }
    }


    public class SenderSelectionEventArgs : System.EventArgs
    {
        public string SenderName { get; set; }
        public string SenderAccount { get; set; }
        public enum SelectionMethod
        {
            Name,
            Account,
            Both
        }

        public SelectionMethod SelectionType { get; set; }

        public SenderSelectionEventArgs()
        {
            SenderName = "";
            SenderAccount = "";
            SelectionType = SelectionMethod.Name;
        }
    }

    public class SendersEventArgs : System.EventArgs
    {
        public List<Sender> Sender;
        /// <summary>
        /// The default of false asks the handler for the full list, as GetSenders does.
        /// </summary>
        public bool CurrentOnly = false;
        public SendersEventArgs()
        {
            Sender = new List<Sender>();
        }
    }

    public class SenderAddEventArgs : System.EventArgs
    {
        public Sender Sender;
        public bool AddToDatabase;
        public SenderAddEventArgs()
        {
            Sender = null;
            // AddSenderList always sets this value explicitly, so the default of true matters only
            // for args built elsewhere.
            AddToDatabase=true;
        }
    }

    public class FieldContentsEventArgs : System.EventArgs
    {
        public string FieldName { get; set; }
        public string FieldID { get; set; }
        public object FieldValue { get; set; }
        public FieldContentsEventArgs()
        {
            FieldName = "";
            FieldValue = "";
            FieldID = "";
        }
    }

}
