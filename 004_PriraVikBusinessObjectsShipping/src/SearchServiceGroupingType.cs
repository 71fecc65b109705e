using System;
using System.ComponentModel;
using System.Linq;

namespace PriraVik.BusinessObjects.Shipping
{
	#region Class Enum SearchServiceGroupingType
	/// <summary>
	/// Defines Enumeration SearchServiceGroupingType.
	/// </summary>
	/// <remarks>
	/// This Enum can be uses list PRIRAVIK_SERVICE_GROUPING from PriraVikShipping dataBase.It can be use for many scenarios you need Service Grouping
	/// </remarks>
	public enum SearchServiceGroupingType
	{
		#region Repository related attributes,  Member Description
		/// <summary>
		/// SearchGroupingType All
		/// </summary>
		[Description("All Shipments")]
		#endregion Member Description
		All = 0,
		#region Repository related attributes,  Member Description
		/// <summary>
		/// SearchGroupingType Domestic
		/// </summary>
		[Description("Domestic Express")]
		#endregion Member Description
		DomesticExpress,
		#region Repository related attributes,  Member Description
		/// <summary>
		/// SearchGroupingType DomesticGround
		/// </summary>
		[Description("Domestic Ground")]
		#endregion Member Description
		DomesticGround,
		#region Repository related attributes,  Member Description
		/// <summary>
		/// SearchGroupingType International
		/// </summary>
		[Description("International")]
		#endregion Member Description
		International,
		#region Repository related attributes,  Member Description
		/// <summary>
		/// SearchGroupingType International Ground
		/// </summary>
		[Description("International Ground")]
		#endregion Member Description
		InternationalGround,
		#region Repository related attributes,  Member Description
		/// <summary>
		/// SearchGroupingType International Express
		/// </summary>
		[Description("International Express")]
		#endregion Member Description
		InternationalExpress,
		#region Repository related attributes,  Member Description
		/// <summary>
		/// SearchGroupingType Direct Distribution
		/// </summary>
		[Description("Direct Distribution")]
		#endregion Member Description
		DirectDistribution,
		#region Repository related attributes,  Member Description
		/// <summary>
		/// SearchGroupingType Direct Distribution Master
		/// </summary>
		[Description("Master Direct Distribution")]
		#endregion Member Description
		DirectDistributionMaster,
		#region Repository related attributes,  Member Description
		/// <summary>
		/// SearchGroupingType Returns
		/// </summary>
		[Description("Returns")]
		#endregion Member Description
		Returns,
		#region Repository related attributes,  Member Description
		/// <summary>
		/// SearchGroupingType Returns Call Tags
		/// </summary>
		[Description("Call Tags")]
		#endregion Member Description
		ReturnsCallTags,
		#region Repository related attributes,  Member Description
		/// <summary>
		/// SearchGroupingType Returns Email Labels
		/// </summary>
		[Description("Online Return Labels")]
		#endregion Member Description
		ReturnsEmailLabels,
		#region Repository related attributes,  Member Description
		/// <summary>
		/// SearchGroupingType Returns Printed Labels
		/// </summary>
		[Description("Return Printed Labels")]
		#endregion Member Description
		ReturnsPrintedLabels,
		#region Repository related attributes,  Member Description
		/// <summary>
		/// SearchGroupingType SmartPost
		/// </summary>
		[Description("SmartPost")]
		#endregion Member Description
		SmartPost,
		#region Repository related attributes,  Member Description
		/// <summary>
		/// SearchGroupingType Freight
		/// </summary>
		[Description("PriraVik Freight")]
		#endregion Member Description
		Freight,
		#region Repository related attributes,  Member Description
		/// <summary>
		/// SearchGroupingType International Mail
		/// </summary>
		[Description("PriraVik International Mail")]
		#endregion Member Description
		FIMS,
        // Names that the shipping SQL provider (027) uses; no member of this enum stands for them yet.
        [Description("All Shipments")]
        AllTypesAndRates = All,
        DomesticAIrServices = 16,
        DomesticExpressFreight = 17,
        DomesticServices = 18,
        FluidServices = 19,
        InternationalAirServices = 20,
        InternationalEconomyServices = 21,
        InternationalGroundServices = 22,
        InternationalServices = 23,
        SeaPriraVikENvelopes = 24,
        SeaPriraVikPaks = 25,
        SeaPriraVikTubes = 26,
        SeaServices = 27,
    }
	#endregion
}
