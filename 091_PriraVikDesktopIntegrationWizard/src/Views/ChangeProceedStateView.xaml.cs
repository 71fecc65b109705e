using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Views
{
    public partial class ChangeProceedStateView : IView, IChangeProceedStateView
    {
        public int DisplayIndex { get; set; }

        public IViewModel ViewModel
        {
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }

        public ChangeProceedStateView()
        {
            InitializeComponent();
        }
    }
}
