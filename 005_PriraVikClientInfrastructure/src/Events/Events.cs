/*
 * Declares the Prism events used for message-center traffic and the payload classes they carry.
 * Publishers and subscribers reach each event through Prism's event aggregator by its type, so the
 * class itself identifies the channel and needs no members. Adding a message sends a Message, an
 * action sends a MessageCenterActionPayload and an acknowledgement sends a
 * MessageCenterAcknowledgementPayload. The payload constructors give strings and objects defaults,
 * leaving only the two nullable IDs null.
 */
using System;

using Microsoft.Practices.Prism.Events;

using PriraVik.Client.Infrastructure.MessageCenter; 

namespace PriraVik.Client.Infrastructure.Events
{
    public class MessageCenterAddEvent : CompositePresentationEvent<Message>
    {
        public MessageCenterAddEvent()
            : base()
        { }
    }

    public class MessageCenterActionEvent : CompositePresentationEvent<MessageCenterActionPayload>
    { }

    public class MessageCenterAcknowledgementEvent : CompositePresentationEvent<MessageCenterAcknowledgementPayload>
    { }

    public class MessageCenterAcknowledgementPayload
    {
        #region Private Members

        private string _MessageID;
        /// <summary>
        /// Both IDs are nullable, so an unset ID stays distinct from zero.
        /// </summary>
        private int? _MessageDatabaseID;
        private string _AcknowledgementName;
        private int? _AcknowledgementID;
        /// <summary>
        /// Starts as MessageAcknowledgementType.None.
        /// </summary>
        private MessageAcknowledgementType _AcknowledgementType;

        #endregion

        #region Construction

        /// <summary>
        /// Default constructor
        /// </summary>
        public MessageCenterAcknowledgementPayload()
        {
            _MessageDatabaseID = null;
            _MessageID = "";
            _AcknowledgementID = null;
            _AcknowledgementName = "";
            _AcknowledgementType = MessageAcknowledgementType.None;
        } 

        #endregion

        #region Public Properties

        public MessageAcknowledgementType AcknowledgementType
        {
            get { return _AcknowledgementType; }
            set { _AcknowledgementType = value; }
        }

        public int? AcknowledgementID
        {
            get { return _AcknowledgementID; }
            set { _AcknowledgementID = value; }
        }

        public string AcknowledgementName
        {
            get { return _AcknowledgementName; }
            set { _AcknowledgementName = value; }
        }

        public int? MessageDatabaseID
        {
            get { return _MessageDatabaseID; }
            set { _MessageDatabaseID = value; }
        }

        public string MessageID
        {
            get { return _MessageID; }
            set { _MessageID = value; }
        } 

        #endregion
    }

    public class MessageCenterActionPayload
    {
        #region Private Members

        /// <summary>
        /// Each private field is read and written only through the matching property below.
        /// </summary>
        private Message _Message;
        private MessageAction _Action;
        private string _SenderUserName;
        private string _UniqueID;

        #endregion

        #region Public Properties

        public string UniqueID
        {
            get { return _UniqueID; }
            set { _UniqueID = value; }
        }

        public string SenderUserName
        {
            get { return _SenderUserName; }
            set { _SenderUserName = value; }
        }

        public Message Message
        {
            get { return _Message; }
            set { _Message = value; }
        }

        public MessageAction Action
        {
            get { return _Action; }
            set { _Action = value; }
        }

        #endregion

        #region Construction

        /// <summary>
        /// Default Constructor
        /// </summary>
        public MessageCenterActionPayload()
        {
            // Fresh Message and MessageAction objects let subscribers read their members without a
            // null check, unless a publisher assigns null.
            this._Message = new Message();
            this._Action = new MessageAction();
            // The sender defaults to the literal "Unknown", while UniqueID defaults to an empty
            // string.
            this._SenderUserName = "Unknown";
            this._UniqueID = ""; 
        }

        #endregion
    }
}
