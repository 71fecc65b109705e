/*
 * Describes an upload target with a name, description and unique ID. Upload and Test take settings
 * as a string-to-object dictionary, and Container is settable so it can be assigned after
 * construction.
 */
using Unity;
using System.Collections.Generic;

namespace PELVAVIO.Shipping.BusinessObjects.Services
{
    public interface IDropProvider
    {
        string Description { get; }
        string Name { get; }
        string UniqueID { get; }               
        IUnityContainer Container { get; set; }        
        DropProviderUploadStatus Upload(EDIUploadParameters parameters, Dictionary<string, object> Settings);
        DropProviderUploadStatus Test(Dictionary<string, object> Settings);
        List<DropProviderSetting> SettingsItems { get; }        
    }
}
