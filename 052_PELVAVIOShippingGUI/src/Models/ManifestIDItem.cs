/*
 * A manifest ID paired with a selection flag, which starts as an empty ID and unselected.
 */
using PELVAVIO.Shipping.BusinessObjects;

namespace PELVAVIO.Shipping.GUI.Models
{
    public class ManifestIDItem 
    {
        public string ManifestID { get; set; }

        public bool IsSelected { get; set; }

        public ManifestIDItem() {
            this.ManifestID = "";
            this.IsSelected = false;
        }
    }
}
