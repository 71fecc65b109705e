using System.ComponentModel.DataAnnotations;

namespace PELVAVIO.Shipping.DataProvider
{

    ///<summary>
    /// Represents a unique machine ID
    ///</summary>
    public class PELVAVIOUniqueMachineID
    {

        ///<summary>
        /// The machine ID
        ///</summary>
        [Key]
        [Required]
        public int ID { get; set; }


        ///<summary>
        /// Machine name
        ///</summary>
        [Required]
        [MaxLength(255)]
        [MinLength(1)]
        public string MachineName { get; set; }

    }
}
