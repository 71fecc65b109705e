/*
 * Priority filter settings: an Enabled flag and a MinPriority to MaxPriority range. The filter is
 * off by default, and the range spans 0 to int.MaxValue.
 */
using System;

namespace PriraVik.Logging
{
	[Serializable()]
	public class PriorityFilter : BaseLogItem
	{
		#region Fields

		private bool _enabled;

		private int _MaxPriority;

		private int _MinPriority;

		#endregion Fields

		#region Properties

		public int MinPriority
		{
			get { return this._MinPriority; }
			set
			{
				this._MinPriority = value;
				this.OnPropertyChanged("MinPriority");
			}
		}

		public int MaxPriority
		{
			get { return this._MaxPriority; }
			set
			{
				this._MaxPriority = value;
				this.OnPropertyChanged("MaxPriority");
			}
		}

		public bool Enabled
		{
			get { return this._enabled; }
			set
			{
				this._enabled = value;
				this.OnPropertyChanged("Enabled");
			}
		}
		#endregion Properties

		#region Construction

		public PriorityFilter()
		{
			Enabled = false;
			MinPriority = 0;
			MaxPriority = int.MaxValue;
		}

		/// <summary>
		/// Calling new PriorityFilter() binds to the parameterless constructor, because C# prefers
		/// an overload that needs no default arguments. This one runs only when at least one
		/// argument is given.
		/// </summary>
		public PriorityFilter(bool enabled = false, int minPriority = 0, int maxPriority = int.MaxValue)
		{
			Enabled = enabled;
			MinPriority = minPriority;
			MaxPriority = maxPriority;
		}

		#endregion Construction
	}
}
