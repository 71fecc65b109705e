/*
 * Base class for wizard models; it raises PropertyChanged so bound views refresh when a subclass
 * reports a changed property.
 */
using System.ComponentModel;

namespace PriraVik.Desktop.NewInstallWizard.Models
{
	public class BaseModel : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged(string propertyName)
		{
			if (this.PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
