using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using PriraVik.Data.SQLProvider;

namespace PELVAVIO.Shipping.DataProvider
{
    ///<summary>
    /// Represents an article
    ///</summary>
    public class PELVAVIOArticle : BaseSecuredItem
    {

        ///<summary>
        /// The article ID
        ///</summary>
        [Key]
        public int ID { get; set; }


        ///<summary>
        ///Code of the article
        ///</summary>
        [Required]
        [MaxLength(10)]
        public string Code { get; set; }


        ///<summary>
        ///InvoiceDescription1.
        ///</summary>
        [MaxLength(78)]
        public string InvoiceDescription1 { get; set; }


        ///<summary>
        ///InvoiceDescription2.
        ///</summary>
        [MaxLength(78)]
        public string InvoiceDescription2 { get; set; }

        ///<summary>
        ///InvoiceDescription3.
        ///</summary>
        [MaxLength(78)]
        public string InvoiceDescription3 { get; set; }


        ///<summary>
        ///UNNumber.
        ///</summary>
        [MaxLength(4)]
        public string UNNumber { get; set; }


        ///<summary>
        ///PackingGroup.
        ///</summary>
        [MaxLength(5)]
        public string PackingGroup { get; set; }



        ///<summary>
        ///Commodity ID.
        ///</summary>
        public int CommodityID { get; set; }

        ///<summary>
        ///Relation to the Commodity Entity
        ///</summary>
        [ForeignKey("CommodityID")]
        public Commodity Commodity { get; set; }

    }
}
