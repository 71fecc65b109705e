/*
 * Defines fourteen WPF user controls, mostly popups, that share one shape: each loads its markup
 * in the constructor, keeps a display position set by the caller, and exposes its view model
 * through the control's DataContext. Setting ViewModel makes that object the source for every
 * binding in the view's markup, and reading ViewModel casts DataContext back to IViewModel. None
 * of the classes holds logic of its own. Behaviour lives in whatever view model is assigned, so a
 * view has no binding source of its own until ViewModel is set after construction.
 */
using PriraVik.Client.Infrastructure;
using System.Windows;
using System.Windows.Controls;

namespace PriraVik.Desktop.Client.Views
{
    /// <summary>
    /// Interaction logic for CaptureDatabaseNamePopupView.xaml
    /// </summary>
    public partial class CaptureDatabaseNamePopupView : UserControl, ICaptureDatabaseNamePopupView
    {

        public CaptureDatabaseNamePopupView()
        {
            // InitializeComponent loads the paired XAML. Anything that touches named elements or
            // bindings must come after this call, so it stays first in the constructor.
            InitializeComponent();
        }

        /// <summary>
        /// Plain storage with no checks. It starts at 0 and accepts any int, including negatives or
        /// values that repeat across views. This class never reads it, so any meaning as an order
        /// comes from whoever assigns it.
        /// </summary>
        public int DisplayIndex { get; set; }


        /// <summary>
        /// This wraps DataContext instead of using a separate field, so the value seen here and the
        /// one WPF bindings use are always the same object.
        /// </summary>
        public IViewModel ViewModel
        {
            get
            {
                // The cast is explicit. It returns null when DataContext is null, but throws
                // InvalidCastException if DataContext holds something that is not an IViewModel,
                // including a context inherited from a parent element when no local value was set.
                return (IViewModel)this.DataContext;
            }
            set
            {
                // Assigning a value re-points every binding in this view and, through WPF's
                // DataContext inheritance, in its child elements. Assigning null sets a local
                // null, which leaves those bindings with no source.
                this.DataContext = value;
            }
        }
    }


    /// <summary>
    /// Interaction logic for CaptureTestDataPopupView.xaml
    /// </summary>
    public partial class CaptureTestDataPopupView : UserControl, ICaptureTestDataPopupView
    {

        /// <summary>
        /// Constructing the view does not assign a view model. Until ViewModel is set, bindings
        /// resolve against whatever DataContext the containing element passes down.
        /// </summary>
        public CaptureTestDataPopupView()
        {
            InitializeComponent();
        }

        public int DisplayIndex { get; set; }


        public IViewModel ViewModel
        {
            get
            {
                return (IViewModel)this.DataContext;
            }
            set
            {
                this.DataContext = value;
            }
        }
    }


    /// <summary>
    /// Interaction logic for CheckNETVersionPopupView.xaml
    /// </summary>
    public partial class CheckNETVersionPopupView : UserControl, ICheckNETVersionPopupView
    {

        public CheckNETVersionPopupView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The value is kept per instance, so two views of the same type can carry different
        /// positions.
        /// </summary>
        public int DisplayIndex { get; set; }


        public IViewModel ViewModel
        {
            get
            {
                // Worked case: with no local value and a parent whose DataContext is a string,
                // this cast throws instead of returning null. With no context anywhere up the
                // tree, it returns null.
                return (IViewModel)this.DataContext;
            }
            set
            {
                this.DataContext = value;
            }
        }
    }


    /// <summary>
    /// Interaction logic for CICAutoLoginPopupView.xaml
    /// </summary>
    public partial class CICAutoLoginPopupView : UserControl, ICICAutoLoginPopupView
    {

        public CICAutoLoginPopupView()
        {
            InitializeComponent();
        }

        public int DisplayIndex { get; set; }


        public IViewModel ViewModel
        {
            get
            {
                return (IViewModel)this.DataContext;
            }
            set
            {
                this.DataContext = value;
            }
        }
    }


    /// <summary>
    /// Interaction logic for ClientDatabaseSetupPopupView.xaml
    /// </summary>
    public partial class ClientDatabaseSetupPopupView : UserControl, IClientDatabaseSetupPopupView
    {

        public ClientDatabaseSetupPopupView()
        {
            InitializeComponent();
        }

        public int DisplayIndex { get; set; }


        public IViewModel ViewModel
        {
            get
            {
                return (IViewModel)this.DataContext;
            }
            set
            {
                // Replacing the view model at runtime swaps the binding source in place. The
                // control itself is reused, not rebuilt.
                this.DataContext = value;
            }
        }
    }


    /// <summary>
    /// Interaction logic for ConfigurationScreenPopupView.xaml
    /// </summary>
    public partial class ConfigurationScreenPopupView : UserControl, IConfigurationScreenPopupView
    {

