using PriraVik.Database.BaseDBContext;
using System.Data.Common;
using System.Data.Entity;

namespace PELVAVIO.Shipping.DataProvider
{
    ///<summary>
    /// The table entities for the consignment numbers
    ///</summary>
    public class PELVAVIOConsignmentNumberEntity : BaseContext<PELVAVIOConsignmentNumberEntity>
    {
        ///<summary>
        ///The consignment numbers
        ///</summary>
        public DbSet<PELVAVIOConsignmentNumber> PELVAVIOConsignmentNumber { get; set; }

        ///<summary>
        ///Constructor for the PELVAVIOConsignmentNumberEntity  
        ///</summary>
        ///<param name="con">The DbConnection object.</param>
        public PELVAVIOConsignmentNumberEntity(DbConnection con) : base(con, true) { }
    }
}
