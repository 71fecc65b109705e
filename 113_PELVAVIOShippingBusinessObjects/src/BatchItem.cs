/*
 * Plain holder for two integer IDs, a description and a type GUID string, which the empty
 * constructor leaves at 0 and null.
 */
namespace PELVAVIO.Shipping.BusinessObjects
{


    public class BatchItem
    {
        #region Properties
        public int ParentID { get; set; }
        public int DatabaseID { get; set; }
        public string Description { get; set; }
        public string TypeGUID { get; set; }
        #endregion 


        #region Constructors

        public BatchItem()
        {

        }
        #endregion

    }


}
