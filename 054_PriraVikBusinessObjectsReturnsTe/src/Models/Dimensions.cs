/*
 * Holds optional height, length and width; all start null, meaning no value is set, where the
 * other models start their numbers at zero.
 */
using System.ComponentModel;

namespace PriraVik.BusinessObjects.ReturnsTechnology.Models
{
    public class Dimensions
    {
        [Description("Height")]
        public double? height { get; set; }
        [Description("Length")]
        public double? length { get; set; }
        [Description("Width")]
        public double? width { get; set; }

        public Dimensions()
        {
            height = null;
            length = null;
            width = null;
        }
    }
}
