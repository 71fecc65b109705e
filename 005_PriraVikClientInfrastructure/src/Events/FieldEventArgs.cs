/*
 * Payload describing one field on a screen: its name, value, control object and automation
 * identifiers. Defaults avoid nulls for strings, and FieldValue starts as an empty string, not
 * null. ControlPopulated is computed from Control. FieldValuePopulated, by contrast, is a stored
 * flag that is unrelated to FieldValue, so a publisher must set it itself. MouseFieldEventArgs
 * builds on this class, so these defaults also apply there.
 */
namespace PriraVik.Client.Infrastructure.Events {
    public class FieldEventArgs {
        #region Variables

        #endregion

        #region Properties
        #region FieldName
        /// <summary>
        /// Property FieldName
        /// </summary>
        public string FieldName { get; set; }
        #endregion
        #region FieldValue
        /// <summary>
        /// Property FieldValue
        /// </summary>
        public object FieldValue { get; set; }
        #endregion
        #region Control
        /// <summary>
        /// Property Control
        /// </summary>
        public object Control { get; set; }
        #endregion
        #region AutomationName
        /// <summary>
        /// Property AutomationName
        /// </summary>
        public string AutomationName { get; set; }
        #endregion
        #region AutomationID
        /// <summary>
        /// Property AutomationID
        /// </summary>
        public string AutomationID { get; set; }
        #endregion

        #region ControlPopulated
        /// <summary>
        /// Property ControlPopulated
        /// </summary>
        public bool ControlPopulated
        {
            get
            {

                // Evaluated on each read: false while Control is null, which is the constructor's
                // default, and true once any object is assigned.
                if (Control == null)
                    return false;
                else
                    return true;
            }
        }
        #endregion

        #region FieldValuePopulated
        /// <summary>
        /// Property FieldValuePopulated
        /// </summary>
        public bool FieldValuePopulated
        {
            // Stored, not derived: assigning FieldValue does not change it, so a payload can hold
            // a value yet still report false.
            get; set;
            }
        #endregion
        #endregion

        #region Constructors
        /// <summary>
        /// Default constructor for FieldEventArgs.
        /// </summary>
        public FieldEventArgs()
            {
            FieldName = "";
            // FieldValue starts as an empty string rather than null, while Control stays null so
            // ControlPopulated begins false.
            FieldValue = "";
            Control = null;
            AutomationID = "";
            AutomationName = "";
        FieldValuePopulated = false;
            }
        #endregion

        #region Methods

        #endregion

    }
}
