/*
 * Password prompt window that accepts input only when it matches ExistingPassword, which the
 * caller sets before showing it. The OK handler compares the two SecureStrings through unmanaged
 * BSTR copies. On a match it closes the dialog with true; otherwise it shows a message and clears
 * the box for another try. The other button closes it with false.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Security;
using System.Runtime.InteropServices;
namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Views
{
    /// <summary>
    /// Interaction logic for PasswordForm.xaml
    /// </summary>
    public partial class PasswordForm : Window
    {
        private SecureString _ExistingPassword;
        public SecureString ExistingPassword
        {
            get { return _ExistingPassword; }
            set { _ExistingPassword = value; }
        }
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            this.passwordBox.Focus();
        }

        public PasswordForm()
        {
            InitializeComponent();
        }
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
                // With no ExistingPassword set, every entry falls through to the invalid-password
                // message.
                if (ExistingPassword != null)
                {
                    if (CheckPassword(ExistingPassword, this.passwordBox.SecurePassword))
                    {
                        DialogResult = true;
                        return;
                    }
            }
            // A message box with only an OK button returns OK when dismissed, so the box is
            // cleared and refocused.
            if (MessageBox.Show("Invalid password, please re-enter.") == MessageBoxResult.OK)
            {
                passwordBox.Clear();
                passwordBox.Focus();
            }
           
        }

        public bool CheckPassword(SecureString ss1, SecureString ss2)
        {
            IntPtr bstr1 = IntPtr.Zero;
            IntPtr bstr2 = IntPtr.Zero;
            try
            {
                bstr1 = Marshal.SecureStringToBSTR(ss1);
                bstr2 = Marshal.SecureStringToBSTR(ss2);

                // A BSTR stores its length in bytes in the four bytes before the pointer. For
                // "abc" that is 6, two bytes per UTF-16 character, and the loop compares that many
                // bytes.
                int length1 = Marshal.ReadInt32(bstr1, -4);
                int length2 = Marshal.ReadInt32(bstr2, -4);
                if (length1 == length2)
                {
                    for (int x = 0; x < length1; ++x)
                    {
                        byte b1 = Marshal.ReadByte(bstr1, x);
                        byte b2 = Marshal.ReadByte(bstr2, x);
                        if (b1 != b2) return false;
                    }
                }
                else return false; // length mismatch
                return true;
            }
            finally
            {
                // ZeroFreeBSTR overwrites the unmanaged copies before freeing them, so the
                // plaintext does not stay in that memory after the comparison.
                if (bstr2 != IntPtr.Zero) Marshal.ZeroFreeBSTR(bstr2);
                if (bstr1 != IntPtr.Zero) Marshal.ZeroFreeBSTR(bstr1);
            }
        }
    }
}
