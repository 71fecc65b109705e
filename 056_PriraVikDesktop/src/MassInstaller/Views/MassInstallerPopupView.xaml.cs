/*
 * Code-behind for the installer popup view. Its ViewModel property reads and writes DataContext,
 * so bindings follow whatever view model is assigned. The file also holds a converter that turns a
 * boolean into a Visibility value.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;
using PriraVik.Desktop.MassInstaller.ViewModels;

namespace PriraVik.Desktop.MassInstaller.Views
{
	/// <summary>
	/// Interaction logic for MassInstallerPopupView
	/// </summary>
	public partial class MassInstallerPopupView : UserControl, IMassInstallerPopupView
	{
		public MassInstallerPopupView()
		{
			InitializeComponent();
		}

		#region IView Members

		public int DisplayIndex
		{
			get;
			set;
		}

		public IViewModel ViewModel
		{
			get
			{
				return (IViewModel)this.DataContext;
			}
			set
			{
				this.DataContext = value;
			}
		}

		#endregion

	}

	public class BooleanToHiddenVisibility : System.Windows.Data.IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Visible is the fallback. A null value throws on ToString, and text that bool.Parse
			// rejects also throws; both end in the catch and return Visible. Only a parsed false
			// gives Collapsed.
			Visibility v = System.Windows.Visibility.Visible;
			try
			{
				if (bool.Parse(value.ToString()))
				{
					v = System.Windows.Visibility.Visible;
				}
				else
				{
					v = System.Windows.Visibility.Collapsed;
				}
			}
			catch (Exception)
			{
			}

			return v;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value;
		}
	}

}
