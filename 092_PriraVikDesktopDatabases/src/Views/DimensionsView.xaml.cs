/*
 * Code-behind for a WPF user control that manages keyboard focus among its text boxes. It focuses
 * txtName once the control is initialized and again whenever its visibility changes while
 * Visibility is Visible. Assigning ViewModel sets the DataContext, and only a DimensionsViewModel
 * also gets a PropertyChanged subscription, so the model can move focus by raising FocusLength or
 * FocusName.
 */
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows;
using PriraVik.Client.Infrastructure;
using PriraVik.Desktop.Databases.ViewModels;

namespace PriraVik.Desktop.Databases.Views
{
    /// <summary>
    /// Interaction logic for DimensionsView.xaml
    /// </summary>
    public partial class DimensionsView : UserControl, IDimensionsView
    {
        public DimensionsView()
        {
            InitializeComponent();
            this.IsVisibleChanged += new DependencyPropertyChangedEventHandler(DimensionsView_IsVisibleChanged);
            this.Initialized += new System.EventHandler(DimensionsView_Initialized);
        }

        public int DisplayIndex { get; set; }

        void DimensionsView_Initialized(object sender, System.EventArgs e)
        {
            txtName.Focus();
        }

        void DimensionsView_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // IsVisibleChanged fires on both showing and hiding, so this check keeps focus
            // requests to the cases where the control's own Visibility is Visible.
            if (this.Visibility == Visibility.Visible)
                txtName.Focus();
        }

        public IViewModel ViewModel
        {
            get
            {
                return (IViewModel)this.DataContext;
            }
            set
            {
                this.DataContext = value;

                if (value is DimensionsViewModel)
                {
                    DimensionsViewModel dvm = (DimensionsViewModel)value;
                    // A handler is added on each set of a DimensionsViewModel.
                    dvm.PropertyChanged += new PropertyChangedEventHandler(dvm_PropertyChanged);
                }
            }
        }

        #region Set Focus methods

        void dvm_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            
            // The handler reads the flag from the current DataContext, not the sender, and acts
            // only when the flag is true. For example, FocusLength raised with the value true
            // focuses txtLength, the same name raised with false does nothing, and any other
            // property name is ignored.
            if (e.PropertyName == "FocusLength" && ((DimensionsViewModel)DataContext).FocusLength)
                txtLength.Focus();
            else if (e.PropertyName == "FocusName" && ((DimensionsViewModel)DataContext).FocusName)
                txtName.Focus();
        }

        #endregion

    }
}
