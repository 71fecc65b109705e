/*
 * Holds two bindable focus flags for the commodity screen, CommodityID and CommodityAddNew, and
 * each raises a change notice when set. The constructor calls Clear, which resets only
 * CommodityID, and then sets CommodityAddNew to false itself.
 */
namespace PriraVik.Desktop.Rating.Models
{
    public class CommodityScreenFocus : BaseModel
    {
        bool _CommodityID = false;

        public CommodityScreenFocus()
        {
            Clear();
            CommodityAddNew = false;
        }

        public bool CommodityID
        {
            set
            {
                _CommodityID = value;
                OnPropertyChanged("CommodityID");
            }
            get { return _CommodityID; }
        }

        bool _CommodityAddNew = false;

        public bool CommodityAddNew
        {
            set
            {
                _CommodityAddNew = value;
                OnPropertyChanged("CommodityAddNew");
            }

            get { return _CommodityAddNew; }
        }

        public void Clear()
        {
            CommodityID = false;
        }
    }
}
