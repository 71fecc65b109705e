/*
 * Raises PropertyChanged for the named property; nothing is raised when no handler is attached.
 */
using System.ComponentModel;

namespace PriraVik.Desktop.ScanGun.Honeywell.SF61.Models
{
	public class BaseModel : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

	}
}
