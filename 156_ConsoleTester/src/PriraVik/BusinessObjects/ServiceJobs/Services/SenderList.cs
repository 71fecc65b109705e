using System.Collections.Generic;
using System.Linq;
using PriraVik.BusinessObjects.Common;

namespace PriraVik.BusinessObjects.ServiceJobs.Services
{
    /// <summary>
    /// Class to retrive an array of sender objects
    /// </summary>
    public class SenderList:ISenderList
    {
        /// <summary>
        /// Always an empty array; a new one is made on each read.
        /// </summary>
        public Sender[] Senders
        {
            get 
            {
                List<Sender> result = new List<Sender>();               
                return result.ToArray();
            }
        }
      
    }
}
