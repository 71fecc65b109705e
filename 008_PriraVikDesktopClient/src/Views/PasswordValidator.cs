using System.Windows.Controls;

namespace PriraVik.Desktop.Client.Views
{
    /// <summary>
    /// A password and its confirmation; the user password popup passes it to its save command,
    /// which saves the password only when both boxes match.
    /// </summary>
    public class PasswordValidator : StackPanel
    {
        public PasswordValidator()
        {
            Box1 = new PasswordBox();
            Box2 = new PasswordBox();
            Children.Add(new Label() { Content = "Password" });
            Children.Add(Box1);
            Children.Add(new Label() { Content = "Confirm Password" });
            Children.Add(Box2);
        }

        public PasswordBox Box1 { get; private set; }
        public PasswordBox Box2 { get; private set; }
    }
}
