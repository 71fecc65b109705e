namespace PriraVik.Beacon.DataProvider.Entities
#region Using
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity;    
    using System.Data.Entity.ModelConfiguration;
    using System.Linq.Expressions;
    using PriraVik.Beacon.DataProvider.Models;    
    using PriraVik.Client.Infrastructure;
    using Microsoft.Practices.Prism.Logging;
#endregion Using

/// <summary>Provides BeaconProcessScanResults data structure that represents a row in the BeaconProcessScanResultss database table.</summary>
public class BeaconProcessScanResults
{
    /// <summary>Gets or sets the id.</summary>
    /// <value>The id.</value>
    [Key, Required]
    public int ID { get; set; }

	/// <summary>Gets or sets the file ID.</summary>
	/// <value>The file ID.</value>
	public int FileID { get; set; }

	/// <summary>Gets or sets the insert date.</summary>
	/// <value>The insert date.</value>
	public DateTime InsertDate { get; set; }

	/// <summary>Gets or sets the record ID.</summary>
	/// <value>The record ID.</value>
	public int RecordID { get; set; }


	/// <summary>Gets or sets the file.</summary>
	/// <value>The file.</value>
	[ForeignKey("RecordID")]
	 public BeaconImportedFileData File {get;set;}

	/// <summary>Gets or sets the type of the severity.</summary>
	/// <value>The type of the severity.</value>
	[MaxLength(2)]
	public string SeverityType { get; set; }

	/// <summary>Gets or sets the code.</summary>
	/// <value>The code.</value>
	[MaxLength(10)]
	public string Code { get; set; }

	/// <summary>Gets or sets the message.</summary>
	/// <value>The message.</value>
	[MaxLength(200)]
	public string Message { get; set; }

	/// <summary>Gets or sets the localized message.</summary>
	/// <value>The localized message.</value>
	[MaxLength(200)]
	public string LocalizedMessage { get; set; }

	/// <summary>Gets or sets the source.</summary>
	/// <value>The source.</value>
	[MaxLength(15)]
	public string Source { get; set; }

	/// <summary>Gets or sets the notification fields.</summary>
	/// <value>The notification fields.</value>
	[MaxLength]
	public string NotificationFields { get; set; }

	/// <summary>Gets or sets the scans applied with scan result.</summary>
	/// <value>The applied scans.</value>
	[MaxLength(200)]
	public string AppliedScans { get; set; }

	/// <summary>Gets or sets the scan apply time.</summary>
	/// <value>The scan apply time.</value>
	[MaxLength(20)]
	public string ScanApplyTime { get; set; }

	/// <summary>Initializes a new instance of the <see cref="BeaconProcessScanResults"/> class.</summary>
	public BeaconProcessScanResults()
    {
    }
}
}
