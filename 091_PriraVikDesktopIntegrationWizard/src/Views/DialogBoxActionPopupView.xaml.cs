using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Views
{
    public partial class DialogBoxActionPopupView : IView, IDialogBoxActionPopupView
    {
        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }

        public DialogBoxActionPopupView()
        {
            InitializeComponent();
        }
    }
}
