/*
 * Writes business records through data providers taken from a Unity container, one method per
 * record type. Each call resolves its provider again and passes the wrapped inner item, such as
 * BoxItem or AddressBookItem, to Insert with two null arguments. WebService and Sender hand back
 * the int that Insert returns, while the other three ignore any result.
 */
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Rating.BusinessObjects;
using Unity;

namespace PriraVik.MIBEVIO.BusinessObjects.Models
{
    public class Databases
    {
        private IUnityContainer _Container;
        
        /// <summary>
        /// Every provider interface used below must be registered in this container, or Resolve
        /// throws when the matching method runs.
        /// </summary>
        public Databases(IUnityContainer container)
        {
            _Container = container;
        }

        public void Account(ThirdParty tp)
        {
            IThirdPartyAccountProvider tppro = _Container.Resolve<IThirdPartyAccountProvider>();
            tppro.Insert(tp.Account, null, null);
        }

        public void Dimensions(Box bx)
        {
            IBoxProvider bxpro = _Container.Resolve<IBoxProvider>();
            bxpro.Insert(bx.BoxItem, null, null);
        }

        public void AddressBook(AddressBook ab)
        {
            IAddressBookProvider abpro = _Container.Resolve<IAddressBookProvider>();
            abpro.Insert(ab.AddressBookItem, null, null);
        }
        public int WebService(WebService ws)
        {
            IWebServiceAccountProvider wspro = _Container.Resolve<IWebServiceAccountProvider>();
            int webResult = wspro.Insert(ws.dbCred, null, null);
            return webResult;
        }

        public int Sender(Sender sd)
        {
            ISenderProvider senderPro = _Container.Resolve<ISenderProvider>();
            int senderResult = senderPro.Insert(sd.sender, null, null);
            return senderResult;
        }
    }
}
