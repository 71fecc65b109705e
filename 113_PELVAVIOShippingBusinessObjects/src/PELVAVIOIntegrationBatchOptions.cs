/*
 * Holds the print choice for an integration batch, defaulting to Print, and raises a change notice
 * through BaseModel each time it is set.
 */
namespace PELVAVIO.Shipping.BusinessObjects
{

    using System.ComponentModel;

    public class PELVAVIOIntegrationBatchOptions : BaseModel
    {
        #region Private properties
        private PELVAVIOBatchPrintType _PrintMethod;
        #endregion

        #region Constructor
        public PELVAVIOIntegrationBatchOptions()
        {
            // Going through the property rather than the field means a PrintMethod change notice
            // is already raised while the object is being built.
            this.PrintMethod = PELVAVIOBatchPrintType.Print;
        }
        #endregion

        #region Properties

        [Description("Print / Print Later")]
        public PELVAVIOBatchPrintType PrintMethod
        {
            get
            {
                return _PrintMethod;
            }
            set
            {
                _PrintMethod = value;
                OnPropertyChanged("PrintMethod");
            }
        }
        #endregion
    }
}
