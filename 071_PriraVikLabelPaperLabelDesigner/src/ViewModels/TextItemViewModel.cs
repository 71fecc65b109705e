/*
 * Holds a TextItem for binding and raises PropertyChanged for Item only when the reference is
 * replaced; unlike LabelItem, it does not listen to changes inside the TextItem itself.
 */
using System;
using System.ComponentModel;
using System.Windows;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Label.PaperLabel;
using PriraVik.Label.PaperLabelDesigner.Events;
using PriraVik.Label.PaperLabelDesigner.Models;
using PriraVik.Label.PaperLabelDesigner.ViewModels;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Label.PaperLabel;
using Microsoft.Practices.Prism.Events;
using Unity;

namespace PriraVik.Label.PaperLabelDesigner.ViewModels
{
    public class TextItemViewModel: INotifyPropertyChanged
    {
        private TextItem _item;
        public TextItem Item
        { 
            get { return _item; } 
            set { _item = value; OnPropertyChanged("Item"); }          
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The handler is copied to a local first, so an unsubscribe on another thread between the
        /// null check and the call cannot leave it null; with no subscribers nothing is raised.
        /// </summary>
        protected void OnPropertyChanged(String propertyname)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyname));
            }
        }
    }
}
