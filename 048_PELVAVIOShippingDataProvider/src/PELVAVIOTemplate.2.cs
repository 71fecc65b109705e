using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace PELVAVIO.Shipping.DataProvider
{
    ///<summary>
    /// Represents a shipment template
    ///</summary>
    public partial class PELVAVIOTemplate : BaseSecuredItem
    {

        ///<summary>
        /// The template ID
        ///</summary>
        [Key]
        [Required ]
        public int ID { get; set; }


        ///<summary>
        ///Name of the Template
        ///</summary>
        [Required]
        [MaxLength(40)]
        [MinLength(3)]
        public string Name { get; set; }


        ///<summary>
        ///Contact name.
        ///</summary>
        [MaxLength(40)]
        public string Contact { get; set; }


        ///<summary>
        ///Company name.
        ///</summary>
        [MaxLength(40)]
        public string Company { get; set; }


        ///<summary>
        ///Address line 1.
        ///</summary>
        [Required]
        [MaxLength(40)]
        public string Address1 { get; set; }


        ///<summary>
        ///Address city.
        ///</summary>
        [Required]
        [MaxLength(40)]
        public string City { get; set; }

        ///<summary>
        ///Address country.
        ///</summary>
        [Required]
        [MaxLength(3)]
        public string Country { get; set; }


        ///<summary>
        ///Reference.
        ///</summary>
        [MaxLength(40)]
        public string Reference { get; set; }


        ///<summary>
        ///XML of the template
        ///</summary>
        [Required]
        [MaxLength]
        [Column(TypeName = "ntext")]
        public string TemplateXML { get; set; }
    }
}
