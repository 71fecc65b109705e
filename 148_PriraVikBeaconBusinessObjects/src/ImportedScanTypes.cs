/*
 * Holds a set of on/off scan-type flags, converts them to and from two text forms, and raises
 * change notifications so bindings stay current. SetApplied reads a semicolon-separated token list
 * and switches matching flags on. AppliedScanTypes writes every flag that is on back out as the
 * same tokens, in a fixed order, so the two forms round-trip. ScanString is a separate positional
 * string of '0' and '1' characters that covers only the first seven flags. Each property setter
 * stores its value and raises PropertyChanged for its own name. Most setters also call
 * AppliedNotify so listeners on the combined string refresh.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using System.ComponentModel;
using System.Xml.Serialization;

namespace PriraVik.Beacon.BusinessObjects
{
    /// <summary>
    /// Serializable, with all flag state held in plain bool fields; the text properties are
    /// computed from those fields on each read rather than stored.
    /// </summary>
    [Serializable]
    public class ImportedScanTypes : INotifyPropertyChanged
    {
        /// <summary>
        /// Each bool field backs exactly one public property. Fields start false by language
        /// default, so a new instance has every flag off, even those the constructor never assigns.
        /// </summary>
        private bool _SIP;
        private bool _SOP;
        private bool _VAN;
        private bool _COMM;
        private bool _Rex82;
        private bool _Rex83;
        private bool _PUP;
        /// <summary>
        /// The _Scan_Defualt_ fields back the upper-case properties STAT14 through STAT68, PUX46
        /// and PUX23. Field names differ from property names here, so trace a flag by its property.
        /// </summary>
        private bool _Scan_Defualt_STAT14;
        private bool _Scan_Defualt_STAT55;
        private bool _Scan_Defualt_STAT56;
        private bool _Scan_Defualt_STAT65;
        private bool _Scan_Defualt_STAT67;
        private bool _Scan_Defualt_STAT71;
        private bool _Scan_Defualt_STAT72;
        private bool _Scan_Defualt_STAT68;
        private bool _Scan_Defualt_PUX46;
        private bool _Scan_Defualt_PUX23;
        private bool _Stat66;
        private bool _Stat44;
        private bool _Stat41;
        private bool _Stat37;
        private bool _Stat34;
        private bool _Stat33;
        private bool _Stat32;
        private bool _Stat31;
        private bool _Stat22;
        private bool _Stat20;
        private bool _Stat19;
        private bool _Stat18;
        private bool _DEX7;
        private bool _DEX8;
        private bool _DEX17;
        private bool _POD;
        private bool _Stat50;
        private bool _Stat53;
        private bool _Stat57;
        private bool _Stat63;
        private bool _Stat65;
        private bool _Stat73;
        private bool _Stat74;
        private bool _Dex01;
        private bool _Dex03;
        private bool _HAL;
        private bool _Pux26;
        private bool _PODEDR;

        /// <summary>
        /// Setter pattern shared by most flags: store the value, raise PropertyChanged for the
        /// flag's own name, then call AppliedNotify so AppliedScanTypes is re-read. There is no
        /// equality check, so events fire even when the value does not change.
        /// </summary>
        public bool Stat74
        {
            get { return _Stat74; }
            set { _Stat74 = value; OnPropertyChanged("Stat74"); AppliedNotify(); }
        }
        public bool Stat73
        {
            get { return _Stat73; }
            set { _Stat73 = value; OnPropertyChanged("Stat73"); AppliedNotify(); }
        }
        /// <summary>
        /// Stat65 is a separate flag from the upper-case STAT65 further down, with its own field.
        /// Neither SetApplied nor AppliedScanTypes touches this one, so it changes only through
        /// direct assignment.
        /// </summary>
        public bool Stat65
        {
            get { return _Stat65; }
            set { _Stat65 = value; OnPropertyChanged("Stat65"); AppliedNotify(); }
        }
        public bool Stat63
        {
            get { return _Stat63; }
            set { _Stat63 = value; OnPropertyChanged("Stat63"); AppliedNotify(); }
        }
        public bool Stat57
        {
            get { return _Stat57; }
            set { _Stat57 = value; OnPropertyChanged("Stat57"); AppliedNotify(); }
        }
        public bool Stat53
        {
            get { return _Stat53; }
            set { _Stat53 = value; OnPropertyChanged("Stat53"); AppliedNotify(); }
        }
        public bool Stat50
        {
            get { return _Stat50; }
            set { _Stat50 = value; OnPropertyChanged("Stat50"); AppliedNotify(); }
        }
        /// <summary>
        /// Raises only its own change event and does not call AppliedNotify, even though DEX03
        /// appears in AppliedScanTypes; listeners on that string or on STAT get no event from this
        /// setter. Dex01, HAL, Pux26 and PODEDR behave the same way.
        /// </summary>
        public bool Dex03
        {
            get { return _Dex03; }
            set { _Dex03 = value; OnPropertyChanged("Dex03"); }
        }
        public bool Dex01
        {
            get { return _Dex01; }
            set { _Dex01 = value; OnPropertyChanged("Dex01"); }
        }
        [Description("HAL")]
        public bool HAL
        {
            get { return _HAL; }
            set { _HAL = value; OnPropertyChanged("HAL"); }
        }
        public bool Pux26
        {
            get { return _Pux26; }
            set
            {
                _Pux26 = value;
                // Inside a setter, GetCurrentMethod returns the accessor set_Pux26. Substring(4)
                // drops the four-character "set_" prefix, leaving "Pux26", so the event name
                // follows the property name without a string literal.
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }
        
        public bool POD
        {
            get { return _POD; }
            set
            {
                _POD = value;
                // Combines the reflected event name with AppliedNotify, so a POD change raises
                // "POD", then "AppliedScanTypes", then "STAT", in that order.
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
                AppliedNotify();
            }
        }
        public bool DEX17
        {
            get { return _DEX17; }
            set
            {
                _DEX17 = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
                AppliedNotify();
            }
        }
        /// <summary>
        /// Property names DEX7 and DEX8 have no leading zero, while their tokens in both text forms
        /// are DEX07 and DEX08.
        /// </summary>
        public bool DEX8
        {
            get { return _DEX8; }
            set
            {
                _DEX8 = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
                AppliedNotify();
            }
        }
        public bool DEX7
        {
            get { return _DEX7; }
            set
            {
                _DEX7 = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
                AppliedNotify();
            }
        }

        /// <summary>
        /// Turns on each flag whose token appears in a semicolon-separated list. It only ever sets
        /// flags to true, so flags already on stay on and flags absent from the string keep their
        /// current value rather than being cleared. Null or empty input changes nothing.
        /// </summary>
        public void SetApplied(string s)
        {
            if (string.IsNullOrEmpty(s))
                return;

            // RemoveEmptyEntries drops the empty pieces left by doubled or trailing separators.
            // For "SIP; VAN;" the pieces are "SIP" and " VAN", and the Trim below turns the second
            // into "VAN".
            foreach (string k in s.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // Matching is exact and case-sensitive after trimming. "sip" or "STAT 14" hit no
                // case and are silently ignored, as is any unknown token. A whitespace-only piece
                // trims to an empty string and also matches nothing. A repeated token just sets
                // the same flag again.
                switch (k.Replace(";", "").Trim())
                {
                    case "SIP":
                        this.SIP = true;
                        break;
                    case "SOP":
                        this.SOP = true;
                        break;
                    case "VAN":
                        this.VAN = true;
                        break;
                    case "COMM":
                        COMM = true;
                        break;
                    case "REX82":
                        this.Rex82 = true;
                        break;
                    case "REX83":
                        this.Rex83 = true;
                        break;
                    case "PUP":
                        this.PUP = true;
                        break;
                    // The token maps to the upper-case STAT14 property backed by
                    // _Scan_Defualt_STAT14. Stat-cased and STAT-cased names use different fields,
                    // so each token must go to the same property AppliedScanTypes reads for it.
                    case "STAT14":
                        STAT14 = true;
                        break;
                    case "STAT18":
                        this.Stat18 = true;
                        break;
                    case "STAT19":
                        this.Stat19 = true;
                        break;
                    case "STAT20":
                        this.Stat20 = true;
                        break;
                    case "STAT22":
                        this.Stat22 = true;
                        break;
                    case "STAT31":
                        this.Stat31 = true;
                        break;
                    case "STAT32":
                        this.Stat32 = true;
                        break;
                    case "STAT33":
                        this.Stat33 = true;
                        break;
                    case "STAT34":
                        this.Stat34 = true;
                        break;
                    case "STAT37":
                        this.Stat37 = true;
                        break;
                    case "STAT41":
                        this.Stat41 = true;
                        break;
                    case "STAT44":
                        this.Stat44 = true;
                        break;
                    case "STAT55":
                        STAT55 = true;
                        break;
                    case "STAT56":
                        STAT56 = true;
                        break;
                    // Sets the upper-case STAT65 property, not Stat65; AppliedScanTypes also reads
                    // STAT65, so the round trip stays on the same field.
                    case "STAT65":
                        STAT65 = true;
                        break;
                    case "STAT66":
                        this.Stat66 = true;
                        break;
                    case "STAT67":
                        STAT67 = true;
                        break;
                    case "STAT71":
                        STAT71 = true;
                        break;
                    case "STAT72":
                        STAT72 = true;
                        break;
                    case "STAT68":
                        STAT68 = true;
                        break;
                    case "PUX46":
                        this.PUX46 = true;
                        break;
                    case "PUX23":
                        this.PUX23 = true;
                        break;
                    case "POD":
                        this.POD = true;
                        break;
                    // This token contains a space. Splitting is on ';' only and Trim removes only
                    // outer whitespace, so "POD EDR" reaches this case intact.
                    case "POD EDR":
                        PODEDR = true;
                        break;
                    // Zero-padded tokens DEX07 and DEX08 map to DEX7 and DEX8. AppliedScanTypes
                    // writes the same padded forms, keeping parse and output consistent.
                    case "DEX07":
                        DEX7 = true;
                        break;
                    case "DEX08":
                        DEX8 = true;
                        break;
                    case "DEX17":
                        this.DEX17 = true;
                        break;
                    case "PUX26":
                        Pux26 = true;
                        break;
                    case "HAL":
                        this.HAL = true;
                        break;
                    case "DEX03":
                        Dex03 = true;
                        break;
                    case "DEX01":
                        Dex01 = true;
                        break;
                    case "STAT50":
                        this.Stat50 = true;
                        break;
                    case "STAT53":
                        this.Stat53 = true;
                        break;
                    case "STAT57":
                        this.Stat57 = true;
                        break;
                    case "STAT63":
                        this.Stat63 = true;
                        break;
                    case "STAT73":
                        this.Stat73 = true;
                        break;
                    case "STAT74":
                        this.Stat74 = true;
                        break;
                }
            }
        }
        /// <summary>
        /// Builds the token list from the current flags; each flag that is on adds its token
        /// followed by "; ". The order follows the checks below, not the order in which flags were
        /// set. Example: with SIP, STAT14 and PODEDR on, it returns "SIP; STAT14; POD EDR;". With
        /// no flags on, it returns an empty string. Every token written here is one SetApplied
        /// accepts, so passing the result to SetApplied on a fresh instance turns on the same
        /// flags.
        /// </summary>
        public string AppliedScanTypes
        {
            get
            {
                string b = "";
                if (this.SIP)
                {
                    b += "SIP; ";
                }
                if (this.SOP)
                {
                    b += "SOP; ";
                }
                if (this.VAN)
                {
                    b += "VAN; ";
                }
                if (COMM)
                {
                    b += "COMM; ";
                }
                if (this.Rex82)
                {
                    b += "REX82; ";
                }
                if (this.Rex83)
                {
                    b += "REX83; ";
                }
                if (this.PUP)
                {
                    b += "PUP; ";
                }
                if (STAT14)
                {
                    b += "STAT14; ";
                }
                if (this.Stat18)
                {
                    b += "STAT18; ";
                }
                if (this.Stat19)
                {
                    b += "STAT19; ";
                }
                if (this.Stat20)
                {
                    b += "STAT20; ";
                }
                if (this.Stat22)
                {
                    b += "STAT22; ";
                }
                if (this.Stat31)
                {
                    b += "STAT31; ";
                }
                if (this.Stat32)
                {
                    b += "STAT32; ";
                }
                if (this.Stat33)
                {
                    b += "STAT33; ";
                }
                if (this.Stat34)
                {
                    b += "STAT34; ";
                }
                if (this.Stat37)
                {
                    b += "STAT37; ";
                }
                if (this.Stat41)
                {
                    b += "STAT41; ";
                }
                if (this.Stat44)
                {
                    b += "STAT44; ";
                }
                if (this.Stat50)
                {
                    b += "STAT50; ";
                }
                if (this.Stat53)
                {
                    b += "STAT53; ";
                }
                if (STAT55)
                {
                    b += "STAT55; ";
                }
                if (STAT56)
                {
                    b += "STAT56; ";
                }
                if (this.Stat57)
                {
                    b += "STAT57; ";
                }
                if (this.Stat63)
                {
                    b += "STAT63; ";
                }
                if (STAT65)
                {
                    b += "STAT65; ";
                }
                if (this.Stat66)
                {
                    b += "STAT66; ";
                }
                if (STAT67)
                {
                    b += "STAT67; ";
                }
                if (STAT71)
                {
                    b += "STAT71; ";
                }
                if (STAT72)
                {
                    b += "STAT72; ";
                }
                if (this.Stat73)
                {
                    b += "STAT73; ";
                }
                if (this.Stat74)
                {
                    b += "STAT74; ";
                }                
                // STAT68 is checked after STAT74, so it appears out of numeric order in the
                // output. Anything comparing these strings as text must expect this order.
                if (STAT68)
                {
                    b += "STAT68; ";
                }
                if (this.PUX46)
                {
                    b += "PUX46; ";
                }
                if (Pux26)
                {
                    b += "PUX26; ";
                }
                if (this.PUX23)
                {
                    b += "PUX23; ";
                }
                if (Dex01)
                {
                    b += "DEX01; ";
                }
                if (Dex03)
                {
                    b += "DEX03; ";
                }
                if (DEX7)
                {
                    b += "DEX07; ";
                }
                if (DEX8)
                {
                    b += "DEX08; ";
                }
                if (this.DEX17)
                {
                    b += "DEX17; ";
                }
                if (this.POD)
                {
                    b += "POD; ";
                }
                if (PODEDR)
                {
                    b += "POD EDR; ";
                }
                if (this.HAL)
                {
                    b += "HAL; ";
                }
                // Trim removes only the trailing space after the last separator. A non-empty
                // result therefore ends with ';', and the spaces between entries remain.
                b = b.Trim();
                return b;

            }
        }

        /// <summary>
        /// Raises change events for the computed AppliedScanTypes string and for the name "STAT",
        /// so anything bound to either name re-reads after a flag changes. Setters call it after
        /// their own event, so a handler for AppliedScanTypes already sees the new flag value.
        /// </summary>
        private void AppliedNotify()
        {
            OnPropertyChanged("AppliedScanTypes");
            OnPropertyChanged("STAT");
        }

        /// <summary>
        /// The Description text matches the token used by SetApplied and AppliedScanTypes. Nothing
        /// in this class reads the attribute.
        /// </summary>
        [Description("SIP")]
        public bool SIP
        {
            get { return _SIP; }
            set 
            {
                _SIP = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
                AppliedNotify();
            }
        }
        
        [Description("SOP")]
        public bool SOP
        {
            get { return _SOP; }
            set
            {
                _SOP = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
                AppliedNotify();
            }
        }
        [Description("VAN")]
        public bool VAN
        {
            get { return _VAN; }
            set
            {
                _VAN = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
                AppliedNotify();
            }
        }
        [Description("COMM")]
        public bool COMM
        {
            get { return _COMM; }
            set
            {
                _COMM = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
                AppliedNotify();
            }
        }
        [Description("REX82")]
        public bool Rex82
        {
            get { return _Rex82; }
            set
            {
                _Rex82 = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
                AppliedNotify();
            }
        }
        [Description("REX83")]
        public bool Rex83
        {
            get { return _Rex83; }
            set
            {
                _Rex83 = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
                AppliedNotify();
            }
        }
        [Description("PUP")]
        public bool PUP
        {
            get { return _PUP; }
            set
            {
                _PUP = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
                AppliedNotify();
            }
        }
        /// <summary>
        /// The property name PUX23 differs from its field _Scan_Defualt_PUX23. The reflected event
        /// name comes from the accessor, so listeners receive "PUX23".
        /// </summary>
        public bool PUX23
        {
            get { return _Scan_Defualt_PUX23; }
            set
            {
                _Scan_Defualt_PUX23 = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
                AppliedNotify();
            }
        }
        public bool PUX46
        {
            get { return _Scan_Defualt_PUX46; }
            set
            {
                _Scan_Defualt_PUX46 = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
                AppliedNotify();
            }
        }
        public bool STAT68
        {
            get { return _Scan_Defualt_STAT68; }
            set
            {
                _Scan_Defualt_STAT68 = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
                AppliedNotify();
            }
        }
        public bool STAT72
        {
            get { return _Scan_Defualt_STAT72; }
            set
            {
                _Scan_Defualt_STAT72 = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
                AppliedNotify();
            }
        }
        public bool STAT71
        {
            get { return _Scan_Defualt_STAT71; }
            set
            {
                _Scan_Defualt_STAT71 = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
                AppliedNotify();
            }
        }
        public bool STAT67
        {
            get { return _Scan_Defualt_STAT67; }
            set
            {
                _Scan_Defualt_STAT67 = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
                AppliedNotify();
            }
        }
        public bool STAT65
        {
            get { return _Scan_Defualt_STAT65; }
            set
            {
                _Scan_Defualt_STAT65 = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
                AppliedNotify();
            }
        }
        public bool STAT56
        {
            get { return _Scan_Defualt_STAT56; }
            set
            {
                _Scan_Defualt_STAT56 = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
                AppliedNotify();
            }
        }
        public bool STAT55
        {
            get { return _Scan_Defualt_STAT55; }
            set
            {
                _Scan_Defualt_STAT55 = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
                AppliedNotify();
            }
        }

        /// <summary>
        /// Token STAT14 in both text forms maps to this upper-case property, not to any Stat-cased
        /// one.
        /// </summary>
        public bool STAT14
        {
            get { return _Scan_Defualt_STAT14; }
            set
            {
                _Scan_Defualt_STAT14 = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
                AppliedNotify();
            }
        }

        /// <summary>
        /// Stat18 through Stat66 below share the reflected-name setter with AppliedNotify. For
        /// these numbers, each STATnn token maps to the Stat-cased property.
        /// </summary>
        public bool Stat18
        {
            get { return _Stat18; }
            set
            {
                _Stat18 = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
                AppliedNotify();
            }
        }
        public bool Stat19
        {
            get { return _Stat19; }
            set
            {
                _Stat19 = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
                AppliedNotify();
            }
        }
        public bool Stat20
        {
            get { return _Stat20; }
            set
            {
                _Stat20 = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
                AppliedNotify();
            }
        }
        public bool Stat22
        {
            get { return _Stat22; }
            set
            {
                _Stat22 = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
                AppliedNotify();
            }
        }
        public bool Stat31
        {
            get { return _Stat31; }
            set
            {
                _Stat31 = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
                AppliedNotify();
            }
        }
        public bool Stat32
        {
            get { return _Stat32; }
            set
            {
                _Stat32 = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
                AppliedNotify();
            }
        }
        public bool Stat33
        {
            get { return _Stat33; }
            set
            {
                _Stat33 = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
                AppliedNotify();
            }
        }
        public bool Stat34
        {
            get { return _Stat34; }
            set
            {
                _Stat34 = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
                AppliedNotify();
            }
        }
        public bool Stat37
        {
            get { return _Stat37; }
            set
            {
                _Stat37 = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
                AppliedNotify();
            }
        }
        public bool Stat41
        {
            get { return _Stat41; }
            set
            {
                _Stat41 = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
                AppliedNotify();
            }
        }
        public bool Stat44
        {
            get { return _Stat44; }
            set
            {
                _Stat44 = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
                AppliedNotify();
            }
        }
        public bool Stat66
        {
            get { return _Stat66; }
            set
            {
                _Stat66 = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
                AppliedNotify();
            }
        }
        /// <summary>
        /// The property name has no space, while its token is "POD EDR", so the change event
        /// carries "PODEDR". Like Dex01, Dex03, HAL and Pux26, it does not call AppliedNotify.
        /// </summary>
        public bool PODEDR
        {
            get { return _PODEDR; }
            set
            {
                _PODEDR = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }


        


        /// <summary>
        /// Assigns false through the setters for most flags; the rest keep the field default, so
        /// every flag starts off either way. No handler can be attached before the constructor
        /// finishes, so PropertyChanged is still null and these setter calls raise no events.
        /// </summary>
        public ImportedScanTypes()
        {

            this.SIP = false;
            this.SOP = false;
            this.VAN = false;
            COMM = false;
            this.Rex82 = false;
            this.Rex83 = false;
            this.PUP = false;
            this.PUX23 = false;
            this.PUX46 = false;
            STAT14 = false;
            STAT55 = false;
            STAT56 = false;
            STAT65 = false;
            STAT67 = false;
            STAT68 = false;
            STAT71 = false;
            STAT72 = false;
            this.Stat66 = false;
            this.Stat44 = false;
            this.Stat41 = false;
            this.Stat37 = false;
            this.Stat34 = false;
            this.Stat33 = false;
            this.Stat32 = false;
            this.Stat31 = false;
            this.Stat22 = false;
            this.Stat20 = false;
            this.Stat19 = false;
            this.Stat18 = false;
            this.POD = false;
            PODEDR = false;
            this.HAL = false;
        }

        /// <summary>
        /// Positional form: character i is '1' when flag i is on, else '0'. Positions 0 to 6 are
        /// SIP, SOP, VAN, COMM, Rex82, Rex83 and PUP, and positions 7 to 10 are always written as
        /// '0'. Example: with SIP and VAN on, the getter returns the 11-character "10100000000".
        /// </summary>
        [Description("Scan Flag String")]
        public string ScanString
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                buildString(this.SIP, ref sb);
                buildString(this.SOP, ref sb);
                buildString(this.VAN, ref sb);
                buildString(COMM, ref sb);
                buildString(this.Rex82, ref sb);
                buildString(this.Rex83, ref sb);
                buildString(this.PUP, ref sb);
                buildString(false, ref sb);
                buildString(false, ref sb);
                buildString(false, ref sb);
                buildString(false, ref sb);
                return sb.ToString();
            }
            set
            {
                // Overwrites each of the seven flags with true or false, unlike SetApplied, which
                // only turns flags on. Characters past position 6 are ignored, and a shorter
                // string leaves missing positions false. The value must be non-null because
                // GetIndex reads its Length. Example: "0001" turns COMM on and the other six off.
                this.SIP = GetIndex(0, value);
                this.SOP = GetIndex(1, value);
                this.VAN = GetIndex(2, value);
                COMM = GetIndex(3, value);
                this.Rex82 = GetIndex(4, value);
                this.Rex83 = GetIndex(5, value);
                this.PUP = GetIndex(6, value);
            }
        }


        /// <summary>
        /// Returns true only when s has a character at index i and that character is '1'. Any other
        /// character, such as '2' or a space, counts as false, and an index at or past the end
        /// returns false instead of throwing. Example: GetIndex(2, "101") is true and GetIndex(5,
        /// "101") is false.
        /// </summary>
        private bool GetIndex(int i, string s)
        {
            if (s.Length > i)
                if (s.ToArray()[i] == '1')
                    return true;
            return false;
        }
        /// <summary>
        /// Appends the int 1 or 0, which StringBuilder writes as a single digit. Each call adds
        /// exactly one character, keeping positions aligned with the order of calls in the
        /// ScanString getter.
        /// </summary>
        private void buildString(bool b, ref StringBuilder sb)
        {
            if (b)
                sb.Append(1);
            else
                sb.Append(0);
        }


        #region Notify Property Changed

        /// <summary>
        /// Every flag setter and AppliedNotify raise this event through OnPropertyChanged, passing
        /// the property name as the argument.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged with the given name when at least one handler is attached and
        /// does nothing otherwise. Because it is protected, derived classes can raise events for
        /// their own properties through it.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {            
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

    }
}
