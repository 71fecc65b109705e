/*
 * A small modal dialog for entering a numeric integration id. The constructor fills the box only
 * for ids above -1, and the box is selected and focused once the window loads. The button closes
 * the dialog only when the text parses as a double.
 */
using System.Windows.Controls;
using System.Drawing.Imaging;
using System.Windows;

namespace PriraVik.Label.PaperLabelDesigner.Controls.RichTextIDesigner
{
    /// <summary>
    /// Interaction logic for IntegrationId.xaml
    /// </summary>
    public partial class IntegrationId : Window
    {
        public IntegrationId(double id = -1)
        {
            InitializeComponent();
            this.Loaded += IntegrationId_Loaded;
            if (id > -1)
                txtID.Text = id.ToString();
        }

        /// <summary>
        /// Reparses the text on every read, so a text that does not parse gives 0, not -1, because
        /// TryParse sets d to 0 when it fails.
        /// </summary>
        public double ID
        {
            get {
                double d = -1;
                double.TryParse(txtID.Text, out d);
                return d;
            }
            set { txtID.Text = value.ToString(); }
        }

        

        void IntegrationId_Loaded(object sender, RoutedEventArgs e)
        {
            this.txtID.SelectAll();
            this.txtID.Focus();
        }
       
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            double d = -1;
            if (double.TryParse(txtID.Text, out d))
            {
                // Setting DialogResult on a window opened with ShowDialog closes it, and
                // ShowDialog then returns true to the caller.
                this.DialogResult = true;
                
            }
            else
                MessageBox.Show("Invalid integration id.", "Integration ID", MessageBoxButton.OK, MessageBoxImage.Hand);
        }
    }
}
