using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.ServiceJobs.Services;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using Unity;

namespace ToolboxService
{
    /// <summary>
    /// The service's dispatcher: there is no window thread, so each call runs on the caller's thread.
    /// </summary>
    public class TaaSToolboxDispatcher : IDispatcher
    {
        public DispatcherOperation BeginInvoke(DispatcherPriority priority, Delegate method, object arg) { method.DynamicInvoke(arg); return null; }
        public DispatcherOperation BeginInvoke(Delegate method, DispatcherPriority priority, params object[] args) { method.DynamicInvoke(args); return null; }
        public DispatcherOperation BeginInvoke(Delegate method, params object[] args) { method.DynamicInvoke(args); return null; }
        public DispatcherOperation BeginInvoke(DispatcherPriority priority, Delegate method, object arg, params object[] args) { method.DynamicInvoke(new object[] { arg }.Concat(args ?? new object[0]).ToArray()); return null; }
        public DispatcherOperation BeginInvoke(DispatcherPriority priority, Delegate method) { method.DynamicInvoke(); return null; }
        public DispatcherOperation BeginInvoke(Delegate method) { method.DynamicInvoke(); return null; }
    }

    /// <summary>
    /// The service's sender helper: the senders come from the sender provider instead of the shell's
    /// list, and the selected one is the current sender.
    /// </summary>
    public class TaaSSenderHelperService : ISenderHelper
    {
        IUnityContainer _Container;
        ICurrentSender _Current;
        IEventAggregator _EventAggregator;

        public TaaSSenderHelperService(IUnityContainer container, ICurrentSender current, IEventAggregator eventAggregator)
        {
            _Container = container;
            _Current = current;
            _EventAggregator = eventAggregator;
        }

        public Sender CurrentSender { get { return _Current.CurrentSender; } }

        public List<Sender> GetSenders()
        {
            return _Container.Resolve<ISenderProvider>().Get(null, new List<int>(), true);
        }

        Sender Find(string name)
        {
            var sender = GetSenders().FirstOrDefault(k => k.Name.Trim().ToUpper() == (name ?? "").Trim().ToUpper());
            if (sender == null) throw new Exception("Invalid sender name.");
            return sender;
        }

        public void SelectSender(string SenderName)
        {
            var sender = Find(SenderName);
            _Current.SetSender(sender);
            _EventAggregator.GetEvent<SelectedSenderChanged>().Publish(sender);
            _EventAggregator.GetEvent<SelectedSenderIDChanged>().Publish(sender.DatabaseID);
        }

        public void UpdateSender(string SenderName, SenderUpdatedAddress sa)
        {
            var s = Find(SenderName);
            if (!String.IsNullOrEmpty(sa.Address1))
            {
                s.Address1 = sa.Address1;
                s.Address2 = sa.Address2 ?? "";
                s.PostalCode = sa.PostalCode ?? "";
                s.State = sa.State ?? "";
            }
            if (!String.IsNullOrEmpty(sa.City)) s.City = sa.City;
            if (!String.IsNullOrEmpty(sa.Company)) s.Company = sa.Company;
            if (!String.IsNullOrEmpty(sa.Contact)) s.Contact = sa.Contact;
            if (!String.IsNullOrEmpty(sa.Country)) s.Country = sa.Country;
            if (sa.Email != null && !String.IsNullOrEmpty(sa.Email.Address)) s.Email = sa.Email;
            if (!String.IsNullOrEmpty(sa.LTLAccountNumber)) s.LTLAccountNumber = sa.LTLAccountNumber;
            if (!String.IsNullOrEmpty(sa.AccountNumber)) s.AccountNumber = sa.AccountNumber;
            if (sa.PhoneNumber != null && !String.IsNullOrEmpty(sa.PhoneNumber.PhoneNumber)) s.PhoneNumber = sa.PhoneNumber;
            if (!String.IsNullOrEmpty(sa.TaxID))
            {
                s.TaxID = sa.TaxID;
                s.TaxIDType = sa.TaxIDType;
            }
            _Container.Resolve<ISenderProvider>().Update(s);
        }

