using PriraVik.Database.BaseDBContext;
using System.Data.Common;
using System.Data.Entity;

namespace PELVAVIO.Shipping.DataProvider
{
    ///<summary>
    /// The table entities for the machine IDs
    ///</summary>
    public class PELVAVIOUniqueMachineIDEntity : BaseContext<PELVAVIOUniqueMachineIDEntity>
    {
        ///<summary>
        ///The machine IDs
        ///</summary>
        public DbSet<PELVAVIOUniqueMachineID> PELVAVIOUniqueMachineIDs { get; set; }

        ///<summary>
        ///Constructor for the PELVAVIOUniqueMachineIDEntity  
        ///</summary>
        ///<param name="con">The DbConnection object.</param>
        public PELVAVIOUniqueMachineIDEntity(DbConnection con) : base(con, true) { }
    }
}
