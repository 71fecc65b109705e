/*
 * Serves as a base reply that carries an error flag and a list of messages. The constructor starts
 * with no error and an empty list. CloneObject copies the flag and rebuilds the list with a clone
 * of each message.
 */
using System;
using System.Collections.Generic;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// Base for Replies
    /// </summary>
    [Serializable]
    public class GeneralReply : ICloneable
    {
        private List<Message> _Messages;
        private bool _Error;
        #region Accessors
        public List<Message> Messages
        {
            get
            {
                return _Messages;
            }
            set
            {
                _Messages = value;
            }
        }
        public bool Error
        {
            get
            {
                return _Error;
            }
            set
            {
                _Error = value;
            }
        }
        #endregion

        public GeneralReply()
        {
            this.Error = false;
            // An empty starting list lets callers add to Messages and loop over it without a null
            // check.
            this.Messages = new List<Message>();
        }

        #region ICloneable Members

        public GeneralReply CloneObject()
        {
            GeneralReply G = new GeneralReply();
            G.Error = this.Error;
            // A new list of cloned messages means edits to the copy's list leave the source
            // untouched. A null Messages list would throw NullReferenceException in the loop.
            G.Messages = new List<Message>();
            foreach (Message M in Messages) G.Messages.Add(M.CloneObject());
            return G;
        }

        public object Clone()
        {
            return this.CloneObject();
        }

        #endregion
    }
}
