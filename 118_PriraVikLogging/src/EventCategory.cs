/*
 * Per-category log settings: a name, a minimum severity, an auto-flush flag and the Listener that
 * receives its entries. LogSettings keeps a list of these, and ValidateModulesAndAdd creates them.
 */
using System;

namespace PriraVik.Logging
{
	[Serializable()]
	public class EventCategory : BaseLogItem
	{
		#region Fields

		private string _Name;

		private Severity _MinimumSeverity;

		private Listener _Listener;

		private bool _AutoFlush;

		#endregion Fields

		#region Properties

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

		public bool AutoFlush
		{
			get
			{
				return _AutoFlush;
			}
			set
			{
				_AutoFlush = value;
				OnPropertyChanged("AutoFlush");
			}
		}

		public Listener Listener
		{
			get
			{
				return _Listener;
			}
			set
			{
				_Listener = value;
				OnPropertyChanged("Listener");
			}
		}

		public Severity MinimumSeverity
		{
			get
			{
				return _MinimumSeverity;
			}
			set
			{
				_MinimumSeverity = value;
				OnPropertyChanged("MinimumSeverity");
			}
		}

		#endregion Properties

		#region Construction
		/// <summary>
		/// The defaults give an unnamed category with its own new Listener, auto-flush on, and
		/// MinimumSeverity All, the first Severity member.
		/// </summary>
		public EventCategory()
		{
			Name = "";
			AutoFlush = true;
			Listener = new Listener();
			MinimumSeverity = Severity.All;
		}

		#endregion Construction
	}
}
