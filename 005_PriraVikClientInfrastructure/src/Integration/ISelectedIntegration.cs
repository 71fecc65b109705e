/*
 * Holds the integration the user has selected, with its GUID, name and object and whether it is a
 * wizard and enabled. IsIntegrationEnabled is read-only, while the other flags and names are
 * settable. Reading and saving objects both take an IntegrationTypeID.
 */
namespace PriraVik.Client.Infrastructure.Integration
{
    #region namespaces

    using System.Collections.Generic;

    using Unity;
    #endregion

    /// <summary>
    /// Helper to contain user selected integration.
    /// </summary>
    public interface ISelectedIntegration
    {
        string GUID { get; set; }
        object Integration { get; set; }
        string Name { get; set; }
        bool IsIntegrationEnabled { get; }
        bool IsWizard { get; set; }   

         object GetObject(string ID, string IntegrationTypeID);
         List<object> GetObjects(string ID, string IntegrationTypeID);
         IUnityContainer Container { get; set; }
         void SaveObject(object toSave, string IntegrationTypeID);

         IIntegrationEvent[] Events { get; set; }

    }

   
 
    
}
