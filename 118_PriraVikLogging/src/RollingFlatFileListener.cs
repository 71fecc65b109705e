/*
 * Settings for a log file that rolls over: how many archived files to keep, the size limit in KB,
 * and the time interval chosen from RollInterval. Listener keeps one of these.
 */
using System;

namespace PriraVik.Logging
{
	public enum RollInterval
	{
		None,
		Minute,
		Hour,
		Day,
		Week,
		Month,
		Year,
		Midnight
	}

	[Serializable()]
	public class RollingFlatFileListener : BaseLogItem
	{
		#region Fields

		private int _MaxArchivedFiles;

		private RollInterval _RollingInterval;

		private int _RollSizeKb;

		#endregion Fields

		#region Properties

		public int MaxArchivedFiles
		{
			get
			{
				return _MaxArchivedFiles;
			}
			set
			{
				_MaxArchivedFiles = value;
				OnPropertyChanged("MaxArchivedFiles");
			}
		}

		public int RollSizeKb
		{
			get
			{
				return _RollSizeKb;
			}
			set
			{
				_RollSizeKb = value;
				OnPropertyChanged("RollSizeKb");
			}
		}

		public RollInterval RollingInterval
		{
			get
			{
				return _RollingInterval;
			}
			set
			{
				_RollingInterval = value;
				OnPropertyChanged("RollingInterval");
			}
		}

		#endregion Properties

		#region Construction

		/// <summary>
		/// Defaults keep 5 archives and roll at 2048 KB (2 MB) or daily. ValidateModulesAndAdd
		/// lowers the archive count to 3.
		/// </summary>
		public RollingFlatFileListener()
		{
			MaxArchivedFiles = 5;
			RollSizeKb = 2048;
			RollingInterval = RollInterval.Day;
		}

		#endregion Construction
	}
}
