/*
 * Code-behind for a WPF user control that manages keyboard focus on its txtName box. It focuses
 * txtName once the control is initialized and again whenever its visibility changes while
 * Visibility is Visible. Assigning ViewModel sets the DataContext, and only a ReferencesViewModel
 * also gets a PropertyChanged subscription. That lets the model pull focus back to txtName by
 * raising FocusValue.
 */
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows;
using PriraVik.Client.Infrastructure;
using PriraVik.Desktop.Databases.ViewModels;

namespace PriraVik.Desktop.Databases.Views
{
    /// <summary>
    /// Interaction logic for ReferencesView.xaml
    /// </summary>
    public partial class ReferencesView : UserControl, IReferencesView
    {
        public ReferencesView()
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

                if (value is ReferencesViewModel)
                {
                    ReferencesViewModel dvm = (ReferencesViewModel)value;
                    // A handler is added on each set of a ReferencesViewModel.
                    dvm.PropertyChanged += new PropertyChangedEventHandler(dvm_PropertyChanged);
                }
            }
        }

        #region Set Focus methods

        void dvm_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {

            // The flag is read from the current DataContext and must be true. FocusValue raised
            // with true focuses txtName, while false and every other property name leave focus
            // alone.
            if (e.PropertyName == "FocusValue" && ((ReferencesViewModel)DataContext).FocusValue)
            {
                txtName.Focus();
            }
        }

        #endregion

    }
}