        public void UpdateSenderAndSelect(string SenderName, SenderUpdatedAddress sa)
        {
            UpdateSender(SenderName, sa);
            SelectSender(SenderName);
        }

        public Sender CloneSender(string SenderName, string NewName)
        {
            if (String.IsNullOrEmpty(NewName)) throw new Exception("Invalid new Sender Name");
            if (GetSenders().Any(k => k.Name.Trim().ToUpper() == NewName.Trim().ToUpper())) throw new Exception("Sender already exists `" + NewName + "`");
            var sp = _Container.Resolve<ISenderProvider>();
            var s = sp.Get(Find(SenderName).DatabaseID.Value);
            s.Name = NewName.Trim().ToUpper();
            s.DatabaseID = sp.Insert(s, null, null);
            return s;
        }

        public void DeleteSender(string SenderName)
        {
            _Container.Resolve<ISenderProvider>().Delete(Find(SenderName).DatabaseID.Value);
        }

        public void SetDisplayStatus(bool b)
        {
        }
    }

    /// <summary>
    /// Stands in for the shell's sender selection: a job's ChangeSenderRequested selects that sender.
    /// </summary>
    public class ShellAbstract : IShellAbstract
    {
        IUnityContainer _Container;

        public ShellAbstract(IUnityContainer container, IEventAggregator eventAggregator)
        {
            _Container = container;
            eventAggregator.GetEvent<ChangeSenderRequested>().Subscribe(SetSender, ThreadOption.PublisherThread, true);
        }

        public void SetSender(string s)
        {
            _Container.Resolve<ISenderHelper>().SelectSender(s);
        }
    }

    /// <summary>
    /// The transaction debugging switches, one set for the process.
    /// </summary>
    public class TransactionDebuging : ITransactionDebuging
    {
        public bool DebugOn { get; set; }
        public ClientType ClientType { get; set; }
        public bool AutoSend { get; set; }
    }

    /// <summary>
    /// The additional account types registered at start (RegisterAdditionalAccounts).
    /// </summary>
    public class AdditionalAccount : IAdditionalAccount
    {
        readonly List<AdditionalAccountType> _types = new List<AdditionalAccountType>();

        public void Add(AdditionalAccountType account)
        {
            _types.RemoveAll(k => k.AccountType == account.AccountType);
            _types.Add(account);
        }

        public List<AdditionalAccountType> AccountTypes { get { return _types; } }
    }

    /// <summary>
    /// Asks on the console instead of a dialog: Y proceeds.
    /// </summary>
    public class ConsoleProceedDialog : IProceedPopupService
    {
        public bool GetProceedStatus(string message, string caption)
        {
            Console.WriteLine(caption);
            Console.Write(message + " (Y/N) ");
            var answer = Console.ReadLine();
            return answer != null && answer.Trim().ToUpper().StartsWith("Y");
        }
    }

    /// <summary>
    /// The proceed status the integration wizard chain reads (IIntegrationWizardProceedStatus).
    /// </summary>
    public class ProceedStatus : PriraVik.Client.Infrastructure.IntegrationWizard.IIntegrationWizardProceedStatus
    {
        public bool Status { get; set; }
    }
}

namespace ToolboxService
{
    /// <summary>
    /// The scale poll settings collection, registered as "ScalePollSettings_201605143".
    /// </summary>
    public class ScaleSettingz : PriraVik.Client.Infrastructure.Settings.BaseSettingClass
    {
        public const string SettingsName = "ScalePollSettings_201605143";

        public ScaleSettingz(PriraVik.Client.Infrastructure.DataProviders.ISettingsProvider provider, IUnityContainer container)
        {
            SettingsProvider = provider;
            Container = container;
            ModuleName = SettingsName;
            Keys = new string[] { };
            PersistLocal = true;
        }
    }
}
