/*
 * Payload for the font change events that pairs a process GUID string with a Fontz value. The
 * constructor fills both fields, so neither is null on a new instance.
 */
using System;
using PriraVik.BusinessObjects;
using System.Drawing;

namespace PriraVik.Client.Infrastructure.Events
{
    public class FontEvent 
    {
        #region Variables

        #endregion

        #region Properties
        #region ProcesGUID
        /// <summary>
        /// Property ProcesGUID
        /// </summary>
        public String ProcesGUID { get; set; }
        #endregion
        #region Font
        /// <summary>
        /// Property Font
        /// </summary>
        public Fontz Font { get; set; }
        #endregion
        #endregion
        #region Constructors

        /// <summary>
        /// Default constructor for FontEvent.
        /// </summary>
        public FontEvent()
        {
            // A new GUID per instance, so each FontEvent carries its own ProcesGUID unless a
            // publisher copies one over from another payload.
            ProcesGUID = System.Guid.NewGuid().ToString();
            Font = new Fontz();
        }

        

        #endregion

        #region Methods

        #endregion
    }

    

}
