using System.Collections.Generic;
using PriraVik.BusinessObjects;

namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// Keeps its own copies of meter credentials so later changes to the caller's objects do not
    /// reach this list.
    /// </summary>
    public class FSMCafeAccounts : IFSMCafeAccounts
    {
        // Don't call me directly. I only exist as a backing store for IFSMCafeAccounts.Credentials !!
        private List<CafeMeter> _Credentials;
        public List<CafeMeter> Credentials
        {
            get { return _Credentials; }  // Public consumers can access this information, but you can't set it directly.
        }

        public FSMCafeAccounts()
        {
            _Credentials = new List<CafeMeter>();
        }

        public void SetCredentials(List<CafeMeter> c)
        {
            //Clears credential in preparation to adding a new set
            if (_Credentials == null)
                _Credentials = new List<CafeMeter>();
            // Replaces rather than merges; any earlier credentials are lost. A null list or a null
            // entry throws partway, after the old ones are already cleared.
            _Credentials.Clear();

            foreach (CafeMeter c2 in c)
            {
                // Each entry is cloned so callers cannot change stored credentials through their
                // own references.
                _Credentials.Add((CafeMeter)c2.Clone());
            }
        }

        public void Add(CafeMeter c)
        {
            _Credentials.Add((CafeMeter)c.Clone());
        }
        
    }
}
