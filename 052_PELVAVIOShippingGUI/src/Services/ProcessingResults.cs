using System;
using System.Linq;
using PELVAVIO.Shipping.BusinessObjects;

namespace PELVAVIO.Shipping.GUI.Services
{
    /// <summary>
    ///  This class represents the results of a shipping
    /// </summary>
    public class ProcessingResults
    {
        /// <summary>
        /// set to true if there was an error
        /// </summary>
        public bool Error { get; set; }

        /// <summary>
        /// setting to true means that while validation
        /// occurred, it did not pass.
        /// 
        /// if we are also error then
        /// it was due to an issue while validating
        /// </summary>
        public bool ValidationFailed { get; set; }

        /// <summary>
        /// what was the error text
        /// </summary>
        public string ErrorMesssage { get; set; }

        /// <summary>
        /// if the cancellation was made by link integration
        /// </summary>
        public bool CanceledByLinkIntegration { get; set; }

        /// <summary>
        /// if the cancellation was made in a timeout
        /// </summary>
        public bool CanceledBecauseOfTimeOut { get; set; }

        /// <summary>
        /// the reply back from the web server
        /// </summary>
        public ShipmentReply Reply { get; set; }

        /// <summary>
        /// regular constructor
        /// </summary>
        public ProcessingResults()
        {
            Error = false;
            CanceledByLinkIntegration = false;
            ErrorMesssage = "";
            CanceledBecauseOfTimeOut = false;
            ValidationFailed = false;
            // Reply starts as an empty object, not null, so callers can read it even when no
            // server reply was stored.
            Reply = new ShipmentReply();
        }

        /// <summary>
        /// this method is for appending to the error message
        /// that we have.
        /// </summary>
        /// <param name="str"></param>
        public void AppendError(string str)
        {
            // Null or empty text is ignored, so no blank lines are added to the message.
            if(string.IsNullOrEmpty(str)) return;

            // The first message is stored as is, and later ones go on new lines. For example, "A"
            // then "B" gives "A", a newline, then "B", with no leading newline.
            if(string.IsNullOrEmpty(ErrorMesssage))
                ErrorMesssage = str;
            else ErrorMesssage += Environment.NewLine + str;
        }
    }
}
