using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace PriraVik.Data.SQLProvider
{
    /// <summary>
    /// The sender reads: one sender, and the senders a user sees (shared, own and group senders),
    /// each with its addresses, extended information and additional accounts.
    /// </summary>
    public partial class SenderProvider
    {
        /// <summary>
        /// Throws unless exactly one row has this ID.
        /// </summary>
        public PriraVik.BusinessObjects.Sender Get(int id)
        {
            using (SenderEntities db = new SenderEntities(Connection))
            {
                List<Sender> rows = Senders(db).Where(a => a.ID == id).ToList();
                if (rows.Count != 1)
                    throw new Exception("A unique sender was not returned from the database.");
                return Format(db, rows[0], rows[0].UserID, rows[0].GroupID);
            }
        }

        /// <summary>
        /// Shared senders, the user's own senders and the senders of the given groups, each once,
        /// sorted by name.
        /// </summary>
        public List<PriraVik.BusinessObjects.Sender> Get(int? User, List<int> Groups, bool returnGlobals)
        {
            var result = new List<PriraVik.BusinessObjects.Sender>();
            using (SenderEntities db = new SenderEntities(Connection))
            {
                if (returnGlobals)
                {
                    foreach (var a in Senders(db).Where(a => a.UserID == null && a.GroupID == null).ToList())
                        if (result.Count(k => k.DatabaseID == a.ID) < 1) result.Add(Format(db, a, null, null));
                }
                if (User != null && User.Value > -1)
                {
                    foreach (var a in Senders(db).Where(a => a.UserID == User.Value && a.GroupID == null).ToList())
                        if (result.Count(k => k.DatabaseID == a.ID) < 1) result.Add(Format(db, a, User, null));
                }
                if (Groups != null && Groups.Count > 0)
                {
                    foreach (var a in Senders(db).Where(a => a.UserID == null && a.GroupID != null && Groups.Contains(a.GroupID.Value)).ToList())
                        if (result.Count(k => k.DatabaseID == a.ID) < 1) result.Add(Format(db, a, null, a.GroupID));
                }
            }
            return result.OrderBy(k => k.Name).ToList();
        }

        private static IQueryable<Sender> Senders(SenderEntities db)
        {
            return db.Senders.Include("Address").Include("AlternateAddress");
        }

        private PriraVik.BusinessObjects.Sender Format(SenderEntities db, Sender a, int? user, int? group)
        {
            List<SenderAdditionalInformation> keyed = db.SenderAdditionalInformation.Where(k => k.SenderID == a.ID).ToList();
            List<AdditionalAccount> accounts = db.AdditionalAccounts.Include("BillingAddress").Include("ShippingAddress").Where(k => k.SenderID == a.ID).ToList();
            return FormatItem(a, user, group, "", keyed, accounts);
        }
    }
}
