/*
 * Pairs a data-layer reference with job details. JobInformation starts as a new JobData, while
 * DataBase stays null until it is assigned.
 */
using PriraVik.LargeBatch.BusinessObjects;
using System.Data.SqlServerCe;
using Unity;
using System.Windows;
using System.Data.OleDb;

namespace PriraVik.Desktop.LargeBatch.Models
{
	public class LargeBatchDataProviderAdditionalSettings
	{
		public Services.BasicDataLayer DataBase { get; set; }
		public Models.JobData JobInformation { get; set; }

		public LargeBatchDataProviderAdditionalSettings()
		{
			JobInformation = new JobData();
		}
	}
}
