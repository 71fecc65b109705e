namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// Stores an item (or singleton helper flag)
    /// to represent a Dictionary based name/value pair.
    /// Primarily exists to store things like the MAIN WINDOW that can be
    /// outside the Prism Data Region Manager and the Unity Dependency Container
    /// </summary>
    public interface IGlobalDataStore
    {

        bool ItemExists(string key);

        /// <summary>
        /// Toggles a boolean flag stored under the key and returns the resulting value.
        /// </summary>
        bool FlipSingletonBool(string key);

        /// <summary>
        /// Returns the counter value after incrementing the one stored under the key.
        /// </summary>
        int IncrementCounter(string key);

        bool RemoveItem(string key);

        void AddItem(string key, object o);

        void UpdateItem(string key, object o);

        void ClearStore();

        System.Type GetItemType(string key);

        object GetItem(string key);

        int ItemCount { get; }
    }
}
