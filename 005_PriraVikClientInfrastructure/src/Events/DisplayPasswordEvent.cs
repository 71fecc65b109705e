/*
 * Declares two Prism events and their payloads: one carries a password prompt, the other a valid
 * or invalid result. Both payloads carry a GUID string, but only the prompt payload generates one;
 * the result payload starts with an empty GUID that its publisher has to assign.
 */
using System;
using Microsoft.Practices.Prism.Events;
using System.Security;

namespace PriraVik.Client.Infrastructure.Events
    {
    public class DisplayPasswordEvent : CompositePresentationEvent<DisplayPasswordPayload> 
        {
        public DisplayPasswordEvent() { }
        }

    public class PasswordValidInvalidEvent : CompositePresentationEvent<PasswordValidPayload> 
        {
        public PasswordValidInvalidEvent() { }
        }

    public class DisplayPasswordPayload
        {
        #region Properties
        #region Password
        /// <summary>
        /// Property Password
        /// </summary>
        public SecureString Password { get; set; }
        #endregion


        #region GUID
        /// <summary>
        /// Property GUID
        /// </summary>
        public string GUID { get; set; }
        #endregion
        #region DisplayText
        /// <summary>
        /// Property DisplayText
        /// </summary>
        public string DisplayText { get; set; }
        #endregion
        #region DisplayTitle
        /// <summary>
        /// Property DisplayTitle
        /// </summary>
        public string DisplayTitle { get; set; }
        #endregion
        #endregion

        public DisplayPasswordPayload()
            {
            // A fresh, empty SecureString, so Password is never null on a new payload and
            // characters can be appended straight away.
            Password = new SecureString();
            // Each construction makes a new GUID string, so two prompt payloads never share an
            // identifier unless one is overwritten.
            GUID = System.Guid.NewGuid().ToString();
            DisplayText = "Enter Password";
            DisplayTitle = "Enter Password";
        }
    }

    public class PasswordValidPayload
    {
        #region Properties
        #region IsValid
        /// <summary>
        /// Property IsValid
        /// </summary>
        public bool IsValid { get; set; }
        #endregion
        #region GUID
        /// <summary>
        /// Property GUID
        /// </summary>
        public string GUID { get; set; }
        #endregion
        #endregion

        public PasswordValidPayload()
        {
            // Starts as invalid with an empty GUID; a publisher that sets neither sends a result
            // that matches no prompt GUID.
            IsValid = false;
            GUID = "";
        }
    }
}
