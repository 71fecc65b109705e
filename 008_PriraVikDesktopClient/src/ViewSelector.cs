/*
 * Picks a DataTemplate for three view model types by mapping each one to a resource key and
 * looking that key up from the container that will show it.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace PriraVik.Desktop.Client
{
    public class ViewSelector : DataTemplateSelector
    {
        /// <summary>
        /// Gives an empty string for null or any other type, and SelectTemplate reads empty as "no
        /// match".
        /// </summary>
        public string TemplateName(object item)
        {
            if (item == null)
                return "";

            if (item is ViewModels.AuthenticationViewModel)
                return "authView";

            if (item is ViewModels.StatusDialogViewModel)
                return "statusDialogView";

            if (item is ViewModels.AddressVerificationViewModel)
                return "AddressVerificationView";

            return "";
        }
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            try
            {
                string templateName = TemplateName(item);
                if (templateName != "")
                {
                    // Only ContentPresenter and StackPanel containers are searched. FindResource
                    // walks up the element tree to application resources and throws if the key is
                    // missing.
                    if (container is ContentPresenter)
                    {
                        ContentPresenter p = (ContentPresenter)container;
                        return p.FindResource(templateName) as DataTemplate;
                    }
                    else if (container is StackPanel)
                    {
                        StackPanel p = (StackPanel)container;
                        return p.FindResource(templateName) as DataTemplate;
                    }
                }
            }
            catch (Exception)
            {
            }
            // Reached when nothing matched, when the container is of another kind, or after an
            // exception from the lookup was swallowed, so the base class then makes the choice.
            return base.SelectTemplate(item, container);
        }
    }
}
