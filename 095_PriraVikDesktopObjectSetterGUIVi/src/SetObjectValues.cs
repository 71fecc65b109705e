using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.DataHelper;
using PriraVik.DataHelper.ImportTemplate;
using PriraVik.Desktop.ObjectSetter.GUI.Events;
using PriraVik.Desktop.ObjectSetter.GUI.ViewModels;
using Unity;

namespace PriraVik.Desktop.ObjectSetter.GUI
{
    /// <summary>
    /// The object setter behind the Link "edit before processing" actions. SetValues reads each
    /// mapping's value from the object itself, as the Link engine reads an object it exports, and
    /// writes it to the mapping's destination path. EditMappedValues shows the "Edit Object
    /// Mapping" popup and waits until it is saved or cancelled, so it runs off the UI thread.
    /// </summary>
    public class SetObjectValues : ISetObjectValues
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;

        private readonly ManualResetEvent _Closed = new ManualResetEvent(false);
        private string _PopupID;
        private SaveEventPayload _Result;

        public SetObjectValues(IEventAggregator eventaggregator, IUnityContainer container)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
        }

        /// <summary>
        /// A cancelled popup leaves values as they were; a saved one replaces them.
        /// </summary>
        public void EditMappedValues(Type dataType, ref List<ImportMapping> values)
        {
            List<ImportMapping> current = values;
            EditMappingPopupViewModel popup = null;
            _Result = null;
            _Closed.Reset();
            _EventAggregator.GetEvent<SaveCompletedEvent>().Subscribe(PopupClosed, ThreadOption.PublisherThread, true);

            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                popup = (EditMappingPopupViewModel)_Container.Resolve<IEditMappingPopupViewModel>();
                popup.MappedDataType = dataType;
                popup.Mappings = current;
                _PopupID = popup.UniqueID;
                _Container.Resolve<IApplicationCommands>().OpenPopupView(popup.Caption, popup);
                // Showing the popup loads the fields of dataType.
                popup.WindowState = PopupWindowState.Visible;
            }), null);

            _Closed.WaitOne();
            _EventAggregator.GetEvent<SaveCompletedEvent>().Unsubscribe(PopupClosed);
            Application.Current.Dispatcher.BeginInvoke(new Action(() => { popup.WindowState = PopupWindowState.Closed; }), null);

            if (_Result.Save && _Result.Mappings != null)
            {
                values = _Result.Mappings;
            }
        }

        private void PopupClosed(SaveEventPayload payload)
        {
            // Other object mapping popups publish the same event; only this one's ends the wait.
            if (payload != null && payload.UniqueID == _PopupID)
            {
                _Result = payload;
                _Closed.Set();
            }
        }

        /// <summary>
        /// Every value is read from the object before any is set, so a mapping sees the values the
        /// object had when it was received.
        /// </summary>
        public void SetValues(ref object o, List<ImportMapping> mappings)
        {
            ISavedScriptsAndTranslationService scripts = _Container.Resolve<ISavedScriptsAndTranslationService>();
            List<ImportValues> values = new List<ImportValues>();
            foreach (ImportMapping mapping in mappings)
            {
                object value = ObjectToDataTable.GetValue(ref o, mapping.Source, scripts.ScriptedTranslations, scripts.SavedTranslations);

                ImportValues setting = new ImportValues();
                setting.Destination = mapping.DestinationPath;
                setting.DestinationType = Type.GetType(mapping.DestinationTypeString);
                setting.Value = value == null ? "" : value.ToString();
                values.Add(setting);
            }
            ObjectsToFields.SetFields(ref o, values);
        }
    }
}
