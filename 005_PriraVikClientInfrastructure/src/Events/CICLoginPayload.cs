/*
 * Holds the request and reply payloads used by the CIC login events.
 */
using System;
using System.ComponentModel.Composition;
using Unity;
using PriraVik.Client.Infrastructure.Modules;
using Microsoft.Practices.Prism.ViewModel;

namespace PriraVik.Client.Infrastructure.Events
{
    public class CICLoginRequestPayload
    {
        public string GUID { get; set; }
      

        /// <summary>
        /// Each request draws a new GUID, so requests built separately carry distinct identifiers.
        /// </summary>
        public CICLoginRequestPayload()
        { 
            GUID = Guid.NewGuid().ToString();
            
        }
    }

    public class CICLoginPayload
    {
        public string EmployeeID { get; set; }
        public bool ValidLogin { get; set; }
        public string LoginGUID { get; set; }

        public bool UserPassword { get; set; }
        /// <summary>
        /// Starts with ValidLogin and UserPassword false and both IDs empty until a handler fills
        /// them in.
        /// </summary>
        public CICLoginPayload()
        {
            EmployeeID = "";
            ValidLogin = false;
            LoginGUID = "";
            UserPassword = false;
        }
    }

}
