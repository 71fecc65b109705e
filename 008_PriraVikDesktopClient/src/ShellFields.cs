using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using PriraVik.Client.Infrastructure.Events;

namespace PriraVik.Desktop.Client
{
    public partial class Shell
    {
        /// <summary>
        /// The integration event payload of a control: its name, automation name and ID, and its
        /// value where the control type has one (text, checked state, selection, date, label content).
        /// FieldValue stays null for other controls.
        /// </summary>
        private FieldEventArgs PopulateControl(object source)
        {
            FieldEventArgs p = new FieldEventArgs();
            p.Control = source;
            p.FieldValue = null;
            if (source is FrameworkElement)
                p.FieldName = ((FrameworkElement)source).Name;
            if (source is DependencyObject)
            {
                p.AutomationName = AutomationProperties.GetName((DependencyObject)source);
                p.AutomationID = AutomationProperties.GetAutomationId((DependencyObject)source);
            }
            if (source is TextBox)
                p.FieldValue = ((TextBox)source).Text;
            else if (source is PriraVik.Desktop.Controls.datePicker)
                p.FieldValue = ((PriraVik.Desktop.Controls.datePicker)source).SelectedDate;
            else if (source is DatePicker)
                p.FieldValue = ((DatePicker)source).SelectedDate;
            else if (source is ToggleButton)
                p.FieldValue = ((ToggleButton)source).IsChecked;
            else if (source is ComboBox)
                p.FieldValue = ((ComboBox)source).SelectedItem ?? ((ComboBox)source).Text;
            else if (source is Selector)
                p.FieldValue = ((Selector)source).SelectedItem;
            else if (source is Label)
                p.FieldValue = ((Label)source).Content;
            p.FieldValuePopulated = p.FieldValue != null;
            return p;
        }
    }
}
