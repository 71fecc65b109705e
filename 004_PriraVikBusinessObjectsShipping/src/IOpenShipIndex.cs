/*
 * Contract for an index that can be incremented, saved, loaded, reset and set, with checks for
 * whether a new index is needed; its path and container parameters are optional.
 */
using Unity;

namespace PriraVik.BusinessObjects.Shipping
{
    public interface IOpenShipIndex
    {
        bool Increment();
        string OpenShipIndex { get;}
        int DatabaseID { get; }
        void Save(string path = "");
        void Load(string path = "",IUnityContainer container = null);
        void Reset(int i);
        bool PreviouslyCreated(string path = "");
        bool NewIndexNeededSoon();
        bool NewIndexNeeded();
        void Set(int database, int index1, int index2);
    }

    /// <summary>
    /// Create is 0 and Confirm is 1.
    /// </summary>
    public enum IPDRequestType
    {
        Create,
        Confirm
    }
    
}
