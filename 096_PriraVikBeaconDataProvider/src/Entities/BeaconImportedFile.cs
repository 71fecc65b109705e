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

/// <summary>Provides BeaconImportedFile data structure that represents a row in the BeaconImportedFiles database table.</summary>
public class BeaconImportedFile
{
    /// <summary>Gets or sets the id.</summary>
    /// <value>The id.</value>
    [Key, Required]
    public int ID { get; set; }

	/// <summary>Gets or sets the file path.</summary>
	/// <value>The file path.</value>
	[Required, MaxLength(400)]
	public string FilePath { get; set; }

	/// <summary>Gets or sets the import date.</summary>
	/// <value>The import date.</value>
	[Required]
	public DateTime ImportDate { get; set; }

    /// <summary>Initializes a new instance of the <see cref="BeaconImportedFile"/> class.</summary>
    public BeaconImportedFile()
    {
	    // The column is required and holds at most 400 characters; this default only keeps the
	    // property non-null until a path is assigned.
	    FilePath = "";
	    // Local time when the object is created, not when it is saved.
	    ImportDate = DateTime.Now;
    }
}
}
