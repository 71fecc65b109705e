namespace PriraVik.Beacon.DataProvider.Entities
#region Using
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Data.Entity;    
    using System.Data.Entity.ModelConfiguration;
    using System.Linq.Expressions;
    using PriraVik.Beacon.DataProvider.Models;    
    using PriraVik.Client.Infrastructure;
    using Microsoft.Practices.Prism.Logging;
#endregion Using

/// <summary>Provides PendingShipment data structure that represents a row in the PendingShipments database table.</summary>
public class BeaconPendingShipment
{
    /// <summary>Gets or sets the id.</summary>
    /// <value>The id.</value>
    [Key, Required]
    public int ID { get; set; }  

    /// <summary>Gets or sets the import date.</summary>
    /// <value>The insert date.</value>
    [Required]
    public DateTime ImportDate { get; set; }

	// Extended Field Data
	/// <summary>
	/// Gets or sets scan date for custom shipment with zeroed times
	/// </summary>
	public DateTime? CustomScanDate { get; set; } = null;

	/// <summary>Gets or sets the barcode.</summary>
	/// <value>The barcode.</value>
	[MaxLength(100)]
	public string Barcode { get; set; }

	/// <summary>Gets or sets the dim units.</summary>
	/// <value>The dim units.</value>
	[Required, MaxLength(1), MinLength(1)]
	public string DimUnits { get; set; }

	/// <summary>Gets or sets the weight units.</summary>
	/// <value>The weight units.</value>
	[Required, MaxLength(1), MinLength(1)]
	public string WeightUnits { get; set; }

	/// <summary>Gets or sets the imported by.</summary>
	/// <value>The imported by.</value>
	[Required, MaxLength(15)]
	public string ImportedBy { get; set; }

	/// <summary>Gets or sets the weight.</summary>
	/// <value>The weight.</value>
	[Required]
	public double Weight { get; set; }

	/// <summary>Gets or sets the length.</summary>
	/// <value>The length.</value>
	[Required]
	public double Length { get; set; }

	/// <summary>Gets or sets the width.</summary>
	/// <value>The width.</value>
	[Required]
	public double Width { get; set; }

	/// <summary>Gets or sets the height.</summary>
	/// <value>The height.</value>
	[Required]
	public double Height { get; set; }

	/// <summary>Gets or sets the product index.</summary>
	/// <value>The product index.</value>
	[MaxLength(20)]
	public string ProductIndex { get; set; }

	/// <summary>Gets or sets the tracking number.</summary>
	/// <value>The tracking number.</value>
	[MaxLength(30)]
	public string TrackingNumber { get; set; }


	/// <summary>Gets or sets the application data.</summary>
	/// <value>The application data.</value>
	[MaxLength(12)]
	public string ApplicationData { get; set; }

	/// <summary>Gets or sets the form ID.</summary>
	/// <value>The form ID.</value>
	[MaxLength(12)]
	public string FormID { get; set; }

	/// <summary>Gets or sets the type of the air bill.</summary>
	/// <value>The type of the air bill.</value>
	[MaxLength(12)]
	public string AirBillTypeCode { get; set; }

	/// <summary>Gets or sets a value indicating whether this <see cref="BeaconPendingShipment"/> is processed.</summary>
	/// <value><c>true</c> if processed; otherwise, <c>false</c>.</value>
	[Required]
	public bool Processed { get; set; }

	/// <summary>
	/// Gets or sets the record identifier.
	/// </summary>
	/// <value>
	/// The record identifier.
	/// </value>
	[Required, MaxLength(60)]
	public string RecordID { get; set; }

	/// <summary>Initializes a new instance of the <see cref="BeaconPendingShipment"/> class.</summary>
	public BeaconPendingShipment()
    {
	    AirBillTypeCode = "1";
	    // With an int key, EF generates the stored ID on insert, so -1 stays only until the object
	    // is saved.
	    ID = -1;
	    Barcode = "";
	    // Each unit field must be exactly one character, since MinLength and MaxLength are both 1.
	    DimUnits = "C";
	    WeightUnits = "K";
	    // -1 stands apart from any real measurement. Required on a double is always met, so these
	    // defaults are saved as they are if never replaced.
	    Weight = -1;
	    Length = -1;
	    Width = -1;
	    Height = -1;
	    ProductIndex = "";
	    ApplicationData = "";
	    FormID = "";
	    TrackingNumber = "";
	    Processed = false;
	    // The yyyy_MM_dd format gives ten characters, well within the 60-character limit. Every
	    // shipment created on the same day gets the same default.
	    RecordID = DateTime.Now.ToString("yyyy_MM_dd");
	    // Fourteen characters, inside the 15-character limit on ImportedBy.
	    ImportedBy = "00000000000000";
    }
}
}
