using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects.Shipping;
using Unity;
namespace PriraVik.Desktop.Shipping.Models
{
    /// <summary>The criteria of the hold file search on the shipping screen.</summary>
    public class HoldFileSearch : BaseModel
    {
        private readonly IUnityContainer _container;
        private readonly IEventAggregator _eventaggregator;

        public HoldFileSearch(IUnityContainer container, IEventAggregator eventaggregator)
        {
            _container = container;
            _eventaggregator = eventaggregator;
        }
    }
}
