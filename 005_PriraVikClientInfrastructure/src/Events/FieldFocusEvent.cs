/*
 * Payload describing a field focus change: field, module and screen names plus the field value and
 * the sending object. The default constructor gives empty strings and null objects. The
 * five-argument constructor copies its arguments unchanged, so it does not apply those defaults.
 */
namespace PriraVik.Client.Infrastructure.Events {
    public class FieldFocusEvent {
        #region Variables

        #endregion

        #region Properties
        #region FieldName
        /// <summary>
        /// Property FieldName
        /// </summary>
        public string FieldName { get; set; }
        #endregion
        #region ModuleName
        /// <summary>
        /// Property ModuleName
        /// </summary>
        public string ModuleName { get; set; }
        #endregion
        #region ScreenName
        /// <summary>
        /// Property ScreenName
        /// </summary>
        public string ScreenName { get; set; }
        #endregion
        #region Value
        /// <summary>
        /// Property Value
        /// </summary>
        public object Value { get; set; }
        #endregion
        #region Sender
        /// <summary>
        /// Property Sender
        /// </summary>
        public object Sender { get; set; }
        #endregion
        #endregion

        #region Constructors
        /// <summary>
        /// Default constructor for FieldFocusEvent.
        /// </summary>
        public FieldFocusEvent()
        {
            // Strings start empty and Value and Sender start null.
            FieldName = "";
            ModuleName = "";
            ScreenName = "";
            Value = null;
            Sender = null;
        }

        public FieldFocusEvent(string name, string module, string screenName, object value, object sender)
        {
            // No null replacement here: FieldFocusEvent(null, "M", "S", 5, this) leaves FieldName
            // null, while ModuleName is "M" and Value is the boxed 5.
            FieldName = name;
            ModuleName = module;
            ScreenName = screenName;
            Value = value;
            Sender = sender;
        }

        #endregion

        #region Methods

        #endregion

    }
}