        public ConfigurationScreenPopupView()
        {
            InitializeComponent();
        }

        public int DisplayIndex { get; set; }


        public IViewModel ViewModel
        {
            get
            {
                return (IViewModel)this.DataContext;
            }
            set
            {
                this.DataContext = value;
            }
        }
    }


    /// <summary>
    /// Interaction logic for DatabaseSeedsPopupView.xaml
    /// </summary>
    public partial class DatabaseSeedsPopupView : UserControl, IDatabaseSeedsPopupView
    {

        public DatabaseSeedsPopupView()
        {
            InitializeComponent();
        }

        public int DisplayIndex { get; set; }


        public IViewModel ViewModel
        {
            get
            {
                return (IViewModel)this.DataContext;
            }
            set
            {
                this.DataContext = value;
            }
        }
    }


    /// <summary>
    /// Interaction logic for DataSourceTableMapperPopupView.xaml
    /// </summary>
    public partial class DataSourceTableMapperPopupView : UserControl, IDataSourceTableMapperPopupView
    {

        public DataSourceTableMapperPopupView()
        {
            InitializeComponent();
        }

        public int DisplayIndex { get; set; }


        public IViewModel ViewModel
        {
            get
            {
                return (IViewModel)this.DataContext;
            }
            set
            {
                this.DataContext = value;
            }
        }
    }


    /// <summary>
    /// Interaction logic for DisplayDataSetPopupView.xaml
    /// </summary>
    public partial class DisplayDataSetPopupView : UserControl, IDisplayDataSetPopupView
    {

        public DisplayDataSetPopupView()
        {
            InitializeComponent();
        }

        public int DisplayIndex { get; set; }


        public IViewModel ViewModel
        {
            get
            {
                return (IViewModel)this.DataContext;
            }
            set
            {
                this.DataContext = value;
            }
        }
    }


    /// <summary>
    /// Interaction logic for DisplayDataTablePopupView.xaml
    /// </summary>
    public partial class DisplayDataTablePopupView : UserControl, IDisplayDataTablePopupView
    {

        public DisplayDataTablePopupView()
        {
            InitializeComponent();
        }

        public int DisplayIndex { get; set; }


        public IViewModel ViewModel
        {
            get
            {
                return (IViewModel)this.DataContext;
            }
            set
            {
                this.DataContext = value;
            }
        }
    }


    /// <summary>
    /// Interaction logic for ExecutionPathPopupView.xaml
    /// </summary>
    public partial class ExecutionPathPopupView : UserControl, IExecutionPathPopupView
    {

        public ExecutionPathPopupView()
        {
            InitializeComponent();
        }

        public int DisplayIndex { get; set; }


        public IViewModel ViewModel
        {
            get
            {
                return (IViewModel)this.DataContext;
            }
            set
            {
                this.DataContext = value;
            }
        }
    }


    /// <summary>
    /// Interaction logic for ExpireCICLoginPopupView.xaml
    /// </summary>
    public partial class ExpireCICLoginPopupView : UserControl, IExpireCICLoginPopupView
    {

        public ExpireCICLoginPopupView()
        {
            InitializeComponent();
        }

        public int DisplayIndex { get; set; }


        public IViewModel ViewModel
        {
            get
            {
                return (IViewModel)this.DataContext;
            }
            set
            {
                this.DataContext = value;
            }
        }
    }


    /// <summary>
    /// Interaction logic for ExportImportConnectionView.xaml
    /// </summary>
    public partial class ExportImportConnectionView : UserControl, IExportImportConnectionView
    {

        public ExportImportConnectionView()
        {
            // The two non-popup views at the end follow the same constructor, DisplayIndex and
            // ViewModel pattern. Only the implemented interface differs.
            InitializeComponent();
        }

        public int DisplayIndex { get; set; }


        public IViewModel ViewModel
        {
            get
            {
                return (IViewModel)this.DataContext;
            }
            set
            {
                this.DataContext = value;
            }
        }

    }


    /// <summary>
    /// Interaction logic for FontChooserView.xaml
    /// </summary>
    public partial class FontChooserView : UserControl, IFontChooserView
    {

        public FontChooserView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Nothing here enforces uniqueness or range. Ordering views by this value when there are
        /// ties or gaps is left to the caller.
        /// </summary>
        public int DisplayIndex { get; set; }


        public IViewModel ViewModel
        {
            get
            {
                // This returns the object passed to the setter, as long as nothing else has
                // replaced DataContext in between, because both accessors use the same property.
                return (IViewModel)this.DataContext;
            }
            set
            {
                this.DataContext = value;
            }
        }

    }

}
