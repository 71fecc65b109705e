/*
 * Serializable settings for a save-object action that carry only an integration unique ID, which
 * is empty on construction.
 */
namespace PriraVik.Integration.Business.Action
{
    [System.Serializable]
    public class SaveObjectActionSettings
    {
        public string IntegrationUniqueID { get; set; }

        public SaveObjectActionSettings()
        {
            this.IntegrationUniqueID = "";
        }
                
    }
}
