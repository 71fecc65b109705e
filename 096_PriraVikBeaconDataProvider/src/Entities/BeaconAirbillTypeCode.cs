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

/// <summary>Provides AirbillTypeCode data structure that represents a row in the AirbillTypeCodes database table.</summary>
public class BeaconAirbillTypeCode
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
	public string Code { get; set; }

    /// <summary>Initializes a new instance of the <see cref="BeaconAirbillTypeCode"/> class.</summary>
    public BeaconAirbillTypeCode()
    {
        // Local machine time, taken when the object is built rather than when it is saved.
        InsertDate = DateTime.Now;        
	    Description = "";
	    // Code is a string here, unlike the int Code of BeaconChargeableCode, so new rows default
	    // to the text "0".
	    Code = "0";
    }
}
}
