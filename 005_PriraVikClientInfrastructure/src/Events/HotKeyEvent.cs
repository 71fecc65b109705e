/*
 * Declares the hot key events and their payloads. Registering a key publishes a HotKeyPayload,
 * which holds a WPF Key, modifier keys and a unique ID string. Removing a key and the HotKeyEvent
 * each carry only a string. HotKeyPressedPayload pairs a hot key ID with a handled flag. New
 * payloads generate their own unique ID but have no real key set yet.
 */
using System;
using Microsoft.Practices.Prism.Events;
using System.Windows.Input;

namespace PriraVik.Client.Infrastructure.Events
{
    public class RegisterHotKeyEvent : CompositePresentationEvent<HotKeyPayload>
    {
        #region Constructors
        public RegisterHotKeyEvent() { }
        #endregion
    }

    public class RemoveHotKeyEvent : CompositePresentationEvent<String>
    {
        #region Constructors
        public RemoveHotKeyEvent() { }
        #endregion
    }

    public class HotKeyEvent : CompositePresentationEvent<String>
    {
        #region Constructors
        public HotKeyEvent() { }
        #endregion
    }

    public class HotKeyPressedPayload
    {
        #region Variables

        #endregion

        #region Properties
        #region HotKeyID
        /// <summary>
        /// Property HotKeyID
        /// </summary>
        public String HotKeyID { get; set; }
        #endregion
        #region HotKeyHandled
        /// <summary>
        /// Property HotKeyHandled
        /// </summary>
        public Boolean HotKeyHandled { get; set; }
        #endregion
        #endregion
        #region Constructors

        /// <summary>
        /// Default constructor for HotKeyPressedPayload.
        /// </summary>
        public HotKeyPressedPayload()
        {
            // The ID starts empty and HotKeyHandled starts false, so a subscriber sees handled
            // only if something sets it.
            HotKeyID = "";
            HotKeyHandled = false;
        }

        #endregion

        #region Methods

        #endregion
    }

    public class HotKeyPayload
    {
        #region Variables

        #endregion

        #region Properties
        #region Key
        /// <summary>
        /// Property Key
        /// </summary>
        public Key Key { get; set; }
        #endregion
        #region Modifiers
        /// <summary>
        ///   Property Modifiers
        /// </summary>
        public ModifierKeys Modifiers { get; set; }
        #endregion

        #region HotKeyUniqueID
        /// <summary>
        /// Property HotKeyUniqueID
        /// </summary>
        public String HotKeyUniqueID { get; set; }
        #endregion
        #endregion
        #region Constructors

        /// <summary>
        /// Default constructor for HotKeyPayload.
        /// </summary>
        public HotKeyPayload()
        {
            // Key.NoName with Control as the modifier is only a starting point; a publisher must
            // assign a real key, because registering the default asks for Ctrl plus NoName.
            Key = Key.NoName;
            Modifiers = ModifierKeys.Control;
            // Each payload gets a new GUID string, so two registrations stay distinct unless a
            // caller overwrites HotKeyUniqueID.
            HotKeyUniqueID = System.Guid.NewGuid().ToString();
        }

        #endregion

        #region Methods

        #endregion
    }
}
