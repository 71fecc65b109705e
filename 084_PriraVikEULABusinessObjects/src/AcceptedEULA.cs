/*
 * Holds one accepted license agreement record: the machine, the agreement and group IDs, its
 * title, its version and when it was accepted. The constructor sets every string to empty, the
 * date to the current time and the database ID to null. It does not set Version.
 */
using System;
using PriraVik.Client.Infrastructure;

namespace PriraVik.EULA.BusinessObjects
{
	public class AcceptedEULA
	{
		#region Properties
		/// <summary>
		/// Nullable so that a record can exist without a database ID. The constructor starts it at
		/// null.
		/// </summary>
		private Nullable<int> _DatabaseID;
		public Nullable<int> DatabaseID
		{
			get { return _DatabaseID; }
			set { _DatabaseID = value; }
		}
		#endregion

		#region Constructors and Destructors
		public AcceptedEULA()
		{
			//Default the machine name 
			_MachineName = "";
			// DateTime.Now is local time, so a new record is stamped with the moment it was
			// created unless a caller overwrites it.
			_AcceptedDate = DateTime.Now;
			_EULAGroupID = "";
			_EULAID = "";
			_Title = "";

			_DatabaseID = null;
		}



		#endregion




		#region Members and Accessors
		private string _MachineName;
		private DateTime _AcceptedDate;
		private string _EULAGroupID;
		private string _EULAID;
		private string _Title;
		private ModuleVersion _Version;

		public ModuleVersion Version
		{
			get { return _Version; }
			set { _Version = value; }
		}

		public string Title
		{
			get { return _Title; }
			set { _Title = value; }
		}

		public string EULAID
		{
			get { return _EULAID; }
			set { _EULAID = value; }
		}

		public string EULAGroupID
		{
			get { return _EULAGroupID; }
			set { _EULAGroupID = value; }
		}

		public DateTime AcceptedDate
		{
			get { return _AcceptedDate; }
			set { _AcceptedDate = value; }
		}

		public string MachineName
		{
			get { return _MachineName; }
			set { _MachineName = value; }
		}
		#endregion
	}
}
