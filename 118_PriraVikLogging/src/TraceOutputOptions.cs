/*
 * Six flags that choose extra trace details: logical operation stack, date/time, timestamp,
 * process id, thread id and call stack. Each Listener holds one of these in TracingOptions.
 */
using System;

namespace PriraVik.Logging
{
	[Serializable()]
	public class TraceOutputOptions : BaseLogItem
	{
		#region Fields

		private bool _LogicalOperationStack;

		private bool _DateTime;

		private bool _Timestamp;

		private bool _ProcessId;

		private bool _ThreadId;

		private bool _CallStack;

		#endregion Fields

		#region Properties

		public bool LogicalOperationStack
		{
			get
			{
				return _LogicalOperationStack;
			}
			set
			{
				_LogicalOperationStack = value;
				OnPropertyChanged("LogicalOperationStack");
			}
		}

		public bool DateTime
		{
			get
			{
				return _DateTime;
			}
			set
			{
				_DateTime = value;
				OnPropertyChanged("DateTime");
			}
		}

		public bool Timestamp
		{
			get
			{
				return _Timestamp;
			}
			set
			{
				_Timestamp = value;
				OnPropertyChanged("Timestamp");
			}
		}

		public bool ProcessId
		{
			get
			{
				return _ProcessId;
			}
			set
			{
				_ProcessId = value;
				OnPropertyChanged("ProcessId");
			}
		}

		public bool ThreadId
		{
			get
			{
				return _ThreadId;
			}
			set
			{
				_ThreadId = value;
				OnPropertyChanged("ThreadId");
			}
		}

		public bool CallStack
		{
			get
			{
				return _CallStack;
			}
			set
			{
				_CallStack = value;
				OnPropertyChanged("CallStack");
			}
		}

		#endregion Properties

		#region Construction

		/// <summary>
		/// All flags start false, which matches the bool defaults. The setters still raise
		/// PropertyChanged for each flag, though no handler can be attached during construction.
		/// </summary>
		public TraceOutputOptions()
		{
			LogicalOperationStack = false;
			DateTime = false;
			Timestamp = false;
			ProcessId = false;
			ThreadId = false;
			CallStack = false;
		}

		#endregion Construction
	}
}
