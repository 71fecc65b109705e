namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// Interface to allow non-WPF projects to notify infrastructure
    /// that a new view has been registered; meant to be used
    /// to audit what is being loaded and registered with the 
    /// DataRegionManager
    /// </summary>
    public interface IRegisteredViews
    {
        RegisteredView[] Views { get; }

        void Add(RegisteredView rc);
    }
}
