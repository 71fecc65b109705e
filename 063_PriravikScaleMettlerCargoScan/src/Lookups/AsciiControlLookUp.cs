/*
 * Maps ASCII control-character mnemonics such as "STX" or "CR" to the one-character strings they
 * name, so configured command text can spell unprintable bytes by name. The table is built on the
 * first lookup and kept for the rest of the process. Names that are not in the table come back
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Priravik.Scale.Mettler.CargoScan.Lookups
{
    public static class AsciiControlLookUp
    {
        /// <summary>
        /// Built by LoadDict on the first Lookup call and null until then. Keys use the default
        /// case-sensitive comparer, so "cr" is not found.
        /// </summary>
        static Dictionary<string,string> _dict;
        /// <summary>
        /// Returns the mapped character for a known mnemonic, or else the input itself. For
        /// example, "ETX" gives the character with code 3, while "XYZ" gives "XYZ".
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        internal static string Lookup(string ControlCharacter)
        {
            if (_dict == null)
            {
                LoadDict();
            }

            string temp = "";
            // On a miss, TryGetValue leaves temp null, so the ternary must supply the input as the
            // fallback.
            temp = _dict.TryGetValue(ControlCharacter, out temp) ? temp : ControlCharacter;
            return temp;

        }

        /// <summary>
        /// Fills codes 0 through 31 plus 127 under their standard ASCII abbreviations. Add throws
        /// on a repeated key, so each name may appear only once.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        static void LoadDict()
        {
            _dict = new Dictionary<string,string>();

            _dict.Add("NUL", Convert.ToChar(0).ToString());
            _dict.Add("SOH", Convert.ToChar(1).ToString());
            _dict.Add("STX", Convert.ToChar(2).ToString());
            _dict.Add("ETX", Convert.ToChar(3).ToString());
            _dict.Add("EOT", Convert.ToChar(4).ToString());
            _dict.Add("ENQ", Convert.ToChar(5).ToString());
            _dict.Add("ACK", Convert.ToChar(6).ToString());
            _dict.Add("BEL", Convert.ToChar(7).ToString());
            _dict.Add("BS", Convert.ToChar(8).ToString());
            _dict.Add("HT", Convert.ToChar(9).ToString());
            _dict.Add("LF", Convert.ToChar(10).ToString());
            _dict.Add("VT", Convert.ToChar(11).ToString());
            _dict.Add("FF", Convert.ToChar(12).ToString());
            _dict.Add("CR", Convert.ToChar(13).ToString());
            _dict.Add("SO", Convert.ToChar(14).ToString());
            _dict.Add("SI", Convert.ToChar(15).ToString());
            _dict.Add("DLE", Convert.ToChar(16).ToString());
            _dict.Add("DC1", Convert.ToChar(17).ToString());
            _dict.Add("DC2", Convert.ToChar(18).ToString());
            _dict.Add("DC3", Convert.ToChar(19).ToString());
            _dict.Add("DC4", Convert.ToChar(20).ToString());
            _dict.Add("NAK", Convert.ToChar(21).ToString());
            _dict.Add("SYN", Convert.ToChar(22).ToString());
            _dict.Add("ETB", Convert.ToChar(23).ToString());
            _dict.Add("CAN", Convert.ToChar(24).ToString());
            _dict.Add("EM", Convert.ToChar(25).ToString());
            _dict.Add("SUB", Convert.ToChar(26).ToString());
            _dict.Add("ESC", Convert.ToChar(27).ToString());
            _dict.Add("FS", Convert.ToChar(28).ToString());
            _dict.Add("GS", Convert.ToChar(29).ToString());
            _dict.Add("RS", Convert.ToChar(30).ToString());
            _dict.Add("US", Convert.ToChar(31).ToString());
            _dict.Add("DEL", Convert.ToChar(127).ToString());

        }
    }
}
