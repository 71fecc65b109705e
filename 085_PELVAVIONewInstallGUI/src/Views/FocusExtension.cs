using System.Windows;
using System.Windows.Controls.Primitives;
using System;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using Microsoft.Win32;
using CommonServiceLocator;
using Unity;
using PriraVik.Client.Infrastructure.Security;
using System.Windows.Threading;

namespace PELVAVIO.NewInstall.GUI.Views
{
	public static class FocusExtension
	{
		public static readonly DependencyProperty IsFocusedProperty =
			DependencyProperty.RegisterAttached("IsFocused", typeof(bool?),
			typeof(FocusExtension), new FrameworkPropertyMetadata(IsFocusedChanged));

		//Gets the value of the IsFocused dependency property
		public static bool? GetIsFocused(DependencyObject element)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			return (bool?)element.GetValue(IsFocusedProperty);
		}

		//Sets the value of the IsFocused dependency property.
		public static void SetIsFocused(DependencyObject element, bool? value)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}
			element.SetValue(IsFocusedProperty, value);
		}

		//This method is invoked whenever the IsFocused property value is changed, either through a binding, or by setting the property directly
        static void IsFocusedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The cast throws for any target that is not a FrameworkElement, so the property must
            // only be set on such elements.
            FrameworkElement fe = (FrameworkElement)d;


            // Focus handlers are attached only on the first change from the unset (null) value, so
            // repeated changes never attach them twice; a combo box's inner editable text box is
            // skipped.
            if (e.OldValue == null && !(fe.Name == "PART_EditableTextBox"))
            {
                fe.GotFocus += FrameworkElement_GotFocus;
                fe.LostFocus += FrameworkElement_LostFocus;

            }
            // A hidden element cannot take focus, so focusing waits until it becomes visible.
            if (!fe.IsVisible)
            {
                fe.IsVisibleChanged += fe_IsVisibleChanged;
            } 
            try
            {
                // Only a change to true moves focus; setting false leaves the current focus alone.
                if (e.NewValue != e.OldValue && (bool)e.NewValue == true)
                { 
                    fe.Focus();
                }
 
            }
            catch (Exception e1)
            {
                e1.Message.ToString();
            }


        }

        static void fe_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement fe = (FrameworkElement)sender;
            if (fe.IsVisible)
            {
                // The handler detaches itself only after focusing, so it keeps waiting while the
                // property is false.
                if ((bool?)((FrameworkElement)sender).GetValue(IsFocusedProperty) == true)
                {
                    fe.IsVisibleChanged -= fe_IsVisibleChanged;
                    fe.Focus();
                }
            }
        }

 

		static void FrameworkElement_GotFocus(object sender, RoutedEventArgs e)
		{
			//Since we are using attached properties, and attached property specifier is needed
			//so that WPF can determine exactly which property is being set
			FrameworkElement fe = (FrameworkElement)sender;

            bool doFocus = true;
			// When an editable combo box's inner text box holds focus, the property is left
			// unchanged, so focus moving into the inner box does not flip it.
			if (sender is System.Windows.Controls.ComboBox)
			{
				var comboBox = (System.Windows.Controls.TextBox)((System.Windows.Controls.ComboBox)sender).Template.FindName("PART_EditableTextBox", (System.Windows.Controls.ComboBox)(System.Windows.Controls.ComboBox)sender);
				if (comboBox != null)
				{
					if (comboBox.IsFocused)
					{
						doFocus = false;
					}
				}
			}
			if (doFocus)
			{
				fe.SetValue(FocusExtension.IsFocusedProperty, true);
			}
            
        }

        static void FrameworkElement_LostFocus(object sender, RoutedEventArgs e)
		{
			//Since we are using attached properties, and attached property specifier is needed
			//so that WPF can determine exactly which property is being set
			FrameworkElement fe = (FrameworkElement)sender;

            bool doFocus = true;
			// Same combo box rule as GotFocus: losing focus to its own inner text box does not
			// clear the property.
			if (sender is System.Windows.Controls.ComboBox)
			{
				var comboBox = (System.Windows.Controls.TextBox)((System.Windows.Controls.ComboBox)sender).Template.FindName("PART_EditableTextBox", (System.Windows.Controls.ComboBox)(System.Windows.Controls.ComboBox)sender);
				if (comboBox != null)
				{
					if (comboBox.IsFocused)
					{
						doFocus = false;
					}
				}
			}
			if (doFocus)
			{
				fe.SetValue(FocusExtension.IsFocusedProperty, false);
			}
            
		}
	}
}
