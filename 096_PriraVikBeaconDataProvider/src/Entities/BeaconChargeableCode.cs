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

/// <summary>Provides ChargeableCode data structure that represents a row in the ChargeableCodes database table.</summary>
public class BeaconChargeableCode
{
    /// <summary>Gets or sets the id.</summary>
    /// <value>The id.</value>
    [Key, Required]
    public int ID { get; set; }    

    /// <summary>Gets or sets the insert date.</summary>
    /// <value>The insert date.</value>
    [Required]
    public DateTime InsertDate { get; set; }

	/// <summary>Gets or sets the description.</summary>
	/// <value>The description.</value>
	[Required, MaxLength(40)]
	public string Description { get; set; }

	/// <summary>Gets or sets the code.</summary>
	/// <value>The code.</value>
	[Required]
	public int Code { get; set; }

    /// <summary>Initializes a new instance of the <see cref="BeaconChargeableCode"/> class.</summary>
    public BeaconChargeableCode()
    {
        // Local machine time at construction; when EF loads a row it sets the stored value after
        // this runs.
        InsertDate = DateTime.Now;        
	    Description = "";
	    // Code is an int here but a string in BeaconAirbillTypeCode, so the same zero default is
	    // written differently.
	    Code = 0;
    }
}
}
