/*
 * Turns the event-driven font chooser popup into a blocking call. GetFont tags each request with a
 * fresh GUID, opens the chooser on the UI dispatcher and polls until FontChanged sees an event
 * carrying that GUID and stores its font. FontChanged is subscribed to FontChangeCompleted in the
 * constructor, and _JobID, _Font and _Close are the state the two methods share.
 */
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using System;
using PriraVik.Desktop.Client.Events;
using PriraVik.Desktop.Client;
using PriraVik.BusinessObjects;
using System.Windows;
using PriraVik.Desktop.Client.ViewModels;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using Unity;

namespace PriraVik.Desktop.Client.Services
{
    public class FontService : IFontSelection
    {
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        bool _Close;
        Fontz _Font;
        string _JobID = "";

        public FontService(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _EventAggregator.GetEvent<FontChangeCompleted>().Subscribe(FontChanged);
        }

        /// <summary>
        /// Blocks the calling thread, checking every 100 ms with no timeout, until the matching
        /// event arrives. The popup is only queued to the application dispatcher, so the wait can
        /// end only when the caller runs on a different thread. A null input is replaced by a new
        /// Fontz before it is shown.
        /// </summary>
        public Fontz GetFont(Fontz f)
        {
            _Close = false;
            if (f == null) f = new Fontz();
            _Font = f;
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                IFontChooserViewModel m = _Container.Resolve<IFontChooserViewModel>();
                m.SelectedFont = f;
                _JobID = Guid.NewGuid().ToString();
                m.FontProcessID = _JobID;
                var ac = _Container.Resolve<IApplicationCommands>();
                ac.OpenPopupView("Select Font", m);
            }), null);
            while (!_Close)
            {
                System.Threading.Thread.Sleep(100);
            }
            return _Font;
        }

        void FontChanged(FontEvent fe)
        {
            // Events from other requests are ignored; only the GUID of the latest GetFont call is
            // matched.
            if (fe.ProcesGUID == _JobID)
            {
                _Font = fe.Font;
                _Close = true;
            }
        }
    }
}
