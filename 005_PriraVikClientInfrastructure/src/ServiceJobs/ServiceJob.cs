/*
 * Holds a scheduled service job: how it is started, its start time and the list of JobSettings it
 * runs. GetXML turns the whole job into XML text. Members marked XmlIgnore (database IDs,
 * modification dates, JobName) are left out of that XML, so they do not survive a round trip
 * through it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using PriraVik.Client.Infrastructure.EnumHelpers;

namespace PriraVik.Client.Infrastructure.ServiceJobs
{
	[Serializable]
	public class JobSettings
	{
		public String JobDescription { get; set; }
		public String JobID   {get;set; }
		public String UniqueID { get; set; }
		[System.Xml.Serialization.XmlIgnore]
		public String JobName { get; set; }
		public String SenderName { get; set; }
		public String IntegrationName { get; set; }
		public string	JobSettingsXML {get; set;}
		
		[System.Xml.Serialization.XmlIgnore]
		public int? DatabaseID { get; set; }
		[System.Xml.Serialization.XmlIgnore]
		public DateTime ModifyDate { get; set; }

		/// <summary>
		/// Strings start empty rather than null, so they can be concatenated or compared without
		/// null checks. ModifyDate starts at a fixed early value instead of the current time.
		/// </summary>
		public JobSettings()
		{
			JobID = "";
			JobDescription = "";
			UniqueID = "";
			SenderName = "";
			IntegrationName = "";
			JobSettingsXML = "";
			DatabaseID = null;
			ModifyDate = new DateTime(1900, 1, 1);
		}
	}

	public class ServiceJob
	{
		public ServiceJobType ExecutionMethod { get; set; }
		public Times StartTime { get; set; }
		public List<JobSettings> Jobs { get; set; }

		[System.Xml.Serialization.XmlIgnore]
		public int? DatabaseID { get; set; }

		public string Name { get; set; }

		[System.Xml.Serialization.XmlIgnore]
		public DateTime ModificationDate { get; set; }

		public ServiceJob()
		{
			// New jobs start as Manual with an empty job list, and ModificationDate takes the
			// local clock.
			this.ExecutionMethod = ServiceJobType.Manual;
			StartTime = new Times();
			Jobs = new List<JobSettings>();
			ModificationDate = DateTime.Now;
			Name = "";
		}

		public string GetXML()
		{
			StringBuilder s = new StringBuilder();
			using (System.IO.StringWriter writer = new System.IO.StringWriter(s))
			{
				// Serializes by runtime type, so a derived job class is written with its own
				// members.
				System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(this.GetType());
				serializer.Serialize(writer, this);
			}
			// Unlike ConfigurationSerialization, the XML declaration stays in the output; only
			// outer whitespace is trimmed.
			string outputString = s.ToString().Trim();
			return outputString;
		}

		public string StartTimeDescription
		{
			get
			{
				// Only TimeDefinite jobs append the start time, giving "<description>: <StartTime
				// text>". A null StartTime still leaves the colon and space after the description.
				if (this.ExecutionMethod == ServiceJobType.TimeDefinite)
				{
					return this.ExecutionMethod.GetDescription() + ": " + (this.StartTime != null ? this.StartTime.ToString() : "");
				}
				else
				{
					return this.ExecutionMethod.GetDescription();
				}
			}
		}
	}
}
