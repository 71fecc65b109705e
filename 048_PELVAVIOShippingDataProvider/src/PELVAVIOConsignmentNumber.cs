using System.ComponentModel.DataAnnotations;

namespace PELVAVIO.Shipping.DataProvider
{
    ///<summary>
    /// Represents the consignment number ranges
    ///</summary>
    public class PELVAVIOConsignmentNumber
    {

        ///<summary>
        /// The current consignment number
        ///</summary>
        [Key]
        public int Current { get; set; }

        /// <summary>
        /// All range bounds and Previous start at zero when a new instance is created.
        /// </summary>
        public int CurrentStart { get; set; }
        public int CurrentEnd { get; set; }
        public int FutureStart { get; set; }
        public int FutureEnd { get; set; }
        public int Previous { get; set; }

        ///<summary>
        ///Constructor to set defaults
        ///</summary>
        public PELVAVIOConsignmentNumber()
        {
            // Current is the key, so two unsaved default instances share key zero and cannot both
            // be inserted.
            Current = 0;
            CurrentStart = 0;
            CurrentEnd = 0;
            FutureStart = 0;
            FutureEnd = 0;
            Previous = 0;
        }
    }
}
