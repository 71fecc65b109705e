/*
 * Observable model of one batch job: record counts, flags that pick its kind, file paths and
 * derived display text. Only Processed and LastUpdate raise change notifications through
 * BaseModel; the other setters do not notify bindings.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace PriraVik.Desktop.LargeBatch.Models
{
	public class BatchJob : BaseModel
	{

		public int Records { get; set; }

		/// <summary>
		/// How Many Records Are Done.
		/// </summary>
		public int Processed
		{
			get { return _Processed; }
			set
			{
				_Processed = value;
				// Inside the setter GetCurrentMethod names "set_Processed", and Substring(4)
				// removes "set_". Status is raised as well because it is built from Processed.
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
				OnPropertyChanged("Status");
			}
		}
		int _Processed;


		public bool CanDelete
		{
			get
			{
				if (ListManager)
					return false;
				else
					return true;
			}
		}

		public bool SPOD { get; set; }

		public DateTime LastUpdate
		{
			get { return _LastUpdate; }
			set
			{
				_LastUpdate = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}
		DateTime _LastUpdate;

		public string Path { get; set; }

		/// <summary>
		/// Returns an empty string when Path is empty or when GetFileName throws.
		/// </summary>
		public string FileName
		{
			get
			{
				if (string.IsNullOrEmpty(Path))
					return "";
				else
				{
					try
					{
						return System.IO.Path.GetFileName(Path);
					}
					catch (Exception) { }
					return "";
				}
			}
		}

		/// <summary>
		/// The flags are checked in order and the first true one wins. With Rate and SPOD both true
		/// the result is "Rating"; with no flag set it is "Track".
		/// </summary>
		public string JobType
		{
			get
			{
				if (Rate)
					return "Rating";
				else if (Address == true)
					return "Address Checker";
				else if (this.SPOD)
					return "SPOD / Track";
                else if (this.ListManager)
                    return "List Manager";
                else if(this.ReturnsTechnology)
                    return "Returns Technology";
				else
					return "Track";
			}
		}

		/// <summary>
		/// Looks only at Rate, Address and SPOD, so a List Manager or Returns Technology job also
		/// reports true here.
		/// </summary>
		public bool Track
		{
			get
			{
				if (!Rate && !Address && !SPOD)
					return true;
				else
					return false;
			}
		}

        public bool ListManager { get; set; }
        public bool ReturnsTechnology { get; set; }
        public bool Rate { get; set; }
		public bool Address { get; set; }

		/// <summary>
		/// Goes negative if Processed exceeds Records, for example 12 - 15 = -3.
		/// </summary>
		public int Remaining
		{
			get
			{
				return Records - Processed;
			}
		}

		public string Name { get; set; }

		public DateTime CreateDate { get; set; }

		public string Status
		{
			get
			{
				return Processed.ToString() + " of " + Records.ToString();
			}
		}



		public string SPODPath { get; set; }
		public string SPODFolderName
		{
			get
			{
				if (string.IsNullOrEmpty(SPODPath))
					return "";
				else
					return "[Open Folder]";
			}
		}

	}
}
