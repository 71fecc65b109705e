/*
 * Base for every settings class here: it holds one PropertyChanged delegate and gives subclasses
 * OnPropertyChanged, which each property setter calls after storing its new value.
 */
using System;
using System.ComponentModel;

namespace PriraVik.Logging
{
	[Serializable()]
	public class BaseLogItem
	{
		#region Events

		private PropertyChangedEventHandler PropertyChangedEvent = null;

		public event PropertyChangedEventHandler PropertyChanged
		{
			add
			{
				PropertyChangedEventHandler oldHandler = null;
				PropertyChangedEventHandler currentHander = PropertyChangedEvent;

				// Lock-free add: combine onto a snapshot and publish it only if the field still
				// holds that snapshot. If another thread swapped the field meanwhile,
				// CompareExchange returns the newer value and the loop retries with it.
				do
				{
					oldHandler = currentHander;
					PropertyChangedEventHandler newHandler = (PropertyChangedEventHandler)System.Delegate.Combine(oldHandler, value);
					currentHander = System.Threading.Interlocked.CompareExchange(ref PropertyChangedEvent, newHandler, oldHandler);
				}
				while ((currentHander != oldHandler));
			}
			remove
			{
				PropertyChangedEventHandler oldHandler = null;
				PropertyChangedEventHandler currentHander = PropertyChangedEvent;

				// Same retry loop as add, using Remove. Removing a handler that isn't attached
				// leaves the list unchanged.
				do
				{
					oldHandler = currentHander;
					PropertyChangedEventHandler newHandler = (PropertyChangedEventHandler)System.Delegate.Remove(oldHandler, value);
					currentHander = System.Threading.Interlocked.CompareExchange(ref PropertyChangedEvent, newHandler, oldHandler);
				}
				while ((currentHander != oldHandler));
			}
		}

		#endregion Events

		#region Methods

		protected void OnPropertyChanged(string propertyname)
		{
			// Reading the field once means a handler removed on another thread between the check
			// and the call can't leave a null to invoke.
			PropertyChangedEventHandler handler = PropertyChangedEvent;

			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(propertyname));
			}
		}


		#endregion Methods

		#region Construction

		#endregion Construction
	}
}
