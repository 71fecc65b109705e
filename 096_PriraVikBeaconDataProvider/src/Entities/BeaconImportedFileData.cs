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

/// <summary>Provides BeaconImportedFileData data structure that represents a row in the BeaconImportedFileDatas database table.</summary>
public class BeaconImportedFileData
{
    /// <summary>Gets or sets the id.</summary>
    /// <value>The id.</value>
    [Key, Required]
    public int ID { get; set; }

	/// <summary>Gets or sets the tracking number.</summary>
	/// <value>The tracking number.</value>
	[Required, MaxLength(30)]
	public string TrackingNumber { get; set; }

	/// <summary>Gets or sets the product index.</summary>
	/// <value>The product index.</value>
	[Required, MaxLength(15)]
	public string ProductIndex { get; set; }

	/// <summary>Gets or sets the file ID.</summary>
	/// <value>The file ID.</value>
	[Required]
	public int FileID { get; set; }

	/// <summary>Gets or sets the barcode count.</summary>
	/// <value>The barcode count.</value>
	public int BarcodeCount { get; set; }


	/// <summary>Gets or sets the file.</summary>
	/// <value>The file.</value>
	[ForeignKey("FileID")]
	 public BeaconImportedFile File {get;set;}

	/// <summary>Gets or sets the interface software version.</summary>
	/// <value>The interface software version.</value>
	[MaxLength(25)]
	public string InterfaceSoftwareVersion { get; set; }

	/// <summary>Gets or sets the serial record number.</summary>
	/// <value>The serial record number.</value>
	[MaxLength(15)]
	public string SerialRecordNumber { get; set; }

	/// <summary>Gets or sets the unit local time.</summary>
	/// <value>The unit local time.</value>
	public DateTime UnitLocalTime { get; set; }

	/// <summary>Gets or sets the unit local date.</summary>
	/// <value>The unit local date.</value>
	public DateTime UnitLocalDate { get; set; }

	/// <summary>Gets or sets the application data.</summary>
	/// <value>The application data.</value>
	[MaxLength(15)]
	public string ApplicationData { get; set; }

	/// <summary>Gets or sets the barcode.</summary>
	/// <value>The barcode.</value>
	[MaxLength(70)]
	public string Barcode { get; set; }

	/// <summary>Gets or sets the length.</summary>
	/// <value>The length.</value>
	public double Length { get; set; }

	/// <summary>Gets or sets the width.</summary>
	/// <value>The width.</value>
	public double Width { get; set; }

	/// <summary>Gets or sets the height.</summary>
	/// <value>The height.</value>
	public double Height { get; set; }

	/// <summary>Gets or sets the weight.</summary>
	/// <value>The weight.</value>
	public double Weight { get; set; }

	/// <summary>Gets or sets the form ID.</summary>
	/// <value>The form ID.</value>
	[MaxLength(8)]
	public string FormID { get; set; }

	/// <summary>Gets or sets the scans requested.</summary>
	/// <value>The scans requested.</value>
	[MaxLength(15)]
	public string ScansRequested { get; set; }

	/// <summary>Gets or sets the location id.</summary>
	/// <value>The location id.</value>
	[MaxLength(5)]
	public string LocationID { get; set; }

	/// <summary>Gets or sets the comment.</summary>
	/// <value>The comment.</value>
	[MaxLength(255)]
	public string Comment { get; set; }

	/// <summary>Gets or sets the air bill type.</summary>
	/// <value>The air bill type.</value>
	[MaxLength(2)]
	public string AirBillType { get; set; }

	/// <summary>Gets or sets the delivery route number.</summary>
	/// <value>The delivery route number.</value>
	[MaxLength(15)]
	public string DeliveryRouteNumber { get; set; }

	/// <summary>Gets or sets the delivery day code.</summary>
	/// <value>The delivery day code.</value>
	[MaxLength(15)]
	public string DeliveryDayCode { get; set; }

	/// <summary>Gets or sets the pickup stop type.</summary>
	/// <value>The pickup stop type.</value>
	[MaxLength(15)]
	public string PickupStopType { get; set; }

	/// <summary>Gets or sets the pickup route number.</summary>
	/// <value>The pickup route number.</value>
	[MaxLength(15)]
	public string PickupRouteNumber { get; set; }

	/// <summary>Gets or sets the name of the destination city.</summary>
	/// <value>The name of the destination city.</value>
	[MaxLength(40)]
	public string DestinationCityName { get; set; }

	/// <summary>Gets or sets the destination location code.</summary>
	/// <value>The destination location code.</value>
	[MaxLength(15)]
	public string DestinationLocationCode { get; set; }

	/// <summary>Gets or sets the tracking country code.</summary>
	/// <value>The tracking country code.</value>
	[MaxLength(3)]
	public string TrackingCountryCode { get; set; }

	/// <summary>Gets or sets the type of the package.</summary>
	/// <value>The type of the package.</value>
	[MaxLength(15)]
	public string PackageType { get; set; }

	/// <summary>Gets or sets the base service code.</summary>
	/// <value>The base service code.</value>
	[MaxLength(10)]
	public string BaseServiceCode { get; set; }

	/// <summary>Gets or sets the charageable code.</summary>
	/// <value>The charageable code.</value>
	[MaxLength(50)]
	public string CharageableCode { get; set; }

	/// <summary>Gets or sets the cosmos dispatch number.</summary>
	/// <value>The cosmos dispatch number.</value>
	[MaxLength(15)]
	public string CosmosDispatchNumber { get; set; }

	/// <summary>Gets or sets the dim units.</summary>
	/// <value>The dim units.</value>
	[MaxLength(1)]
	public string DimUnits { get; set; }

	/// <summary>Gets or sets the weight units.</summary>
	/// <value>The weight units.</value>
	[MaxLength(1)]
	public string WeightUnits { get; set; }

	/// <summary>Gets or sets the sip route.</summary>
	/// <value>The sip route.</value>
	[MaxLength(15)]
	public string SIPRoute { get; set; }

	/// <summary>Gets or sets the sop route.</summary>
	/// <value>The sop route.</value>
	[MaxLength(15)]
	public string SOPRoute { get; set; }

	/// <summary>Gets or sets the scan apply time.</summary>
	/// <value>The scan apply time.</value>
	[MaxLength (15)]
	public string ScanApplyTime { get; set; }

	/// <summary>Initializes a new instance of the <see cref="BeaconImportedFileData"/> class.</summary>
	public BeaconImportedFileData()
    {
    }
}
}
