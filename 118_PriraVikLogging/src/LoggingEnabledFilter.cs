/*
 * Master switch settings with one flag, AllLoggingEnabled, which starts true.
 */
using System;

namespace PriraVik.Logging
{
	[Serializable()]
	public class LoggingEnabledFilter : BaseLogItem
	{
		#region Fields

		private bool _AllLoggingEnabled;

		#endregion Fields

		#region Properties

		public bool AllLoggingEnabled
		{
			get
			{
				return _AllLoggingEnabled;
			}
			set
			{
				_AllLoggingEnabled = value;
				OnPropertyChanged("AllLoggingEnabled");
			}
		}


		#endregion Properties

		#region Construction

		public LoggingEnabledFilter()
		{
			// Sets the field directly, so no change notification is raised; no handler could be
			// attached yet anyway.
			_AllLoggingEnabled = true;
		}

		#endregion Construction
	}
}
