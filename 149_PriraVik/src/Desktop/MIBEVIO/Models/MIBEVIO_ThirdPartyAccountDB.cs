/*
 * Pairs a name with an account string, and the constructor starts both as empty strings so neither
 * is null unless a caller assigns null.
 */
namespace PriraVik.Desktop.MIBEVIO.Models
{
    public class MIBEVIO_ThirdPartyAccountDB : BaseModel
    {
        private string _Name;

        private string _Account;

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }


        public string Account
        {
            get { return _Account; }
            set { _Account = value; }
        }

        public MIBEVIO_ThirdPartyAccountDB()
        {
            Name = string.Empty;
            Account = string.Empty;
        }
    }
}
