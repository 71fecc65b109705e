using System;
using System.Windows;
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;
using PriraVik.Desktop.Pickups.Events;
using PriraVik.Desktop.Pickups.Interfaces;
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.Pickups.Views
{
    /// <summary>
    /// Interaction logic for PickupView.xaml
    /// </summary>
    public partial class PickupView : UserControl, IPickupView
    {
        #region Constructor/Destructor

        /// <summary>
        /// Initializes a new instance of the PickupView class
        /// </summary>
        public PickupView()
        {
            // Creates the tabs and named controls from the XAML. None of them can be used before
            // this runs.
            this.InitializeComponent();
        }

        #endregion

        #region IView - Methods and Properties

        /// <summary>
        /// Gets or sets the Display Index for this view in its region
        /// </summary>
        /// <value>The display index for this view.</value>
        public int DisplayIndex { get; set; }

        /// <summary>
        /// Gets or sets the Associated ViewModel for this view.
        /// This view is associated with a single view model option set
        /// </summary>
        /// <value>The view model for this view.</value>
        public PriraVik.Client.Infrastructure.IViewModel ViewModel
        {
            get
            {
                // If DataContext holds an object that is not an IViewModel, this cast throws
                // InvalidCastException. An unset DataContext yields null.
                return (PriraVik.Client.Infrastructure.IViewModel)this.DataContext;
            }

            set
            {
                // Stored only as DataContext, which every tab and its controls inherit as their
                // binding source.
                this.DataContext = value;
            }
        }
        #endregion
    }
}
