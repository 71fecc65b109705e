using PriraVik.Data.SQLProvider;
using PriraVik.Database.BaseDBContext;
using System.Data.Common;
using System.Data.Entity;

namespace PELVAVIO.Shipping.DataProvider
{      
    ///<summary>
/// The table entities for the Template Table
///</summary>
    public class PELVAVIOTemplatesEntities : BaseContext<PELVAVIOTemplatesEntities>
    {        
        ///<summary>
        ///The templates
        ///</summary>
        public DbSet<PELVAVIOTemplate> PELVAVIOTemplates { get; set; }

        ///<summary>
        ///Constructor for the PELVAVIOTemplatesEntities  
        ///</summary>
        ///<param name="con">The DbConnection object.</param>
        public PELVAVIOTemplatesEntities(DbConnection con) : base(con, true) { }
    }
}
