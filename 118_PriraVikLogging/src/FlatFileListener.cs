/*
 * Settings for a plain log file: its name and the header and footer text, kept by Listener
 * alongside the other output kinds.
 */
using System;

namespace PriraVik.Logging
{
	[Serializable()]
	public class FlatFileListener : BaseLogItem
	{
		#region Fields

		private string _FileName;

		private string _MessageHeader;

		private string _MessageFooter;

		#endregion Fields

		#region Properties

		public string FileName
		{
			get
			{
				return _FileName;
			}
			set
			{
				_FileName = value;
				OnPropertyChanged("FileName");
			}
		}

		public string MessageFooter
		{
			get
			{
				return _MessageFooter;
			}
			set
			{
				_MessageFooter = value;
				OnPropertyChanged("MessageFooter");
			}
		}

		public string MessageHeader
		{
			get
			{
				return _MessageHeader;
			}
			set
			{
				_MessageHeader = value;
				OnPropertyChanged("MessageHeader");
			}
		}

		#endregion Properties

		#region Construction

		/// <summary>
		/// The chained assignment sets MessageHeader first and then MessageFooter to the same dash
		/// rule, so each raises its own change notification.
		/// </summary>
		public FlatFileListener()
		{
			FileName = "Unnamed.log";

			MessageFooter = MessageHeader = "------------------------------";
		}

		#endregion Construction
	}
}
