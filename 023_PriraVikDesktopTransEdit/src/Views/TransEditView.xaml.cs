/*
 * Code-behind for the TransEdit view. When the DataContext is first set, it puts the view's action
 * buttons and two key bindings into a visibility security group. It then evaluates that group
 * against the module's menu key, once only.
 */
using PriraVik.Client.Infrastructure.Security;

namespace PriraVik.Desktop.TransEdit.Views
{
    public interface ITransEditView : PriraVik.Client.Infrastructure.IView
    {
    }
    /// <summary>
    /// Interaction logic for TransEditView.xaml
    /// </summary>
    public partial class TransEditView : PriraVik.Client.Infrastructure.BaseView
    {
        public TransEditView()
        {
            // The handler is attached before InitializeComponent so the first DataContext
            // assignment triggers the security check.
            this.DataContextChanged += VerifySecurity;
            
            InitializeComponent();
        }

        #region Security Controlled Controls

        private void VerifySecurity(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            // Detaching first makes the check run only on the first DataContext change.
            this.DataContextChanged -= VerifySecurity;
            PriraVik.Client.Infrastructure.Security.SecuredItemGroup securityItems = new PriraVik.Client.Infrastructure.Security.SecuredItemGroup(PriraVik.Client.Infrastructure.Security.SecuredItemGroupType.Visibility);
            securityItems.Add("Commit", this.btnCommit);
            securityItems.Add("Clear", this.btnClear);
            securityItems.Add("Parse", this.btnParse);
            securityItems.Add("New", this.btnNew);
            securityItems.Add("Add New", this.btnAdd);
            securityItems.Add("Edit", this.btnEdit);
            securityItems.Add("Delete", this.btnDelete);
            // These two names are registered against new KeyBinding objects rather than controls
            // on this view.
            securityItems.Add("Save Edit", new System.Windows.Input.KeyBinding());
            securityItems.Add("Update", new System.Windows.Input.KeyBinding());
            // All items are evaluated against the same module menu key used when the module
            // registered its security.
            SecurityEvaluation eval = this.VerifySecurityForItem(PriraVik.Desktop.TransEdit.Models.Security.Menu.Key, securityItems);

        }

        #endregion
    }
}
