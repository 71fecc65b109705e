using PriraVik.BusinessObjects;
using System.ComponentModel;

namespace PELVAVIO.Shipping.BusinessObjects.Models
{
    public class PELVAVIOBoxItem : BoxItem
    {

        /// <summary>
        /// Returns a display string suitable for showing in a grid or other display object, where a descriptive element needs to be dispalyed first with the value comming after
        /// </summary>
        [Description("Display Code First")]
        public string DisplayCodeFirst
        {
            get
            {
                // This shows Code and then ID, for example code "A1" and ID "Box" give "A1 - Box".
                return Code + " - " + ID;
            }
        }

        /// <summary>
        /// Returns a display string suitable for showing in a grid or other display object, where a value element needs to be displayed first with the descriptive element comming after
        /// </summary>
        [Description("Display Description First")]
        public string DisplayDescriptionFirst
        {
            get
            {
                // This shows ID and then Code, the reverse of DisplayCodeFirst, for example "Box -
                // A1".
                return ID + " - " + Code;
            }
        }


        public PELVAVIOBoxItem()
            : base()
        {
        }

        /// <summary>
        /// Constructor that copies a BoxItem into the new PELVAVIOBoxItem
        /// </summary>
        /// <param name="b">Boxitem to be copied</param>
        public PELVAVIOBoxItem(BoxItem b)
        {
            // Only the properties listed here are copied from b. A null b throws, and any other
            // BoxItem state keeps its default.
            Code = b.Code;
            this.DatabaseID = b.DatabaseID;
            this.DeclaredValue = b.DeclaredValue;
            this.GroupID = b.GroupID;
            this.Height = b.Height;
            this.ID = b.ID;
            this.Length = b.Length;
            this.Units = b.Units;
            this.UserID = b.UserID;
            this.Volume = b.Volume;
            this.Weight = b.Weight;
            this.Width = b.Width;
        }

    }
}
