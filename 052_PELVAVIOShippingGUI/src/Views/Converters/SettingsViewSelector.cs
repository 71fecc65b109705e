/*
 * Picks the data template for a settings item. TemplateName maps a SettingItem to a resource key,
 * checking hidden, bool, enum and allowed-values cases in that order. SelectTemplate then looks
 * that key up from a ContentPresenter or StackPanel container, and otherwise uses the base
 * selector.
 */
using System;
using System.Windows.Controls;
using PriraVik.Client.Infrastructure.Settings;

namespace PELVAVIO.Shipping.GUI.Views.Converters
{
		public class SettingsViewSelector : DataTemplateSelector
	{
			public string TemplateName(object item)
			{
				if (item == null) return "";

				if (item is SettingItem)
				{
					SettingItem settingItem = (SettingItem)item;
					// Hidden items get the secure template before any type check, so a hidden bool
					// still uses it.
					if (settingItem.HiddenField) return "settingSingleSecureItem";
					if (settingItem.ItemType == typeof(bool))
					{
						return "settingSingleBoolItem";
					}
					else if (settingItem.ItemType.IsEnum)
					{
						return "settingEnumItem";
					}
					else if ((settingItem.AllowedValues == null) || (settingItem.AllowedValues.Length < 1)) return "settingSingleItem";
					else return "settingSelectionItem";
				}
				else return "";
			}

			public override System.Windows.DataTemplate SelectTemplate(object item, System.Windows.DependencyObject container)
			{
				try
				{
					string templateName = TemplateName(item);

					if (templateName != "")
					{
						if (container is System.Windows.Controls.ContentPresenter)
						{
							System.Windows.Controls.ContentPresenter cp = (System.Windows.Controls.ContentPresenter)container;
							// FindResource searches upward from the container; if the key is
							// missing it throws, the catch swallows that, and the base selection
							// is returned instead.
							return cp.FindResource(templateName) as System.Windows.DataTemplate;
						}
						else if (container is System.Windows.Controls.StackPanel)
						{
							StackPanel pn = (StackPanel)container;
							return pn.FindResource(templateName) as System.Windows.DataTemplate;
						}
					}
				}
				catch (Exception)
				{
				}

				return base.SelectTemplate(item, container);
			}
		}
}
