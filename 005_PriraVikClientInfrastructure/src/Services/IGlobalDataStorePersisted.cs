namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// Stores an item (Persisted Version)
    /// to represent a Dictionary based name/value pair.
    /// Primarily exists to store things like the MAIN WINDOW that can be
    /// outside the Prism Data Region Manager and the Unity Dependency Container
    /// </summary>
    public interface IGlobalDataStorePersisted
    {

        bool ItemExists(string key);

        bool RemoveItem(string key);

        void AddItem(string key, object o);

        void UpdateItem(string key, object o);

        void ClearStore();

        System.Type GetItemType(string key);

        object GetItem(string key);

        int ItemCount { get; }
    }
}
