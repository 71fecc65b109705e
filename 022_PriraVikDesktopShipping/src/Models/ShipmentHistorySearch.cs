using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;
using Unity;
using BaseModel = PriraVik.BusinessObjects.Shipping.BaseModel;
namespace PriraVik.Desktop.Shipping.Models
{
    /// <summary>
    /// The criteria of the shipment history search on the shipping screen, with the countries it
    /// offers and the one chosen.
    /// </summary>
    public class ShipmentHistorySearch : BaseModel
    {
        private readonly IUnityContainer _container;
        private readonly IEventAggregator _eventaggregator;
        private List<Country> _Countries = new List<Country>();
        private Country _Country;

        public ShipmentHistorySearch(IUnityContainer container, IEventAggregator eventaggregator)
        {
            _container = container;
            _eventaggregator = eventaggregator;
        }

        public List<Country> Countries { get { return _Countries; } set { _Countries = value; OnPropertyChanged("Countries"); } }
        public Country Country { get { return _Country; } set { _Country = value; OnPropertyChanged("Country"); } }

        /// <summary>What the history search text is looked for in, each once.</summary>
        public List<PriraVik.BusinessObjects.Shipping.SearchType> SearchTypes { get; } = System.Enum.GetValues(typeof(PriraVik.BusinessObjects.Shipping.SearchType))
            .Cast<PriraVik.BusinessObjects.Shipping.SearchType>().Where(k => k != PriraVik.BusinessObjects.Shipping.SearchType.None && !NotSearched.Contains(k)).Distinct().ToList();

        /// <summary>The types 027's shipment search has no case for: a search by them would return every shipment.</summary>
        private static readonly PriraVik.BusinessObjects.Shipping.SearchType[] NotSearched = { PriraVik.BusinessObjects.Shipping.SearchType.Account,
            PriraVik.BusinessObjects.Shipping.SearchType.ShipmentType, PriraVik.BusinessObjects.Shipping.SearchType.GroupID, PriraVik.BusinessObjects.Shipping.SearchType.UniqueID };
    }
}
