/*
 * Lets other code read, clone, delete, update and select senders by name, using the shell view
 * model's Senders list and keeping it in step with ISenderProvider. Names are matched after
 * trimming and upper-casing both sides, so " acme" finds "ACME". Each change goes to the provider
 * first, and the in-memory list is adjusted afterwards; selection sets
 * ShellViewModel.SelectedSenders. Progress shows in the notification area while _DisplayMessage is
 * on. WaitForDatabaseOperation polls the shell's busy flags, so some calls return only once the
 * shell is idle or about two seconds have passed.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure;
using PriraVik.Desktop.Client;
using PriraVik.Desktop.Client.Events;
using PriraVik.Desktop.Client.ViewModels;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;

namespace PriraVik.Desktop.Client.Services
{
    public class SenderHelperService : ISenderHelper
    {
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IApplicationCommands _Commands;
        IDispatcher _Dispatcher;
        ShellViewModel _Shell;
        bool _DisplayMessage = true;

        public SenderHelperService(IEventAggregator eventAggregator, IUnityContainer container, ILogger logger)
        {
            _EventAggregator = eventAggregator;
            _Logger = logger;
            _Container = container;
            _Dispatcher = _Container.Resolve<IDispatcher>();
            _Commands = _Container.Resolve<IApplicationCommands>();
            _Shell = _Container.Resolve<ShellViewModel>();
        }

        public Sender CurrentSender { get { return _Shell.SelectedSenders.CloneObject(); } }

        /// <summary>
        /// When false, UpdateNotification posts nothing, which silences every message sent through
        /// it.
        /// </summary>
        public void SetDisplayStatus(bool b)
        {
            _DisplayMessage = b;
        }

        /// <summary>
        /// Validates both names, then fetches the stored sender from the provider by DatabaseID and
        /// renames that fetched object to the trimmed upper-case new name, so " new branch" becomes
        /// "NEW BRANCH". It then inserts the object to get a new ID and appends it to the shell
        /// list.
        /// </summary>
        public Sender CloneSender(string SenderName, string NewName)
        {
            #region validation
            if (String.IsNullOrEmpty(SenderName)) throw new Exception("Invalid Sender Name");
            if (String.IsNullOrEmpty(NewName)) throw new Exception("Invalid new Sender Name");
            if (_Shell.Senders == null || _Shell.Senders.Count < 1) throw new Exception("Senders not loaded.");
            if (_Shell.Senders.Count(k => k.Name.Trim().ToUpper() == SenderName.ToUpper().Trim()) < 1) throw new Exception("Sender does not exist `" + SenderName + "`");
            if (_Shell.Senders.Count(k => k.Name.Trim().ToUpper() == NewName.ToUpper().Trim()) > 0) throw new Exception("Sender already exists `" + NewName + "`");
            #endregion

            var Sender = _Shell.Senders.First(k => k.Name.Trim().ToUpper() == SenderName.ToUpper().Trim());
            int index = _Shell.Senders.IndexOf(Sender);
            // .Value throws if the matched sender has no DatabaseID.
            int id = Sender.DatabaseID.Value;

            var sp = _Container.Resolve<ISenderProvider>();
            var commands = _Container.Resolve<IApplicationCommands>();
            var senderToClone = sp.Get(id);
            senderToClone.Name = NewName.Trim().ToUpper();
            int newID = sp.Insert(senderToClone);
            senderToClone.DatabaseID = newID;
            
            _Shell.Senders.Add(senderToClone);

            // Blocks for up to about two seconds while the shell reports database activity, then
            // returns the clone.
            WaitForDatabaseOperation();

            return senderToClone;
        }

        /// <summary>
        /// Posts the message to the notification area on the application dispatcher without waiting
        /// for it; an empty string is posted to clear the area.
        /// </summary>
        void UpdateNotification(string n, bool status)
        {
            if (_DisplayMessage)
            {
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    _Commands.NotificationAreaMessage(n, true);
                }), null);
            }
        }

        /// <summary>
        /// Polls the shell's four busy flags every 40 ms for at most 50 rounds, so the wait is
        /// capped near 2000 ms. Each round shows the elapsed time; the third round, for example,
        /// posts "Waiting for Sender Database...120ms". The message is cleared only if at least one
        /// round ran, and after the cap the method returns even if the shell is still busy.
        /// </summary>
        void WaitForDatabaseOperation()
        {
            int count = 0;

            while ((_Shell._LoadingSenderDatabase || _Shell.SettingSender || _Shell.ReloadingSendersServersWebServices || _Shell.ReloadingSenderSettingSender) && count < 50)
            {
                int wait = 40;
                count++;
                string msg = "Waiting for Sender Database...";
                msg += (count * wait).ToString() + "ms";

                UpdateNotification(msg, true); 
                Thread.Sleep(wait);
            }
            if (count > 0)
            {
                UpdateNotification("", false); 
            }
        }

        /// <summary>
        /// Deletes from the provider, then removes the same object from the shell list. An
        /// unmatched name makes First throw InvalidOperationException after "Deleting Sender" has
        /// already been posted.
        /// </summary>
        public void DeleteSender(string SenderName)
        {
            UpdateNotification("Deleting Sender", true); 
            if (String.IsNullOrEmpty(SenderName)) throw new Exception("Invalid Sender Name");

            var Sender = _Shell.Senders.First(k => k.Name.Trim().ToUpper() == SenderName.ToUpper().Trim());
            int index = _Shell.Senders.IndexOf(Sender);
            int id = Sender.DatabaseID.Value;

            var sp = _Container.Resolve<ISenderProvider>();
            sp.Delete(id);
            _Shell.Senders.Remove(Sender);

            UpdateNotification("", false); 
        }

        public List<Sender> GetSenders()
        {
            List<Sender> s = new List<Sender>();
            foreach (var v in _Shell.Senders)
                s.Add(v.CloneObject());
            return s;
        }

        /// <summary>
        /// Assigns SelectedSenders directly on the calling thread and does not wait for the shell's
        /// database activity, unlike SelectSender.
        /// </summary>
        public void SelectSenderWithoutWait(string SenderName)
        {
            UpdateNotification("Selecting Sender `" + SenderName + "`", true);

            if (_Shell.Senders == null || _Shell.Senders.Count < 1) throw new Exception("Senders not loaded.");

            if (_Shell.Senders.Count(k => k.Name.Trim().ToUpper() == SenderName.ToUpper().Trim()) > 0)
            {
                var sender = _Shell.Senders.First(k => k.Name.Trim().ToUpper() == SenderName.ToUpper().Trim());
                _Shell.SelectedSenders = sender;
            }
            else
            {
                throw new Exception("Invalid sender name.");
            }

            UpdateNotification("", false);
        }

        /// <summary>
        /// Uses the same checks as SelectSenderWithoutWait, but hands the match to setSender, which
        /// blocks until the shell's busy flags clear or the wait cap passes.
        /// </summary>
        public void SelectSender(string SenderName)
        {
            UpdateNotification("Selecting Sender `" + SenderName + "`", true);

            if (_Shell.Senders == null || _Shell.Senders.Count < 1) throw new Exception("Senders not loaded.");

            if (_Shell.Senders.Count(k => k.Name.Trim().ToUpper() == SenderName.ToUpper().Trim()) > 0)
            {
                var sender = _Shell.Senders.First(k => k.Name.Trim().ToUpper() == SenderName.ToUpper().Trim());
                setSender(sender);
            }
            else
            {
                throw new Exception("Invalid sender name.");
            }

            UpdateNotification("", false);
        }

        /// <summary>
        /// Reloads the stored record by DatabaseID and overlays only the non-empty fields of sa, so
        /// blank fields keep their saved values. A non-empty Address1 replaces the whole address
        /// block: Address1 "1 Main St" with a null Address2 sets Address2 to an empty string.
        /// TaxIDType is copied only together with a non-empty TaxID, and Email and PhoneNumber only
        /// when their inner value is set.
        /// </summary>
        void updateWithoutWait(string senderName, SenderUpdatedAddress sa)
        {
            UpdateNotification("Updating Sender `" + senderName + "`", true);

            var Sender = _Shell.Senders.First(k => k.Name.Trim().ToUpper() == senderName.ToUpper().Trim());
            int index = _Shell.Senders.IndexOf(Sender);
            int id = Sender.DatabaseID.Value;

            var sp = _Container.Resolve<ISenderProvider>();
            var senderToChange = sp.Get(id);
            senderToChange.Name = senderToChange.Name.ToUpper().Trim();
            
            bool selected = false;
            if (_Shell.SelectedSenders != null)
                selected = _Shell.SelectedSenders.Name.Trim().ToUpper() == senderName.ToUpper().Trim();
            if (!String.IsNullOrEmpty(sa.Address1))
            {
                senderToChange.Address1 = sa.Address1;
                senderToChange.Address2 = sa.Address2 ?? "";
                senderToChange.PostalCode = sa.PostalCode ?? "";
                senderToChange.State = sa.State ?? "";
            }
            if (!String.IsNullOrEmpty(sa.City))
                senderToChange.City = sa.City;
            if (!String.IsNullOrEmpty(sa.Company))
                senderToChange.Company = sa.Company;
            if (!String.IsNullOrEmpty(sa.Contact))
                senderToChange.Contact = sa.Contact;
            if (!String.IsNullOrEmpty(sa.Country))
                senderToChange.Country = sa.Country;
            if (sa.Email != null && !String.IsNullOrEmpty(sa.Email.Address))
                senderToChange.Email = sa.Email;
            if (!String.IsNullOrEmpty(sa.LTLAccountNumber))
                senderToChange.LTLAccountNumber = sa.LTLAccountNumber;
            if (!String.IsNullOrEmpty(sa.AccountNumber))
                senderToChange.AccountNumber = sa.AccountNumber;
            if (sa.PhoneNumber != null && !String.IsNullOrEmpty(sa.PhoneNumber.PhoneNumber))
                senderToChange.PhoneNumber = sa.PhoneNumber;
            if (!String.IsNullOrEmpty(sa.TaxID))
            {
                senderToChange.TaxID = sa.TaxID;
                senderToChange.TaxIDType = sa.TaxIDType;
            }

            // After the provider update, the reloaded object takes the old one's place at the same
            // index, which keeps the list order.
            sp.Update(senderToChange);

            _Shell.Senders.Remove(Sender);
            _Shell.Senders.Insert(index, senderToChange);

            UpdateNotification("", false);
        }

        /// <summary>
        /// Checks that the list is loaded and holds the name before updating; no database wait
        /// follows.
        /// </summary>
        public void UpdateSender(string SenderName, SenderUpdatedAddress sa)
        {
            if (_Shell.Senders == null || _Shell.Senders.Count < 1) throw new Exception("Senders not loaded.");
            if (_Shell.Senders.Count(k => k.Name.Trim().ToUpper() == SenderName.ToUpper().Trim()) > 0)
            {
                updateWithoutWait(SenderName, sa);
            }
            else
            {
                throw new Exception("Invalid sender name.");
            }
        }

        /// <summary>
        /// Sets a blank Sender as the selection before the update, then selects by name, which
        /// finds the updated object now in the list. This path has no loaded-list check, so an
        /// unknown name surfaces as an exception from First in updateWithoutWait.
        /// </summary>
        public void UpdateSenderAndSelect(string SenderName, SenderUpdatedAddress sa)
        {
            UpdateNotification("Setting empty sender", true);
            _Shell.SelectedSenders = new Sender();
            UpdateNotification("Updating Sender", true);
            updateWithoutWait(SenderName, sa);
            UpdateNotification("Selecting Sender", true);
            setSender(SenderName);
        }

        /// <summary>
        /// Looks the name up among the current list entries, so after an update it selects the
        /// replacement object rather than the old one.
        /// </summary>
        void setSender(string name)
        {
            if (_Shell == null) throw new Exception("Shell is NULL or empty.");
            if (_Shell.Senders == null || _Shell.Senders.Count < 1 || _Shell.Senders.Count(k => k.Name.ToUpper().Trim() == name.ToUpper().Trim()) < 1) throw new Exception("Sender not found with name.");
            
            var s = _Shell.Senders.First(k => k.Name.ToUpper().Trim() == name.ToUpper().Trim());
            setSender(s);
        }

        /// <summary>
        /// A BackgroundWorker posts the selection to the dispatcher, pauses 50 ms, then waits on
        /// the shell's busy flags. Meanwhile the calling thread spins every 40 ms until the worker
        /// clears wait, so the call returns after roughly 50 ms plus up to about 2000 ms. The
        /// notification is then cleared through the dispatcher.
        /// </summary>
        void setSender(Sender sender)
        {
            string msg = "Selecting sender `" + sender.Name + "`";
            UpdateNotification(msg, true);

            var bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = false;
            bool wait = true;
            bw.DoWork += delegate(object s, DoWorkEventArgs args)
            {
                UpdateNotification(msg, true);
                _Dispatcher.BeginInvoke(new Action(() =>
                {
                    _Shell.SelectedSenders = sender;
                }), null);
                Thread.Sleep(50);
                WaitForDatabaseOperation();
                wait = false;
            };
            bw.RunWorkerCompleted += delegate(object s, RunWorkerCompletedEventArgs args)
            {
            };
            bw.RunWorkerAsync();
            while (wait) Thread.Sleep(40);
            _Dispatcher.BeginInvoke(new Action(() =>
            {
                _Commands.NotificationAreaMessage("", false);
            }), null);
        }
    }
}
