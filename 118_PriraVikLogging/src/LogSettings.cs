/*
 * Root of the logging configuration: a list of event categories plus the enabled, category and
 * priority filters. It is saved to and loaded from LogSettings.XML in a given folder with
 * XmlSerializer. Load replaces the four properties with those read from the file.
 * ValidateModulesAndAdd adds a default category for each module name not yet present and then
 * saves.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

namespace PriraVik.Logging
{
	[Serializable()]
	public class LogSettings : BaseLogItem
	{
		#region Fields

		public const string FileName = "LogSettings.XML";

		private List<EventCategory> _events;

		private LoggingEnabledFilter _loggingFilters;

		private CategoryFilter _categoryFilters;

		private PriorityFilter _priorityFilters;

		#endregion Fields

		#region Properties

		public PriorityFilter PriorityFilters
		{
			get { return this._priorityFilters; }
			set
			{
				this._priorityFilters = value;
				this.OnPropertyChanged("PriorityFilters");
			}
		}

		public List<EventCategory> Events
		{
			get { return this._events; }
			set
			{
				this._events = value;
				this.OnPropertyChanged("Events");
			}
		}

		public CategoryFilter CategoryFilters
		{
			get { return this._categoryFilters; }
			set
			{
				this._categoryFilters = value;
				this.OnPropertyChanged("CategoryFilters");
			}
		}

		public LoggingEnabledFilter LoggingFilters
		{
			get { return this._loggingFilters; }
			set
			{
				this._loggingFilters = value;
				this.OnPropertyChanged("LoggingFilters");
			}
		}

		#endregion Properties

		#region Construction

		/// <summary>
		/// Every collection and filter is created here, so the properties are non-null until Load
		/// or a setter replaces them. XmlSerializer also needs this parameterless constructor.
		/// </summary>
		public LogSettings()
		{
			Events = new List<EventCategory>();
			LoggingFilters = new LoggingEnabledFilter();
			CategoryFilters = new CategoryFilter();
			PriorityFilters = new PriorityFilter();
		}

		#endregion Construction

		#region Methods
		public void Save(string folderPath)
		{
			// The path is joined with a backslash, so folder C:\Logs gives
			// C:\Logs\LogSettings.XML.
			string path = folderPath + "\\" + LogSettings.FileName;
			if (!Directory.Exists(folderPath))
			{
				Directory.CreateDirectory(folderPath);
			}
			XmlSerializer xmlSerilizer = new XmlSerializer(typeof(LogSettings));
			if (File.Exists(path))
			{
				File.Delete(path);
			}
			using (TextWriter tw = new StreamWriter(path))
			{
				xmlSerilizer.Serialize(tw, this);
			}
			xmlSerilizer = null;
			AdjustReadWriteFile(path);
		}

		public static void AdjustReadWriteFile(string filename)
		{
			try
			{
				System.Security.AccessControl.FileSystemAccessRule rule = new System.Security.AccessControl.FileSystemAccessRule("Everyone",
					System.Security.AccessControl.FileSystemRights.FullControl,
					System.Security.AccessControl.AccessControlType.Allow);
				System.Security.AccessControl.FileSecurity fs = System.IO.File.GetAccessControl(filename);
				fs.AddAccessRule(rule);
				System.IO.File.SetAccessControl(filename, fs);
			}
			catch (Exception ex)
			{
				ex.Message.ToString();
			}
		}

		/// <summary>
		/// For each name that no category matches exactly (case-sensitive), this adds one with
		/// MinimumSeverity Off and a rolling flat file Listener that writes Log_&lt;name&gt;.log
		/// and keeps 3 archives. A name equal to STARTUP in any case gets severity All instead.
		/// Duplicates in moduleName are added only once, because the count is checked again against
		/// the growing list.
		/// </summary>
		public void ValidateModulesAndAdd(string[] moduleName, string folderName)
		{
			foreach (var name in moduleName)
			{
				if (_events.Count(k => k.Name == name) < 1)
				{
					var c = new EventCategory();
					c.Name = name;
					c.MinimumSeverity = Severity.Off;
					var listener = new Listener();
					listener.FlatFileData = new FlatFileListener();
					listener.FlatFileData.FileName = "Log_" + name + ".log";
					listener.RollingFlatFileData = new RollingFlatFileListener();
					listener.RollingFlatFileData.MaxArchivedFiles = 3;
					listener.WindowsEventLogData = new EventLogListener();
					listener.ListenerType = ListenerTypes.RollingFlatFile;
					// Spaces are stripped and a new GUID is appended, so "Data Access" becomes
					// DataAccess_Listener_ followed by the GUID, and no two generated names
					// collide.
					listener.Name = name.Replace(" ", "") + "_Listener_" + Guid.NewGuid().ToString();
					if (name.ToUpper() == "STARTUP")
					{
						c.MinimumSeverity = Severity.All;
						c.AutoFlush = true;
					}
					c.Listener = listener;
					_events.Add(c);
				}
			}
			// Saves even when nothing was added, so the file exists afterwards.
			this.Save(folderName);
		}

		public void Load(string folderPath)
		{
			string path = folderPath + "\\" + LogSettings.FileName;
			// A missing file leaves the current values unchanged.
			if (File.Exists(path))
			{
				XmlSerializer xmlSerilizer = new XmlSerializer(typeof(LogSettings));
				// DTDs are rejected, and no external resources are resolved while reading.
				XmlReaderSettings readerSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
				using (TextReader tr = new StreamReader(path))
				using (XmlReader reader = XmlReader.Create(tr, readerSettings))
				{
					LogSettings settings = (LogSettings)xmlSerilizer.Deserialize(reader);
					// Only these four properties are copied, so the objects this instance held
					// before are replaced rather than merged, and PropertyChanged fires for each.
					this.CategoryFilters = settings.CategoryFilters;
					this.Events = settings.Events;
					this.LoggingFilters = settings.LoggingFilters;
					this.PriorityFilters = settings.PriorityFilters;
				}
			}
		}

		#endregion Methods
	}
}
