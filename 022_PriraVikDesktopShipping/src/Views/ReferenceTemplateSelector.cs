/*
 * Chooses the data template for reference items by inspecting the ContentPresenter that hosts them
 * and looking the template up as a resource from that presenter.
 */
using System.Windows;
using System.Windows.Controls;

namespace PriraVik.Desktop.Shipping.Views
{
    public class ReferenceTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Direct cast: a container that is not a ContentPresenter throws InvalidCastException.
            ContentPresenter presenter = (ContentPresenter)container;

            if (presenter.TemplatedParent is ComboBoxItem)
                return (DataTemplate)presenter.FindResource("ReferenceComboExpanded");
            else if (presenter.TemplatedParent is ComboBox)
                return (DataTemplate)presenter.FindResource("ReferenceComboExpanded");
            else return (DataTemplate)presenter.FindResource("ReferenceComboExpanded");
        }
    }
}
