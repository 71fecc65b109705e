/*
 * Describes one log output. ListenerType picks which kind is used, but the Listener carries
 * settings objects for flat file, rolling flat file and event log output all at once. It also
 * holds a name, a message template, a timestamp pattern and trace options. Each EventCategory owns
 * one Listener, and LogSettings serialises the whole tree to XML.
 */
using System;

namespace PriraVik.Logging
{
	/// <summary>
	/// XML and NONE have no settings object on Listener; only FlatFile, RollingFlatFile and
	/// EventLog do.
	/// </summary>
	public enum ListenerTypes
	{
		FlatFile,
		RollingFlatFile,
		EventLog,
		XML,
		NONE
	}

	[Serializable()]
	public class Listener : BaseLogItem
	{
		#region Fields

		private string _Name;

		private string _MessageFormat;

		private string _TimeStampPattern;

		private ListenerTypes _ListenerType;

		private TraceOutputOptions _TracingOptions;


		/// <summary>
		/// All three data objects are kept whatever ListenerType is, so changing the type doesn't
		/// lose the other kinds' settings.
		/// </summary>
		private FlatFileListener _FlatFileData;

		private RollingFlatFileListener _RollingFlatFileData;

		private EventLogListener _WindowsEventLogData;

		#endregion Fields

		#region Properties
		public EventLogListener WindowsEventLogData
		{
			get { return this._WindowsEventLogData; }
			set
			{
				this._WindowsEventLogData = value;
				this.OnPropertyChanged("WindowsEventLogData");
			}
		}

		public RollingFlatFileListener RollingFlatFileData
		{
			get { return this._RollingFlatFileData; }
			set
			{
				this._RollingFlatFileData = value;
				this.OnPropertyChanged("RollingFlatFileData");
			}
		}

		public FlatFileListener FlatFileData
		{
			get { return this._FlatFileData; }
			set
			{
				this._FlatFileData = value;
				this.OnPropertyChanged("FlatFileData");
			}
		}

		public string Name
		{
			get
			{
				return _Name;
			}
			set
			{
				_Name = value;
				OnPropertyChanged("Name");
			}
		}

		public TraceOutputOptions TracingOptions
		{
			get
			{
				return _TracingOptions;
			}
			set
			{
				_TracingOptions = value;
				OnPropertyChanged("TracingOptions");
			}
		}

		public ListenerTypes ListenerType
		{
			get
			{
				return _ListenerType;
			}
			set
			{
				_ListenerType = value;
				OnPropertyChanged("ListenerType");
			}
		}

		public string MessageFormat
		{
			get
			{
				return _MessageFormat;
			}
			set
			{
				_MessageFormat = value;
				OnPropertyChanged("MessageFormat");
			}
		}

		public string TimeStampPattern
		{
			get
			{
				return _TimeStampPattern;
			}
			set
			{
				_TimeStampPattern = value;
				OnPropertyChanged("TimeStampPattern");
			}
		}
		#endregion Properties

		#region Construction

		/// <summary>
		/// Every nested settings object is created here, so none is null after construction.
		/// TimeStampPattern is a custom .NET date and time format: month.day.year, then 24-hour
		/// time with seconds.
		/// </summary>
		public Listener()
		{
			Name = "";
			TracingOptions = new TraceOutputOptions();
			ListenerType = ListenerTypes.RollingFlatFile;
			MessageFormat = FormatTokens.DefaultTemplate;
			TimeStampPattern = "MM.dd.yyyy HH:mm:ss";
			FlatFileData = new FlatFileListener();
			RollingFlatFileData = new RollingFlatFileListener();
			WindowsEventLogData = new EventLogListener();
		}

		#endregion Construction
	}
}
