namespace PriraVik.Beacon.DataProvider.Entities
#region Using
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Data.Entity;    
    using System.Data.Entity.ModelConfiguration;
    using System.Linq.Expressions;
    using PriraVik.Beacon.BusinessObjects;
    using PriraVik.Beacon.DataProvider.Models;    
    using PriraVik.Client.Infrastructure;
    using Microsoft.Practices.Prism.Logging;
#endregion Using

/// <summary>Provides ProductIndex data structure that represents a row in the ProductIndexs database table.</summary>
public class BeaconProductIndex
{
    /// <summary>Gets or sets the id.</summary>
    /// <value>The id.</value>
    [Key, Required]
    public int ID { get; set; }

    /// <summary>Gets or sets the insert date.</summary>
    /// <value>The insert date.</value>
    [Required]
    public DateTime InsertDate { get; set; }

    /// <summary>Gets or sets the management mode.</summary>
    /// <value>The management mode.</value>
    [MaxLength(20)]
    public string ManagementMode { get; set; }

    /// <summary>Gets or sets the search key.</summary>
    /// <value>The search key.</value>
    [MaxLength(40)]
    public string SearchKey { get; set; }

    /// <summary>Gets or sets the multi-code.</summary>
    /// <value>The multi-code.</value>
    [MaxLength(10)]
    public string MultiCode { get; set; }

    /// <summary>Gets or sets the form identifier.</summary>
    /// <value>The form identifier.</value>
    [MaxLength(10)]
    public string FormID { get; set; }

    /// <summary>Gets or sets the service base.</summary>
    /// <value>The service base.</value>
    [MaxLength(10)]
    public string ServiceBase { get; set; }

    /// <summary>Gets or sets the type of the package.</summary>
    /// <value>The type of the package.</value>
    [MaxLength(10)]
    public string PackageType { get; set; }

    /// <summary>Gets or sets the handling key.</summary>
    /// <value>The handling key.</value>
    [MaxLength(10)]
    public string HandlingKey { get; set; }

	/// <summary>Gets or sets the product index.</summary>
	/// <value>The product index.</value>
	[MaxLength(10)]
	public string ProductIndex { get; set; }

	/// <summary>Initializes a new instance of the <see cref="BeaconProductIndex"/> class.</summary>
	public BeaconProductIndex()
    {
        // Local machine time when the object is built.
        InsertDate = DateTime.Now;
        // Stores the enum member name as text, so renaming the member leaves existing rows with
        // the old name. DestinationSearchKey is exactly 20 characters, the column limit, so a
        // longer name would not fit.
        ManagementMode = ProductIndexMappingType.DestinationSearchKey.ToString();
        // Every mapping field starts as an empty string rather than null.
        SearchKey = "";
        MultiCode = "";
        FormID = "";
        ServiceBase = "";
        PackageType = "";
        HandlingKey = "";
        ProductIndex = "";
    }
}
}
