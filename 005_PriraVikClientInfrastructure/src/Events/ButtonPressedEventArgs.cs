/*
 * Plain payload class describing a pressed button: its name, automation identifiers, the control
 * object and an optional WPF ICommand. The constructor assigns nothing, so every string, Control
 * and Command start as null until the publisher fills them in. CommandPopulated is derived on each
 * read from Command rather than stored, so it can never disagree with the Command property.
 */
using System.Windows.Input;

namespace PriraVik.Client.Infrastructure.Events {
    public class ButtonPressedEventArgs {
        #region Variables

        #endregion

        #region Properties
        #region Name
        /// <summary>
        /// Property Name
        /// </summary>
        public string Name { get; set; }
        #endregion
        #region AutomationID
        /// <summary>
        /// Property AutomationID
        /// </summary>
        public string AutomationID { get; set; }
        #endregion
        #region AutomationName
        /// <summary>
        /// Property AutomationName
        /// </summary>
        public string AutomationName { get; set; }
        #endregion
        #region Control
        /// <summary>
        /// Property Control
        /// </summary>
        public object Control { get; set; }
        #endregion

        #region Command
        /// <summary>
        /// Property Command
        /// </summary>
        public ICommand Command { get; set; }
        #endregion

        #region CommandPopulated
        public bool CommandPopulated {
            get {
                // Computed from Command on every call: a payload with Command left null reports
                // false, one with any ICommand assigned reports true.
                if (Command == null)
                    return false;
                else
                    return true;
                }
            }
        #endregion
        #endregion

        #region Constructors
        /// <summary>
        /// Default constructor for ButtonPressedEventArgs.
        /// </summary>
        public ButtonPressedEventArgs() { }
        #endregion

        #region Methods

        #endregion
    }
}
