// A Link hot key as the hot key screens build, list and save it
// and as LinkHotKeyService registers it with the shell (RegisterHotKeyEvent).
using System;
using System.Windows.Input;
using System.Xml.Serialization;

namespace PriraVik.Desktop.Integration.GUI.Models
{
    /// <summary>
    /// A key with its modifiers. UniqueID starts with "LINK", the prefix HandleBatchEdit relays to
    /// the engine when the shell reports the key pressed.
    /// </summary>
    [Serializable]
    public class HotKey
    {
        public HotKey()
        {
            Key = "";
        }

        /// <summary>The key's name, upper case (a System.Windows.Input.Key name).</summary>
        public string Key { get; set; }
        public bool ALT { get; set; }
        public bool CTRL { get; set; }
        public bool SHIFT { get; set; }
        public bool WIN { get; set; }

        [XmlIgnore]
        public Key KeyboardKey
        {
            get
            {
                Key k;
                return Enum.TryParse(Key, true, out k) ? k : System.Windows.Input.Key.None;
            }
        }

        [XmlIgnore]
        public ModifierKeys Modifiers
        {
            get
            {
                ModifierKeys m = ModifierKeys.None;
                if (ALT) { m |= ModifierKeys.Alt; }
                if (CTRL) { m |= ModifierKeys.Control; }
                if (SHIFT) { m |= ModifierKeys.Shift; }
                if (WIN) { m |= ModifierKeys.Windows; }
                return m;
            }
        }

        /// <summary>e.g. "CTRL+SHIFT+F5".</summary>
        public string PrettyString
        {
            get
            {
                return (CTRL ? "CTRL+" : "") + (ALT ? "ALT+" : "") + (SHIFT ? "SHIFT+" : "") + (WIN ? "WIN+" : "") + Key;
            }
        }

        /// <summary>The id the shell hands back when the key is pressed, e.g. "LINK_CTRL+F5".</summary>
        public string UniqueID
        {
            get { return "LINK_" + PrettyString; }
        }

        /// <summary>Empty when valid, else one line per problem.</summary>
        public string Validate
        {
            get
            {
                string error = "";
                if (KeyboardKey == System.Windows.Input.Key.None) { error += "A key is required." + Environment.NewLine; }
                return error;
            }
        }

        public override string ToString()
        {
            return PrettyString;
        }
    }
}
