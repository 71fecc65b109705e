using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace PELVAVIO.Shipping.DataProvider
{
    ///<summary>
    /// Represents a stored shipment XML
    ///</summary>
    public class TNTXMLShipment
    {

        ///<summary>
        /// The ID
        ///</summary>
        [Key]
        public int ID { get; set; }

        ///<summary>
        ///XML of the shipment
        ///</summary>
        [Required]
        [MaxLength]
        [Column(TypeName = "ntext")]
        public string ShipmentXML { get; set; }

        ///<summary>
        ///Type of data being stored
        ///</summary>
        [Required]
        [MaxLength(20)]
        public string ShipmentType { get; set; }

    }
}
