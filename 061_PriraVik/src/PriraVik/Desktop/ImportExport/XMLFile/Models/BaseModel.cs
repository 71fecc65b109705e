/*
 * Base class that raises PropertyChanged with a given property name, and does nothing when no
 * handler is attached.
 */
using System.ComponentModel;

namespace PriraVik.Desktop.ImportExport.XMLFile.Models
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
