/*
 * Settings for writing to a Windows event log: the log name and the machine that hosts it, kept
 * inside each Listener.
 */
using System;

namespace PriraVik.Logging
{
	[Serializable()]
	public class EventLogListener : BaseLogItem
	{
		#region Fields

		private string _LogName;

		private string _MachineName;

		#endregion Fields

		#region Properties

		public string LogName
		{
			get
			{
				return _LogName;
			}
			set
			{
				_LogName = value;
				OnPropertyChanged("LogName");
			}
		}

		public string MachineName
		{
			get
			{
				return _MachineName;
			}
			set
			{
				_MachineName = value;
				OnPropertyChanged("MachineName");
			}
		}

		#endregion Properties

		#region Construction

		/// <summary>
		/// Defaults to the Application log on the machine this process runs on, read when the
		/// object is built.
		/// </summary>
		public EventLogListener()
		{
			LogName = "Application";
			MachineName = System.Environment.MachineName;
		}

		#endregion Construction
	}
}
