using PriraVik.Desktop.LargeBatch.ViewModels;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.ViewModel;

namespace PriraVik.Desktop.LargeBatch.Events
{
#if OTHER_VERSION // a repeat of UpdateCount.cs, which is built (README)
    /// <summary>
    /// Holds a MainViewModel reference, which stays null unless the publisher sets it.
    /// </summary>
    public class UpdateCount
    {
        public MainViewModel callerName { get; set; }
    }
#endif
    public class UpdateCountEvent : CompositePresentationEvent<UpdateCount>
    {
    }
}
