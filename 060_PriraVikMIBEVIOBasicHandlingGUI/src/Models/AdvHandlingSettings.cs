/*
 * Keeps handling-charge settings for 27 shipping services as a bindable model. Each service has
 * two HandlingChargeType values and two decimal amounts, and each value sits behind a property
 * whose setter writes a private field and then calls OnPropertyChanged with that property's name.
 * No member reads or changes another member, so the only state is the set of independent backing
 * fields. The constructor gives starting values through the same setters, NONE for charge types
 * and 0.00m for amounts, so name notifications already fire while the object is being built. No
 * call order is needed beyond construction, and no property checks or converts what it is given.
 */
using PriraVik.MIBEVIO.BasicHandling.GUI.Enums;
using System;
using System.ComponentModel;

namespace PriraVik.MIBEVIO.BasicHandling.GUI.Models
{
    /// <summary>
    /// Every property here has the same shape: a private field, a getter that returns it, and a
    /// setter that assigns the field and then passes the property name to OnPropertyChanged, which
    /// comes through BaseModel. The Description attributes carry display text for code that reads
    /// System.ComponentModel attributes. Because the setters do no work beyond those two steps, a
    /// maintainer can add a service by copying one four-member block and renaming the field,
    /// property and name literal together.
    /// </summary>
    public class AdvHandlingSettings : BaseModel
    {
        //First Overnight
        private HandlingChargeType _FOHandlingChargeType1;
        /// <summary>
        /// First Overnight Handling Charge Type 1
        /// </summary> 
        [Description("First Overnight Handling Charge Type 1")]
        public HandlingChargeType FOHandlingChargeType1
        {
            // The getter hands back the backing field unchanged, so reading the value raises
            // nothing and costs nothing. After the constructor runs, this reads
            // HandlingChargeType.NONE until a caller sets it.
            get { return _FOHandlingChargeType1; }
            set {
                    // The field is written before the notification call, so a handler that reads
                    // FOHandlingChargeType1 in response sees the new value. With these two lines
                    // swapped, that handler would read the old one.
                    _FOHandlingChargeType1 = value;
                    // OnPropertyChanged gets only this string, so it must spell the property name
                    // exactly. A rename that misses the literal leaves anything matching on the
                    // name waiting for a name that no longer exists.
                    OnPropertyChanged("FOHandlingChargeType1");
                }
        }
        /// <summary>
        /// This second charge-type slot for the same service is stored on its own. Nothing in this
        /// class ties its value to ChargeType1 or checks that the two differ, so both slots may
        /// hold the same type.
        /// </summary>
        private HandlingChargeType _FOHandlingChargeType2;
        /// <summary>
        /// First Overnight Handling Charge Type 2
        /// </summary> 
        [Description("First Overnight Handling Charge Type 2")]
        public HandlingChargeType FOHandlingChargeType2
        {
            get { return _FOHandlingChargeType2; }
            set
            {
                // No equality check comes before the write. Assigning the value already held still
                // calls OnPropertyChanged: setting NONE over NONE reports "FOHandlingChargeType2"
                // a second time.
                _FOHandlingChargeType2 = value;
                OnPropertyChanged("FOHandlingChargeType2");
            }
        }

        /// <summary>
        /// Amounts are plain decimal with no range rule. Zero, negative values and very large
        /// values up to decimal's limits are all stored exactly as given.
        /// </summary>
        private decimal _FOHandlingAmount1;
        /// <summary>
        /// First Overnight Handling Amount 1
        /// </summary> 
        [Description("First Overnight Handling Amount 1")]
        public decimal FOHandlingAmount1
        {
            get { return _FOHandlingAmount1; }
            set
            {
                // The setter does not round to cents. Assigning 2.345m keeps three decimal places,
                // so any two-place display or total has to round outside this class.
                _FOHandlingAmount1 = value;
                OnPropertyChanged("FOHandlingAmount1");
            }
        }

        /// <summary>
        /// Amount 2 goes with charge type 2 only by naming. No code here links the two, and no
        /// combined charge is worked out from them.
        /// </summary>
        private decimal _FOHandlingAmount2;
        /// <summary>
        /// First Overnight Handling Amount 2
        /// </summary> 
        [Description("First Overnight Handling Amount 2")]
        public decimal FOHandlingAmount2
        {
            get { return _FOHandlingAmount2; }
            set
            {
                // Decimal keeps the scale it is given. Storing 5m and then 5.00m changes the text
                // form from "5" to "5.00" and still calls OnPropertyChanged, even though the two
                // compare equal.
                _FOHandlingAmount2 = value;
                OnPropertyChanged("FOHandlingAmount2");
            }
        }

        //Priority Overnight
        private HandlingChargeType _POHandlingChargeType1;
        /// <summary>
        /// Priority Overnight Handling Charge Type 1
        /// </summary> 
        [Description("Priority Overnight Handling Charge Type 1")]
        public HandlingChargeType POHandlingChargeType1
        {
            // The Priority Overnight block repeats the First Overnight layout member for member:
            // the same types, the same store-then-notify setters and the same NONE/0.00m starting
            // values from the constructor.
            get { return _POHandlingChargeType1; }
            set
            {
                // Any integer cast to HandlingChargeType is accepted and stored, even one with no
                // named member. C# enums do not limit their underlying values, and this setter
                // checks nothing.
                _POHandlingChargeType1 = value;
                OnPropertyChanged("POHandlingChargeType1");
            }
        }
        /// <summary>
        /// The second Priority Overnight charge type is independent of the first. Setting one never
        /// clears, copies or reorders the other.
        /// </summary>
        private HandlingChargeType _POHandlingChargeType2;
        /// <summary>
        /// Priority Overnight Handling Charge Type 2
        /// </summary> 
        [Description("Priority Overnight Handling Charge Type 2")]
        public HandlingChargeType POHandlingChargeType2
        {
            get { return _POHandlingChargeType2; }
            set
            {
                _POHandlingChargeType2 = value;
                // The name literal for the second slot differs from the first only in its trailing
                // digit. A copy-paste that leaves "1" here would report the wrong property while
                // the right field changes.
                OnPropertyChanged("POHandlingChargeType2");
            }
        }

        /// <summary>
        /// The first Priority Overnight amount starts at 0.00m after construction. A zero amount is
        /// stored like any other value, and nothing treats it specially.
        /// </summary>
        private decimal _POHandlingAmount1;
        /// <summary>
        /// Priority Overnight Handling Amount 1
        /// </summary> 
        [Description("Priority Overnight Handling Amount 1")]
        public decimal POHandlingAmount1
        {
            get { return _POHandlingAmount1; }
            set
            {
                _POHandlingAmount1 = value;
                // Each call runs synchronously inside the setter. Whatever OnPropertyChanged does
                // finishes before the assignment statement that called this setter returns.
                OnPropertyChanged("POHandlingAmount1");
            }
        }

        /// <summary>
        /// The second Priority Overnight amount keeps the caller's exact decimal. For example,
        /// 12.5m stays 12.5 and is not padded to 12.50.
        /// </summary>
        private decimal _POHandlingAmount2;
        /// <summary>
        /// Priority Overnight Handling Amount 2
        /// </summary> 
        [Description("Priority Overnight Handling Amount 2")]
        public decimal POHandlingAmount2
        {
            get { return _POHandlingAmount2; }
            set
            {
                _POHandlingAmount2 = value;
                OnPropertyChanged("POHandlingAmount2");
            }
        }

        //Standard Overnight
        private HandlingChargeType _SOHandlingChargeType1;
        /// <summary>
        /// Standard Overnight Handling Charge Type 1
        /// </summary> 
        [Description("Standard Overnight Handling Charge Type 1")]
        public HandlingChargeType SOHandlingChargeType1
        {
            // The Standard Overnight block starts here. Its getters return fields that the
            // constructor set through these same properties, so the first read after construction
            // gives NONE or 0.00m.
            get { return _SOHandlingChargeType1; }
            set
            {
                // Nothing locks around the write or the notification. Both happen on whatever
                // thread calls the setter.
                _SOHandlingChargeType1 = value;
                OnPropertyChanged("SOHandlingChargeType1");
            }
        }
        /// <summary>
        /// The second Standard Overnight charge type has the same rules as the first: any enum
        /// value is accepted, and each assignment notifies, including a repeat of the current
        /// value.
        /// </summary>
        private HandlingChargeType _SOHandlingChargeType2;
        /// <summary>
        /// Standard Overnight Handling Charge Type 2
        /// </summary> 
        [Description("Standard Overnight Handling Charge Type 2")]
        public HandlingChargeType SOHandlingChargeType2
        {
            get { return _SOHandlingChargeType2; }
            set
            {
                _SOHandlingChargeType2 = value;
                OnPropertyChanged("SOHandlingChargeType2");
            }
        }

        /// <summary>
        /// The first Standard Overnight amount is a bare value. The charge type alone does not tell
        /// whether it is read as a fixed sum or anything else; code that uses these settings makes
        /// that choice.
        /// </summary>
        private decimal _SOHandlingAmount1;
        /// <summary>
        /// Standard Overnight Handling Amount 1
        /// </summary> 
        [Description("Standard Overnight Handling Amount 1")]
        public decimal SOHandlingAmount1
        {
            get { return _SOHandlingAmount1; }
            set
            {
                _SOHandlingAmount1 = value;
                OnPropertyChanged("SOHandlingAmount1");
            }
        }

        /// <summary>
        /// The second Standard Overnight amount is the last member of the group. The next group
        /// starts a new set of four fields that share nothing with this one.
        /// </summary>
        private decimal _SOHandlingAmount2;
        /// <summary>
        /// Standard Overnight Handling Amount 2
        /// </summary> 
        [Description("Standard Overnight Handling Amount 2")]
        public decimal SOHandlingAmount2
        {
            get { return _SOHandlingAmount2; }
            set
            {
                _SOHandlingAmount2 = value;
                // The literal here must match "SOHandlingAmount2" exactly, or anything matching on
                // names never hears about this field changing.
                OnPropertyChanged("SOHandlingAmount2");
            }
        }

        //2 Day
        private HandlingChargeType _TwoDayHandlingChargeType1;
        /// <summary>
        /// 2Day Handling Charge Type 1
        /// </summary> 
        [Description("2Day Handling Charge Type 1")]
        public HandlingChargeType TwoDayHandlingChargeType1
        {
            // The 2 Day group uses the "TwoDay" prefix because a C# identifier cannot start with a
            // digit. The display text in the attributes uses "2Day" instead.
            get { return _TwoDayHandlingChargeType1; }
            set
            {
                // As in every setter here, the assignment comes first, so the field already holds
                // the new value by the time OnPropertyChanged runs.
                _TwoDayHandlingChargeType1 = value;
                OnPropertyChanged("TwoDayHandlingChargeType1");
            }
        }
        /// <summary>
        /// The second 2 Day charge type is kept apart from the first. Clearing the first to NONE
        /// leaves this one as it was.
        /// </summary>
        private HandlingChargeType _TwoDayHandlingChargeType2;
        /// <summary>
        /// 2Day Handling Charge Type 2
        /// </summary> 
        [Description("2Day Handling Charge Type 2")]
        public HandlingChargeType TwoDayHandlingChargeType2
        {
            get { return _TwoDayHandlingChargeType2; }
            set
            {
                _TwoDayHandlingChargeType2 = value;
                OnPropertyChanged("TwoDayHandlingChargeType2");
            }
        }

        /// <summary>
        /// The first 2 Day amount accepts negative input, such as -3.00m, with no error. Any sign
        /// rule has to live with the callers.
        /// </summary>
        private decimal _TwoDayHandlingAmount1;
        /// <summary>
        /// 2Day Handling Amount 1
        /// </summary> 
        [Description("2Day Handling Amount 1")]
        public decimal TwoDayHandlingAmount1
        {
            get { return _TwoDayHandlingAmount1; }
            set
            {
                _TwoDayHandlingAmount1 = value;
                OnPropertyChanged("TwoDayHandlingAmount1");
            }
        }

        /// <summary>
        /// The second 2 Day amount has a getter that does nothing but return the field, so bindings
        /// or serializers can read it any number of times at no cost.
        /// </summary>
        private decimal _TwoDayHandlingAmount2;
        /// <summary>
        /// 2Day Handling Amount 2
        /// </summary> 
        [Description("2Day Handling Amount 2")]
        public decimal TwoDayHandlingAmount2
        {
            get { return _TwoDayHandlingAmount2; }
            set
            {
                _TwoDayHandlingAmount2 = value;
                OnPropertyChanged("TwoDayHandlingAmount2");
            }
        }

        //2 Day AM
        private HandlingChargeType _TwoDayAMHandlingChargeType1;
        /// <summary>
        /// 2DayAM Handling Charge Type 1
        /// </summary> 
        [Description("2DayAM Handling Charge Type 1")]
        public HandlingChargeType TwoDayAMHandlingChargeType1
        {
            // The 2 Day AM block is separate from the plain 2 Day block above. The two share no
            // fields, so settings made in one never show up in the other.
            get { return _TwoDayAMHandlingChargeType1; }
            set
            {
                // The 2 Day AM setters follow the same two-step pattern. Changing one of them to
                // raise before storing would break any handler that reads the property back.
                _TwoDayAMHandlingChargeType1 = value;
                OnPropertyChanged("TwoDayAMHandlingChargeType1");
            }
        }
        /// <summary>
        /// The second 2 Day AM charge type is stored without checking it against
        /// TwoDayAMHandlingChargeType1.
        /// </summary>
        private HandlingChargeType _TwoDayAMHandlingChargeType2;
        /// <summary>
        /// 2DayAM Handling Charge Type 2
        /// </summary> 
        [Description("2DayAM Handling Charge Type 2")]
        public HandlingChargeType TwoDayAMHandlingChargeType2
        {
            get { return _TwoDayAMHandlingChargeType2; }
            set
            {
                _TwoDayAMHandlingChargeType2 = value;
                OnPropertyChanged("TwoDayAMHandlingChargeType2");
            }
        }

        /// <summary>
        /// The first 2 Day AM amount begins at 0.00m after construction, which prints as "0.00"
        /// because decimal keeps the two-place scale from the literal.
        /// </summary>
        private decimal _TwoDayAMHandlingAmount1;
        /// <summary>
        /// 2DayAM Handling Amount 1
        /// </summary> 
        [Description("2DayAM Handling Amount 1")]
        public decimal TwoDayAMHandlingAmount1
        {
            get { return _TwoDayAMHandlingAmount1; }
            set
            {
                _TwoDayAMHandlingAmount1 = value;
                OnPropertyChanged("TwoDayAMHandlingAmount1");
            }
        }

        /// <summary>
        /// The second 2 Day AM amount keeps the full decimal precision it is given. Nothing here
        /// trims digits past the second place.
        /// </summary>
        private decimal _TwoDayAMHandlingAmount2;
        /// <summary>
        /// 2DayAM Handling Amount 2
        /// </summary> 
        [Description("2DayAM Handling Amount 2")]
        public decimal TwoDayAMHandlingAmount2
        {
            get { return _TwoDayAMHandlingAmount2; }
            set
            {
                _TwoDayAMHandlingAmount2 = value;
                OnPropertyChanged("TwoDayAMHandlingAmount2");
            }
        }

        //Express Saver
        private HandlingChargeType _ExpSaverHandlingChargeType1;
        /// <summary>
        /// Express Saver Handling Charge Type 1
        /// </summary> 
        [Description("Express Saver Handling Charge Type 1")]
        public HandlingChargeType ExpSaverHandlingChargeType1
        {
            // The Express Saver group uses the "ExpSaver" prefix. Property names, backing field
            // names and notification literals all carry that same prefix, and all three must
            // change together.
            get { return _ExpSaverHandlingChargeType1; }
            set
            {
                // The write goes straight to the backing field. No other property is touched, so
                // the setter has no side effects on other services.
                _ExpSaverHandlingChargeType1 = value;
                OnPropertyChanged("ExpSaverHandlingChargeType1");
            }
        }
        /// <summary>
        /// The second Express Saver charge type is a separate slot with its own notification name,
        /// "ExpSaverHandlingChargeType2".
        /// </summary>
        private HandlingChargeType _ExpSaverHandlingChargeType2;
        /// <summary>
        /// Express Saver Handling Charge Type 2
        /// </summary> 
        [Description("Express Saver Handling Charge Type 2")]
        public HandlingChargeType ExpSaverHandlingChargeType2
        {
            get { return _ExpSaverHandlingChargeType2; }
            set
            {
                _ExpSaverHandlingChargeType2 = value;
                OnPropertyChanged("ExpSaverHandlingChargeType2");
            }
        }

        /// <summary>
        /// The first Express Saver amount is stored as given. Setting 0m after construction changes
        /// its text form from "0.00" to "0" but notifies all the same.
        /// </summary>
        private decimal _ExpSaverHandlingAmount1;
        /// <summary>
        /// Express Saver Handling Amount 1
        /// </summary> 
        [Description("Express Saver Handling Amount 1")]
        public decimal ExpSaverHandlingAmount1
        {
            get { return _ExpSaverHandlingAmount1; }
            set
            {
                _ExpSaverHandlingAmount1 = value;
                OnPropertyChanged("ExpSaverHandlingAmount1");
            }
        }

        /// <summary>
        /// The second Express Saver amount has no minimum or maximum enforced. Values outside what
        /// a user would expect are held and reported unchanged.
        /// </summary>
        private decimal _ExpSaverHandlingAmount2;
        /// <summary>
        /// Express Saver Handling Amount 2
        /// </summary> 
        [Description("Express Saver Handling Amount 2")]
        public decimal ExpSaverHandlingAmount2
        {
            get { return _ExpSaverHandlingAmount2; }
            set
            {
                _ExpSaverHandlingAmount2 = value;
                OnPropertyChanged("ExpSaverHandlingAmount2");
            }
        }

        //Home Delivery
        private HandlingChargeType _HDHandlingChargeType1;
        /// <summary>
        /// Home Delivery Handling Charge Type 1
        /// </summary> 
        [Description("Home Delivery Handling Charge Type 1")]
        public HandlingChargeType HDHandlingChargeType1
        {
            // The Home Delivery group is named with the "HD" prefix throughout. Its getters simply
            // expose the four backing fields.
            get { return _HDHandlingChargeType1; }
            set
            {
                // Home Delivery setters, like the rest, do not compare old and new values, so each
                // assignment leads to exactly one OnPropertyChanged call.
                _HDHandlingChargeType1 = value;
                OnPropertyChanged("HDHandlingChargeType1");
            }
        }
        /// <summary>
        /// The second Home Delivery charge type accepts any HandlingChargeType, including NONE,
        /// which is also the value the constructor gives it.
        /// </summary>
        private HandlingChargeType _HDHandlingChargeType2;
        /// <summary>
        /// Home Delivery Handling Charge Type 2
        /// </summary> 
        [Description("Home Delivery Handling Charge Type 2")]
        public HandlingChargeType HDHandlingChargeType2
        {
            get { return _HDHandlingChargeType2; }
            set
            {
                _HDHandlingChargeType2 = value;
                OnPropertyChanged("HDHandlingChargeType2");
            }
        }

        /// <summary>
        /// The first Home Delivery amount is not scaled or rounded. Assigning 7.125m stores 7.125.
        /// </summary>
        private decimal _HDHandlingAmount1;
        /// <summary>
        /// Home Delivery Handling Amount 1
        /// </summary> 
        [Description("Home Delivery Handling Amount 1")]
        public decimal HDHandlingAmount1
        {
            get { return _HDHandlingAmount1; }
            set
            {
                _HDHandlingAmount1 = value;
                OnPropertyChanged("HDHandlingAmount1");
            }
        }

        /// <summary>
        /// The second Home Delivery amount is written and then announced by name, the same as the
        /// other amount setters.
        /// </summary>
        private decimal _HDHandlingAmount2;
        /// <summary>
        /// Home Delivery Handling Amount 2
        /// </summary> 
        [Description("Home Delivery Handling Amount 2")]
        public decimal HDHandlingAmount2
        {
            get { return _HDHandlingAmount2; }
            set
            {
                _HDHandlingAmount2 = value;
                OnPropertyChanged("HDHandlingAmount2");
            }
        }

        //Ground
        private HandlingChargeType _GroundHandlingChargeType1;
        /// <summary>
        /// Ground Handling Charge Type 1
        /// </summary> 
        [Description("Ground Handling Charge Type 1")]
        public HandlingChargeType GroundHandlingChargeType1
        {
            // The Ground group's getters return their fields directly. Reading any of the four
            // members raises no notification.
            get { return _GroundHandlingChargeType1; }
            set
            {
                // Storing before notifying keeps GroundHandlingChargeType1 consistent for any
                // handler that reads the model during the call.
                _GroundHandlingChargeType1 = value;
                OnPropertyChanged("GroundHandlingChargeType1");
            }
        }
        /// <summary>
        /// The second Ground charge type is independent of the first. Nothing checks or enforces
        /// which slot holds which type.
        /// </summary>
        private HandlingChargeType _GroundHandlingChargeType2;
        /// <summary>
        /// Ground Handling Charge Type 2
        /// </summary> 
        [Description("Ground Handling Charge Type 2")]
        public HandlingChargeType GroundHandlingChargeType2
        {
            get { return _GroundHandlingChargeType2; }
            set
            {
                _GroundHandlingChargeType2 = value;
                OnPropertyChanged("GroundHandlingChargeType2");
            }
        }

        /// <summary>
        /// The first Ground amount is a plain decimal. Because decimal is exact in base ten, 0.1m +
        /// 0.2m added elsewhere gives exactly 0.3m, with none of the rounding drift of binary
        /// floating point.
        /// </summary>
        private decimal _GroundHandlingAmount1;
        /// <summary>
        /// Ground Handling Amount 1
        /// </summary> 
        [Description("Ground Handling Amount 1")]
        public decimal GroundHandlingAmount1
        {
            get { return _GroundHandlingAmount1; }
            set
            {
                _GroundHandlingAmount1 = value;
                OnPropertyChanged("GroundHandlingAmount1");
            }
        }

        /// <summary>
        /// The second Ground amount has the same store-then-notify setter as the others. A negative
        /// value such as -1m is accepted.
        /// </summary>
        private decimal _GroundHandlingAmount2;
        /// <summary>
        /// Ground Handling Amount 2
        /// </summary> 
        [Description("Ground Handling Amount 2")]
        public decimal GroundHandlingAmount2
        {
            get { return _GroundHandlingAmount2; }
            set
            {
                _GroundHandlingAmount2 = value;
                OnPropertyChanged("GroundHandlingAmount2");
            }
        }

        //More Ware Ground
        private HandlingChargeType _MWTHandlingChargeType1;
        /// <summary>
        /// Ground MWT Handling Charge Type 1
        /// </summary> 
        [Description("Ground MWT Handling Charge Type 1")]
        public HandlingChargeType MWTHandlingChargeType1
        {
            // This group uses the "MWT" prefix in every identifier and name literal. Its display
            // text in the attributes reads "Ground MWT".
            get { return _MWTHandlingChargeType1; }
            set
            {
                // The first MWT charge type is assigned with no validation. An undefined enum
                // value cast from an integer is kept as is.
                _MWTHandlingChargeType1 = value;
                OnPropertyChanged("MWTHandlingChargeType1");
            }
        }
        /// <summary>
        /// The second MWT charge type has no link to MWTHandlingChargeType1 in code.
        /// </summary>
        private HandlingChargeType _MWTHandlingChargeType2;
        /// <summary>
        /// Ground MWT Handling Charge Type 2
        /// </summary> 
        [Description("Ground MWT Handling Charge Type 2")]
        public HandlingChargeType MWTHandlingChargeType2
        {
            get { return _MWTHandlingChargeType2; }
            set
            {
                _MWTHandlingChargeType2 = value;
                OnPropertyChanged("MWTHandlingChargeType2");
            }
        }

        /// <summary>
        /// The first MWT amount keeps the scale it is given, so 4m and 4.00m are equal but format
        /// differently.
        /// </summary>
        private decimal _MWTHandlingAmount1;
        /// <summary>
        /// Ground MWT Handling Amount 1
        /// </summary> 
        [Description("Ground MWT Handling Amount 1")]
        public decimal MWTHandlingAmount1
        {
            get { return _MWTHandlingAmount1; }
            set
            {
                _MWTHandlingAmount1 = value;
                OnPropertyChanged("MWTHandlingAmount1");
            }
        }

        /// <summary>
        /// The second MWT amount is the last member of the MWT block. The SmartPost block that
        /// follows uses the "SP" prefix.
        /// </summary>
        private decimal _MWTHandlingAmount2;
        /// <summary>
        /// Ground MWT Handling Amount 2
        /// </summary> 
        [Description("Ground MWT Handling Amount 2")]
        public decimal MWTHandlingAmount2
        {
            get { return _MWTHandlingAmount2; }
            set
            {
                _MWTHandlingAmount2 = value;
                OnPropertyChanged("MWTHandlingAmount2");
            }
        }

        //SmartPost
        private HandlingChargeType _SPHandlingChargeType1;
        /// <summary>
        /// SmartPost Handling Charge Type 1
        /// </summary> 
        [Description("Standard Overnight Handling Charge Type 1")]
        public HandlingChargeType SPHandlingChargeType1
        {
            // The SmartPost group follows the same four-member layout. Its getters return the
            // "SP"-prefixed backing fields.
            get { return _SPHandlingChargeType1; }
            set
            {
                // The name literal passed below must stay "SPHandlingChargeType1" to match the
                // property declared just above.
                _SPHandlingChargeType1 = value;
                OnPropertyChanged("SPHandlingChargeType1");
            }
        }
        /// <summary>
        /// The second SmartPost charge type can be set to any HandlingChargeType, independent of
        /// the first.
        /// </summary>
        private HandlingChargeType _SPHandlingChargeType2;
        /// <summary>
        /// SmartPost Handling Charge Type 2
        /// </summary> 
        [Description("SmartPost Handling Charge Type 2")]
        public HandlingChargeType SPHandlingChargeType2
        {
            get { return _SPHandlingChargeType2; }
            set
            {
                _SPHandlingChargeType2 = value;
                OnPropertyChanged("SPHandlingChargeType2");
            }
        }

        /// <summary>
        /// The first SmartPost amount is stored without rounding. The constructor starts it at
        /// 0.00m.
        /// </summary>
        private decimal _SPHandlingAmount1;
        /// <summary>
        /// SmartPost Handling Amount 1
        /// </summary> 
        [Description("SmartPost Handling Amount 1")]
        public decimal SPHandlingAmount1
        {
            get { return _SPHandlingAmount1; }
            set
            {
                _SPHandlingAmount1 = value;
                OnPropertyChanged("SPHandlingAmount1");
            }
        }

        /// <summary>
        /// The second SmartPost amount calls OnPropertyChanged on every assignment, whether or not
        /// the value changed.
        /// </summary>
        private decimal _SPHandlingAmount2;
        /// <summary>
        /// SmartPost Handling Amount 2
        /// </summary> 
        [Description("SmartPost Handling Amount 2")]
        public decimal SPHandlingAmount2
        {
            get { return _SPHandlingAmount2; }
            set
            {
                _SPHandlingAmount2 = value;
                OnPropertyChanged("SPHandlingAmount2");
            }
        }

        //Intl First
        private HandlingChargeType _IntlFirstHandlingChargeType1;
        /// <summary>
        /// Intl First Handling Charge Type 1
        /// </summary> 
        [Description("Intl First Handling Charge Type 1")]
        public HandlingChargeType IntlFirstHandlingChargeType1
        {
            // The Intl First block starts the international services. It uses the "IntlFirst"
            // prefix but has the same shape as the domestic blocks.
            get { return _IntlFirstHandlingChargeType1; }
            set
            {
                // The setter stores and then notifies, and no currency or region logic is applied
                // to the value.
                _IntlFirstHandlingChargeType1 = value;
                OnPropertyChanged("IntlFirstHandlingChargeType1");
            }
        }
        /// <summary>
        /// The second Intl First charge type accepts any HandlingChargeType, independent of the
        /// first.
        /// </summary>
        private HandlingChargeType _IntlFirstHandlingChargeType2;
        /// <summary>
        /// Intl First Handling Charge Type 2
        /// </summary> 
        [Description("Intl First Handling Charge Type 2")]
        public HandlingChargeType IntlFirstHandlingChargeType2
        {
            get { return _IntlFirstHandlingChargeType2; }
            set
            {
                _IntlFirstHandlingChargeType2 = value;
                OnPropertyChanged("IntlFirstHandlingChargeType2");
            }
        }

        /// <summary>
        /// The first Intl First amount carries no currency of its own. It is a bare decimal and is
        /// not converted when stored.
        /// </summary>
        private decimal _IntlFirstHandlingAmount1;
        /// <summary>
        /// Intl First Handling Amount 1
        /// </summary> 
        [Description("Intl First Handling Amount 1")]
        public decimal IntlFirstHandlingAmount1
        {
            get { return _IntlFirstHandlingAmount1; }
            set
            {
                _IntlFirstHandlingAmount1 = value;
                OnPropertyChanged("IntlFirstHandlingAmount1");
            }
        }

        /// <summary>
        /// The second Intl First amount keeps the caller's decimal unchanged, including its scale
        /// and sign.
        /// </summary>
        private decimal _IntlFirstHandlingAmount2;
        /// <summary>
        /// Intl First Handling Amount 2
        /// </summary> 
        [Description("Intl First Handling Amount 2")]
        public decimal IntlFirstHandlingAmount2
        {
            get { return _IntlFirstHandlingAmount2; }
            set
            {
                _IntlFirstHandlingAmount2 = value;
                OnPropertyChanged("IntlFirstHandlingAmount2");
            }
        }

        //Intl Priority Overnight
        private HandlingChargeType _IntlPOHandlingChargeType1;
        /// <summary>
        /// Intl Priority Overnight Handling Charge Type 1
        /// </summary> 
        [Description("Intl Priority Overnight Handling Charge Type 1")]
        public HandlingChargeType IntlPOHandlingChargeType1
        {
            // The "IntlPO" prefix keeps this block apart from the domestic "PO" block. Mixing up
            // the two prefixes in a name literal would notify the wrong property.
            get { return _IntlPOHandlingChargeType1; }
            set
            {
                // The first Intl Priority Overnight charge type is assigned directly, and nothing
                // checks it against the domestic Priority Overnight setting.
                _IntlPOHandlingChargeType1 = value;
                OnPropertyChanged("IntlPOHandlingChargeType1");
            }
        }
        /// <summary>
        /// The second Intl Priority Overnight charge type is stored without validation.
        /// </summary>
        private HandlingChargeType _IntlPOHandlingChargeType2;
        /// <summary>
        /// Intl Priority Overnight Handling Charge Type 2
        /// </summary> 
        [Description("Intl Priority Overnight Handling Charge Type 2")]
        public HandlingChargeType IntlPOHandlingChargeType2
        {
            get { return _IntlPOHandlingChargeType2; }
            set
            {
                _IntlPOHandlingChargeType2 = value;
                OnPropertyChanged("IntlPOHandlingChargeType2");
            }
        }

        /// <summary>
        /// The first Intl Priority Overnight amount starts at 0.00m after construction and accepts
        /// any decimal after that.
        /// </summary>
        private decimal _IntlPOHandlingAmount1;
        /// <summary>
        /// Intl Priority Overnight Handling Amount 1
        /// </summary> 
        [Description("Intl Priority Overnight Handling Amount 1")]
        public decimal IntlPOHandlingAmount1
        {
            get { return _IntlPOHandlingAmount1; }
            set
            {
                _IntlPOHandlingAmount1 = value;
                OnPropertyChanged("IntlPOHandlingAmount1");
            }
        }

        /// <summary>
        /// The second Intl Priority Overnight amount is written and then reported by its exact
        /// property name.
        /// </summary>
        private decimal _IntlPOHandlingAmount2;
        /// <summary>
        /// Intl Priority Overnight Handling Amount 2
        /// </summary> 
        [Description("Intl Priority Overnight Handling Amount 2")]
        public decimal IntlPOHandlingAmount2
        {
            get { return _IntlPOHandlingAmount2; }
            set
            {
                _IntlPOHandlingAmount2 = value;
                OnPropertyChanged("IntlPOHandlingAmount2");
            }
        }

        //Intl Economy
        private HandlingChargeType _IntlEconHandlingChargeType1;
        /// <summary>
        /// Intl Economy Handling Charge Type 1
        /// </summary> 
        [Description("Intl Economy Handling Charge Type 1")]
        public HandlingChargeType IntlEconHandlingChargeType1
        {
            // The Intl Economy block uses the "IntlEcon" prefix. The Intl Economy Freight block
            // further down is separate, and its identifiers insert "Freight".
            get { return _IntlEconHandlingChargeType1; }
            set
            {
                // Setting this value does not affect IntlEconFreightHandlingChargeType1. The two
                // are distinct fields with distinct notification names.
                _IntlEconHandlingChargeType1 = value;
                OnPropertyChanged("IntlEconHandlingChargeType1");
            }
        }
        /// <summary>
        /// The second Intl Economy charge type is independent of the first and accepts any
        /// HandlingChargeType.
        /// </summary>
        private HandlingChargeType _IntlEconHandlingChargeType2;
        /// <summary>
        /// Intl Economy Handling Charge Type 2
        /// </summary> 
        [Description("Intl Economy Handling Charge Type 2")]
        public HandlingChargeType IntlEconHandlingChargeType2
        {
            get { return _IntlEconHandlingChargeType2; }
            set
            {
                _IntlEconHandlingChargeType2 = value;
                OnPropertyChanged("IntlEconHandlingChargeType2");
            }
        }

        /// <summary>
        /// The first Intl Economy amount is a plain decimal with no limits enforced.
        /// </summary>
        private decimal _IntlEconHandlingAmount1;
        /// <summary>
        /// Intl Economy Handling Amount 1
        /// </summary> 
        [Description("Intl Economy Handling Amount 1")]
        public decimal IntlEconHandlingAmount1
        {
            get { return _IntlEconHandlingAmount1; }
            set
            {
                _IntlEconHandlingAmount1 = value;
                OnPropertyChanged("IntlEconHandlingAmount1");
            }
        }

        /// <summary>
        /// The second Intl Economy amount keeps exactly what it is given. For example, 10.10m stays
        /// at scale 2.
        /// </summary>
        private decimal _IntlEconHandlingAmount2;
        /// <summary>
        /// Intl Economy Handling Amount 2
        /// </summary> 
        [Description("Intl Economy Handling Amount 2")]
        public decimal IntlEconHandlingAmount2
        {
            get { return _IntlEconHandlingAmount2; }
            set
            {
                _IntlEconHandlingAmount2 = value;
                OnPropertyChanged("IntlEconHandlingAmount2");
            }
        }
        //Intl Ground
        private HandlingChargeType _IntlGroundHandlingChargeType1;
        /// <summary>
        /// Intl Ground Handling Charge Type 1
        /// </summary> 
        [Description("Intl Ground Handling Charge Type 1")]
        public HandlingChargeType IntlGroundHandlingChargeType1
        {
            // The Intl Ground block has the same four-member layout. Its getters return the
            // "IntlGround" backing fields unchanged.
            get { return _IntlGroundHandlingChargeType1; }
            set
            {
                // The first Intl Ground charge type is stored and then announced, like the others.
                _IntlGroundHandlingChargeType1 = value;
                OnPropertyChanged("IntlGroundHandlingChargeType1");
            }
        }
        /// <summary>
        /// The second Intl Ground charge type has no tie to the first in code.
        /// </summary>
        private HandlingChargeType _IntlGroundHandlingChargeType2;
        /// <summary>
        /// Intl Ground Handling Charge Type 2
        /// </summary> 
        [Description("Intl Ground Handling Charge Type 2")]
        public HandlingChargeType IntlGroundHandlingChargeType2
        {
            get { return _IntlGroundHandlingChargeType2; }
            set
            {
                _IntlGroundHandlingChargeType2 = value;
                OnPropertyChanged("IntlGroundHandlingChargeType2");
            }
        }

        /// <summary>
        /// The first Intl Ground amount accepts any decimal, including zero and negative values.
        /// </summary>
        private decimal _IntlGroundHandlingAmount1;
        /// <summary>
        /// Intl Ground Handling Amount 1
        /// </summary> 
        [Description("Intl Ground Handling Amount 1")]
        public decimal IntlGroundHandlingAmount1
        {
            get { return _IntlGroundHandlingAmount1; }
            set
            {
                _IntlGroundHandlingAmount1 = value;
                OnPropertyChanged("IntlGroundHandlingAmount1");
            }
        }

        /// <summary>
        /// The second Intl Ground amount uses the same setter pattern. Its name literal is
        /// "IntlGroundHandlingAmount2".
        /// </summary>
        private decimal _IntlGroundHandlingAmount2;
        /// <summary>
        /// Intl Ground Handling Amount 2
        /// </summary> 
        [Description("Intl Ground Handling Amount 2")]
        public decimal IntlGroundHandlingAmount2
        {
            get { return _IntlGroundHandlingAmount2; }
            set
            {
                _IntlGroundHandlingAmount2 = value;
                OnPropertyChanged("IntlGroundHandlingAmount2");
            }
        }

        //Europe First
        private HandlingChargeType _EUFirstHandlingChargeType1;
        /// <summary>
        /// Europe First Handling Charge Type 1
        /// </summary> 
        [Description("Europe First Handling Charge Type 1")]
        public HandlingChargeType EUFirstHandlingChargeType1
        {
            // The Europe First block is named with the "EUFirst" prefix in identifiers and name
            // literals.
            get { return _EUFirstHandlingChargeType1; }
            set
            {
                // The first Europe First charge type is assigned with no checks. The notification
                // goes out right after the field write.
                _EUFirstHandlingChargeType1 = value;
                OnPropertyChanged("EUFirstHandlingChargeType1");
            }
        }
        /// <summary>
        /// The second Europe First charge type's property name and literal must agree on
        /// "EUFirstHandlingChargeType2". The attribute text is separate and does not affect
        /// notifications.
        /// </summary>
        private HandlingChargeType _EUFirstHandlingChargeType2;
        /// <summary>
        /// Europe First Handling Charge Type 2
        /// </summary> 
        [Description("Euroupe First Handling Charge Type 2")]
        public HandlingChargeType EUFirstHandlingChargeType2
        {
            get { return _EUFirstHandlingChargeType2; }
            set
            {
                _EUFirstHandlingChargeType2 = value;
                OnPropertyChanged("EUFirstHandlingChargeType2");
            }
        }
        /// <summary>
        /// The first Europe First amount is stored unchanged and starts at 0.00m after
        /// construction.
        /// </summary>
        private decimal _EUFirstHandlingAmount1;
        /// <summary>
        /// Europe First Handling Amount 1
        /// </summary> 
        [Description("Europe First Handling Amount 1")]
        public decimal EUFirstHandlingAmount1
        {
            get { return _EUFirstHandlingAmount1; }
            set
            {
                _EUFirstHandlingAmount1 = value;
                OnPropertyChanged("EUFirstHandlingAmount1");
            }
        }
        /// <summary>
        /// The second Europe First amount is the last of the parcel-style groups. The freight
        /// groups start next.
        /// </summary>
        private decimal _EUFirstHandlingAmount2;
        /// <summary>
        /// Europe First Handling Amount 2
        /// </summary> 
        [Description("Europe First Handling Amount 2")]
        public decimal EUFirstHandlingAmount2
        {
            get { return _EUFirstHandlingAmount2; }
            set
            {
                _EUFirstHandlingAmount2 = value;
                OnPropertyChanged("EUFirstHandlingAmount2");
            }
        }
        //FO Freight
        private HandlingChargeType _FOFreightHandlingChargeType1;
        /// <summary>
        /// FO Freight Handling Charge Type 1
        /// </summary> 
        [Description("FO Freight Handling Charge Type 1")]
        public HandlingChargeType FOFreightHandlingChargeType1
        {
            // The freight groups begin here with "FOFreight", which is distinct from the plain
            // "FO" group at the top. Each keeps its own four fields.
            get { return _FOFreightHandlingChargeType1; }
            set
            {
                // Setting the FO Freight charge type never touches FOHandlingChargeType1, even
                // though the prefixes overlap.
                _FOFreightHandlingChargeType1 = value;
                OnPropertyChanged("FOFreightHandlingChargeType1");
            }
        }
        /// <summary>
        /// The second FO Freight charge type is stored independently and notified by its full name.
        /// </summary>
        private HandlingChargeType _FOFreightHandlingChargeType2;
        /// <summary>
        /// FO Freight Handling Charge Type 2
        /// </summary> 
        [Description("FO Freight Handling Charge Type 2")]
        public HandlingChargeType FOFreightHandlingChargeType2
        {
            get { return _FOFreightHandlingChargeType2; }
            set
            {
                _FOFreightHandlingChargeType2 = value;
                OnPropertyChanged("FOFreightHandlingChargeType2");
            }
        }
        /// <summary>
        /// The first FO Freight amount is a plain decimal and is not scaled by weight or anything
        /// else here.
        /// </summary>
        private decimal _FOFreightHandlingAmount1;
        /// <summary>
        /// FO Freight Handling Amount 1
        /// </summary> 
        [Description("FO Freight Handling Amount 1")]
        public decimal FOFreightHandlingAmount1
        {
            get { return _FOFreightHandlingAmount1; }
            set
            {
                _FOFreightHandlingAmount1 = value;
                OnPropertyChanged("FOFreightHandlingAmount1");
            }
        }
        /// <summary>
        /// The second FO Freight amount keeps any value as given. Assigning 0m again still raises a
        /// notification.
        /// </summary>
        private decimal _FOFreightHandlingAmount2;
        /// <summary>
        /// FO Freight Handling Amount 2
        /// </summary> 
        [Description("FO Freight Handling Amount 2")]
        public decimal FOFreightHandlingAmount2
        {
            get { return _FOFreightHandlingAmount2; }
            set
            {
                _FOFreightHandlingAmount2 = value;
                OnPropertyChanged("FOFreightHandlingAmount2");
            }
        }

        //1 Day Freight
        private HandlingChargeType _OneDayFreightHandlingChargeType1;
        /// <summary>
        /// 1Day Freight Handling Charge Type 1
        /// </summary> 
        [Description("1Day Freight Handling Charge Type 1")]
        public HandlingChargeType OneDayFreightHandlingChargeType1
        {
            // The 1 Day Freight group is spelled "OneDay" in identifiers, since names cannot begin
            // with a digit, and "1Day" in display text.
            get { return _OneDayFreightHandlingChargeType1; }
            set
            {
                // The first 1 Day Freight charge type is written first and then reported, the same
                // as every setter in this model.
                _OneDayFreightHandlingChargeType1 = value;
                OnPropertyChanged("OneDayFreightHandlingChargeType1");
            }
        }
        /// <summary>
        /// The second 1 Day Freight charge type has the same independent storage as the other
        /// second slots.
        /// </summary>
        private HandlingChargeType _OneDayFreightHandlingChargeType2;

        /// <summary>
        /// 1Day Freight Handling Charge Type 2
        /// </summary> 
        [Description("1Day Freight Handling Charge Type 2")]
        public HandlingChargeType OneDayFreightHandlingChargeType2
        {
            get { return _OneDayFreightHandlingChargeType2; }
            set
            {
                _OneDayFreightHandlingChargeType2 = value;
                OnPropertyChanged("OneDayFreightHandlingChargeType2");
            }
        }

        /// <summary>
        /// The first 1 Day Freight amount accepts any decimal. Nothing keeps it above or below the
        /// second amount.
        /// </summary>
        private decimal _OneDayFreightHandlingAmount1;
        /// <summary>
        /// 1Day Freight Handling Amount 1
        /// </summary> 
        [Description("1Day Freight Handling Amount 1")]
        public decimal OneDayFreightHandlingAmount1
        {
            get { return _OneDayFreightHandlingAmount1; }
            set
            {
                _OneDayFreightHandlingAmount1 = value;
                OnPropertyChanged("OneDayFreightHandlingAmount1");
            }
        }

        /// <summary>
        /// The second 1 Day Freight amount's notification literal must match the property name
        /// character for character.
        /// </summary>
        private decimal _OneDayFreightHandlingAmount2;
        /// <summary>
        /// 1Day Freight Handling Amount 2
        /// </summary> 
        [Description("1Day Freight Handling Amount 2")]
        public decimal OneDayFreightHandlingAmount2
        {
            get { return _OneDayFreightHandlingAmount2; }
            set
            {
                _OneDayFreightHandlingAmount2 = value;
                OnPropertyChanged("OneDayFreightHandlingAmount2");
            }
        }

        //2 Day Freight
        private HandlingChargeType _TwoDayFreightHandlingChargeType1;
        /// <summary>
        /// 2Day Freight Handling Charge Type 1
        /// </summary> 
        [Description("2Day Freight Handling Charge Type 1")]
        public HandlingChargeType TwoDayFreightHandlingChargeType1
        {
            // The 2 Day Freight group ("TwoDayFreight") is distinct from the parcel 2 Day group
            // ("TwoDay"). Their fields never share values.
            get { return _TwoDayFreightHandlingChargeType1; }
            set
            {
                // The first 2 Day Freight charge type is stored without validation and then
                // reported.
                _TwoDayFreightHandlingChargeType1 = value;
                OnPropertyChanged("TwoDayFreightHandlingChargeType1");
            }
        }
        /// <summary>
        /// The second 2 Day Freight charge type can hold the same value as the first. No uniqueness
        /// is enforced.
        /// </summary>
        private HandlingChargeType _TwoDayFreightHandlingChargeType2;

        /// <summary>
        /// 2Day Freight Handling Charge Type 2
        /// </summary> 
        [Description("2Day Freight Handling Charge Type 2")]
        public HandlingChargeType TwoDayFreightHandlingChargeType2
        {
            get { return _TwoDayFreightHandlingChargeType2; }
            set
            {
                _TwoDayFreightHandlingChargeType2 = value;
                OnPropertyChanged("TwoDayFreightHandlingChargeType2");
            }
        }

        /// <summary>
        /// The first 2 Day Freight amount keeps the given scale. For example, 100m prints as "100",
        /// not "100.00".
        /// </summary>
        private decimal _TwoDayFreightHandlingAmount1;
        /// <summary>
        /// 2Day Freight Handling Amount 1
        /// </summary> 
        [Description("2Day Freight Handling Amount 1")]
        public decimal TwoDayFreightHandlingAmount1
        {
            get { return _TwoDayFreightHandlingAmount1; }
            set
            {
                _TwoDayFreightHandlingAmount1 = value;
                OnPropertyChanged("TwoDayFreightHandlingAmount1");
            }
        }

        /// <summary>
        /// The second 2 Day Freight amount has a plain getter and setter, with no derived value.
        /// </summary>
        private decimal _TwoDayFreightHandlingAmount2;
        /// <summary>
        /// 2Day Freight Handling Amount 2
        /// </summary> 
        [Description("2Day Freight Handling Amount 2")]
        public decimal TwoDayFreightHandlingAmount2
        {
            get { return _TwoDayFreightHandlingAmount2; }
            set
            {
                _TwoDayFreightHandlingAmount2 = value;
                OnPropertyChanged("TwoDayFreightHandlingAmount2");
            }
        }

        //3 Day Freight
        private HandlingChargeType _ThreeDayFreightHandlingChargeType1;
        /// <summary>
        /// 3Day Freight Handling Charge Type 1
        /// </summary> 
        [Description("3Day Freight Handling Charge Type 1")]
        public HandlingChargeType ThreeDayFreightHandlingChargeType1
        {
            // The 3 Day Freight group uses the "ThreeDay" prefix in identifiers. Its getters
            // return the fields unchanged.
            get { return _ThreeDayFreightHandlingChargeType1; }
            set
            {
                // The first 3 Day Freight charge type is assigned and then notified.
                _ThreeDayFreightHandlingChargeType1 = value;
                OnPropertyChanged("ThreeDayFreightHandlingChargeType1");
            }
        }
        /// <summary>
        /// The name literal for the second 3 Day Freight charge type is
        /// "ThreeDayFreightHandlingChargeType2" and must track any rename of the property.
        /// </summary>
        private HandlingChargeType _ThreeDayFreightHandlingChargeType2;
        /// <summary>
        /// 3Day Freight Handling Charge Type 2
        /// </summary> 
        [Description("23Day Freight Handling Charge Type 2")]
        public HandlingChargeType ThreeDayFreightHandlingChargeType2
        {
            get { return _ThreeDayFreightHandlingChargeType2; }
            set
            {
                _ThreeDayFreightHandlingChargeType2 = value;
                OnPropertyChanged("ThreeDayFreightHandlingChargeType2");
            }
        }

        /// <summary>
        /// The first 3 Day Freight amount is a plain decimal with no bounds.
        /// </summary>
        private decimal _ThreeDayFreightHandlingAmount1;
        /// <summary>
        /// 3Day Freight Handling Amount 1
        /// </summary> 
        [Description("3Day Freight Handling Amount 1")]
        public decimal ThreeDayFreightHandlingAmount1
        {
            get { return _ThreeDayFreightHandlingAmount1; }
            set
            {
                _ThreeDayFreightHandlingAmount1 = value;
                OnPropertyChanged("ThreeDayFreightHandlingAmount1");
            }
        }

        /// <summary>
        /// The second 3 Day Freight amount keeps its value as given and reports each set.
        /// </summary>
        private decimal _ThreeDayFreightHandlingAmount2;
        /// <summary>
        /// 3Day Freight Handling Amount 2
        /// </summary> 
        [Description("3Day Freight Handling Amount 2")]
        public decimal ThreeDayFreightHandlingAmount2
        {
            get { return _ThreeDayFreightHandlingAmount2; }
            set
            {
                _ThreeDayFreightHandlingAmount2 = value;
                OnPropertyChanged("ThreeDayFreightHandlingAmount2");
            }
        }
        //Intl PO Freight
        private HandlingChargeType _IntlPOFreightHandlingChargeType1;
        /// <summary>
        /// Intl PO Freight Handling Charge Type 1
        /// </summary> 
        [Description("Intl PO Freight Handling Charge Type 1")]
        public HandlingChargeType IntlPOFreightHandlingChargeType1
        {
            // The Intl PO Freight block is separate from both "IntlPO" and "PO". Each prefix owns
            // its own backing fields.
            get { return _IntlPOFreightHandlingChargeType1; }
            set
            {
                // The first Intl PO Freight charge type is stored and then reported by name.
                _IntlPOFreightHandlingChargeType1 = value;
                OnPropertyChanged("IntlPOFreightHandlingChargeType1");
            }
        }
        /// <summary>
        /// The second Intl PO Freight charge type is stored without checking it against the first.
        /// </summary>
        private HandlingChargeType _IntlPOFreightHandlingChargeType2;
        /// <summary>
        /// Intl PO Freight Handling Charge Type 2
        /// </summary> 
        [Description("Intl PO Freight Handling Charge Type 2")]
        public HandlingChargeType IntlPOFreightHandlingChargeType2
        {
            get { return _IntlPOFreightHandlingChargeType2; }
            set
            {
                _IntlPOFreightHandlingChargeType2 = value;
                OnPropertyChanged("IntlPOFreightHandlingChargeType2");
            }
        }
        /// <summary>
        /// The first Intl PO Freight amount is a decimal stored as is, with no conversion for
        /// currency or weight.
        /// </summary>
        private decimal _IntlPOFreightHandlingAmount1;
        /// <summary>
        /// Intl PO Freight Handling Amount 1
        /// </summary> 
        [Description("Intl PO Freight Handling Amount 1")]
        public decimal IntlPOFreightHandlingAmount1
        {
            get { return _IntlPOFreightHandlingAmount1; }
            set
            {
                _IntlPOFreightHandlingAmount1 = value;
                OnPropertyChanged("IntlPOFreightHandlingAmount1");
            }
        }
        /// <summary>
        /// The second Intl PO Freight amount notifies on every assignment, including unchanged
        /// values.
        /// </summary>
        private decimal _IntlPOFreightHandlingAmount2;
        /// <summary>
        /// Intl PO Freight Handling Amount 2
        /// </summary> 
        [Description("Intl PO Freight Handling Amount 2")]
        public decimal IntlPOFreightHandlingAmount2
        {
            get { return _IntlPOFreightHandlingAmount2; }
            set
            {
                _IntlPOFreightHandlingAmount2 = value;
                OnPropertyChanged("IntlPOFreightHandlingAmount2");
            }
        }
        //Intl Economy Freight
        private HandlingChargeType _IntlEconFreightHandlingChargeType1;
        /// <summary>
        /// Intl Economy Freight Handling Charge Type 1
        /// </summary> 
        [Description("Intl Economy Freight Handling Charge Type 1")]
        public HandlingChargeType IntlEconFreightHandlingChargeType1
        {
            // The Intl Economy Freight block uses the "IntlEconFreight" prefix. Its getters expose
            // the four fields directly.
            get { return _IntlEconFreightHandlingChargeType1; }
            set
            {
                // The first Intl Economy Freight charge type is written before notification, so
                // handlers read the updated value.
                _IntlEconFreightHandlingChargeType1 = value;
                OnPropertyChanged("IntlEconFreightHandlingChargeType1");
            }
        }
        /// <summary>
        /// The second Intl Economy Freight charge type accepts any enum value, including integers
        /// with no named member.
        /// </summary>
        private HandlingChargeType _IntlEconFreightHandlingChargeType2;
        /// <summary>
        /// Intl Economy Freight Handling Charge Type 2
        /// </summary> 
        [Description("Intl Economy Freight Handling Charge Type 2")]
        public HandlingChargeType IntlEconFreightHandlingChargeType2
        {
            get { return _IntlEconFreightHandlingChargeType2; }
            set
            {
                _IntlEconFreightHandlingChargeType2 = value;
                OnPropertyChanged("IntlEconFreightHandlingChargeType2");
            }
        }
        /// <summary>
        /// The first Intl Economy Freight amount has no rounding. For example, 0.333m stays 0.333.
        /// </summary>
        private decimal _IntlEconFreightHandlingAmount1;
        /// <summary>
        /// Intl Economy Freight Handling Amount 1
        /// </summary> 
        [Description("Intl Economy Freight Handling Amount 1")]
        public decimal IntlEconFreightHandlingAmount1
        {
            get { return _IntlEconFreightHandlingAmount1; }
            set
            {
                _IntlEconFreightHandlingAmount1 = value;
                OnPropertyChanged("IntlEconFreightHandlingAmount1");
            }
        }
        /// <summary>
        /// The second Intl Economy Freight amount uses the same store-then-notify pattern with its
        /// exact property name.
        /// </summary>
        private decimal _IntlEconFreightHandlingAmount2;
        /// <summary>
        /// Intl Economy Freight Handling Amount 2
        /// </summary> 
        [Description("Intl Economy Freight Handling Amount 2")]
        public decimal IntlEconFreightHandlingAmount2
        {
            get { return _IntlEconFreightHandlingAmount2; }
            set
            {
                _IntlEconFreightHandlingAmount2 = value;
                OnPropertyChanged("IntlEconFreightHandlingAmount2");
            }
        }

        //LTL PO Freight
        private HandlingChargeType _LTLPOFreightHandlingChargeType1;
        /// <summary>
        /// LTL PO Freight Handling Charge Type 1
        /// </summary> 
        [Description("LTL PO Freight Handling Charge Type 1")]
        public HandlingChargeType LTLPOFreightHandlingChargeType1
        {
            // The LTL PO Freight block uses the "LTLPOFreight" prefix, which keeps it apart from
            // "IntlPOFreight" and "PO".
            get { return _LTLPOFreightHandlingChargeType1; }
            set
            {
                // The first LTL PO Freight charge type is stored with no checks and then reported.
                _LTLPOFreightHandlingChargeType1 = value;
                OnPropertyChanged("LTLPOFreightHandlingChargeType1");
            }
        }
        /// <summary>
        /// The second LTL PO Freight charge type is stored independently of the first.
        /// </summary>
        private HandlingChargeType _LTLPOFreightHandlingChargeType2;
        /// <summary>
        /// LTL PO Freight Handling Charge Type 2
        /// </summary> 
        [Description("LTL PO Freight Handling Charge Type 2")]
        public HandlingChargeType LTLPOFreightHandlingChargeType2
        {
            get { return _LTLPOFreightHandlingChargeType2; }
            set
            {
                _LTLPOFreightHandlingChargeType2 = value;
                OnPropertyChanged("LTLPOFreightHandlingChargeType2");
            }
        }
        /// <summary>
        /// The first LTL PO Freight amount accepts any decimal, including negative values.
        /// </summary>
        private decimal _LTLPOFreightHandlingAmount1;
        /// <summary>
        /// LTL PO Freight Handling Amount 1
        /// </summary> 
        [Description("LTL PO Freight Handling Amount 1")]
        public decimal LTLPOFreightHandlingAmount1
        {
            get { return _LTLPOFreightHandlingAmount1; }
            set
            {
                _LTLPOFreightHandlingAmount1 = value;
                OnPropertyChanged("LTLPOFreightHandlingAmount1");
            }
        }
        /// <summary>
        /// The second LTL PO Freight amount reports its change by name right after the write.
        /// </summary>
        private decimal _LTLPOFreightHandlingAmount2;
        /// <summary>
        /// LTL PO Freight Handling Amount 2
        /// </summary> 
        [Description("LTL PO Freight Handling Amount 2")]
        public decimal LTLPOFreightHandlingAmount2
        {
            get { return _LTLPOFreightHandlingAmount2; }
            set
            {
                _LTLPOFreightHandlingAmount2 = value;
                OnPropertyChanged("LTLPOFreightHandlingAmount2");
            }
        }
        //LTL Economy Freight
        private HandlingChargeType _LTLEconFreightHandlingChargeType1;
        /// <summary>
        /// LTL Economy Freight Handling Charge Type 1
        /// </summary> 
        [Description("LTL Economy Freight Handling Charge Type 1")]
        public HandlingChargeType LTLEconFreightHandlingChargeType1
        {
            // The LTL Economy Freight block has the same four-member layout. Its getters return
            // the fields unchanged.
            get { return _LTLEconFreightHandlingChargeType1; }
            set
            {
                // The first LTL Economy Freight charge type is assigned and then notified, with no
                // equality check.
                _LTLEconFreightHandlingChargeType1 = value;
                OnPropertyChanged("LTLEconFreightHandlingChargeType1");
            }
        }
        /// <summary>
        /// The second LTL Economy Freight charge type is independent, and any HandlingChargeType is
        /// allowed.
        /// </summary>
        private HandlingChargeType _LTLEconFreightHandlingChargeType2;
        /// <summary>
        /// LTL Economy Freight Handling Charge Type 2
        /// </summary> 
        [Description("LTL Economy Freight Handling Charge Type 2")]
        public HandlingChargeType LTLEconFreightHandlingChargeType2
        {
            get { return _LTLEconFreightHandlingChargeType2; }
            set
            {
                _LTLEconFreightHandlingChargeType2 = value;
                OnPropertyChanged("LTLEconFreightHandlingChargeType2");
            }
        }

        /// <summary>
        /// The first LTL Economy Freight amount keeps the scale and sign it is given.
        /// </summary>
        private decimal _LTLEconFreightHandlingAmount1;
        /// <summary>
        /// LTL Economy Freight Handling Amount 1
        /// </summary> 
        [Description("LTL Economy Freight Handling Amount 1")]
        public decimal LTLEconFreightHandlingAmount1
        {
            get { return _LTLEconFreightHandlingAmount1; }
            set
            {
                _LTLEconFreightHandlingAmount1 = value;
                OnPropertyChanged("LTLEconFreightHandlingAmount1");
            }
        }
        /// <summary>
        /// The second LTL Economy Freight amount is stored and reported the same way as the other
        /// amounts.
        /// </summary>
        private decimal _LTLEconFreightHandlingAmount2;
        /// <summary>
        /// LTL Economy Freight Handling Amount 2
        /// </summary> 
        [Description("LTL Economy Freight Handling Amount 2")]
        public decimal LTLEconFreightHandlingAmount2
        {
            get { return _LTLEconFreightHandlingAmount2; }
            set
            {
                _LTLEconFreightHandlingAmount2 = value;
                OnPropertyChanged("LTLEconFreightHandlingAmount2");
            }
        }

        //Freight Direct Basic
        private HandlingChargeType _FreightDirectBasicHandlingChargeType1;
        /// <summary>
        /// Freight Direct Basic Handling Charge Type 1
        /// </summary> 
        [Description("Freight Direct Basic Handling Charge Type 1")]
        public HandlingChargeType FreightDirectBasicHandlingChargeType1
        {
            // The Freight Direct groups that follow have long prefixes. The property name, field
            // name and literal must all carry the same full prefix.
            get { return _FreightDirectBasicHandlingChargeType1; }
            set
            {
                // The first Freight Direct Basic charge type is written first, and
                // OnPropertyChanged is called afterwards.
                _FreightDirectBasicHandlingChargeType1 = value;
                OnPropertyChanged("FreightDirectBasicHandlingChargeType1");
            }
        }
        /// <summary>
        /// The second Freight Direct Basic charge type is stored apart from the By Appt variant
        /// that follows. Those use the "FreightDirectBasicByAppt" prefix.
        /// </summary>
        private HandlingChargeType _FreightDirectBasicHandlingChargeType2;
        /// <summary>
        /// Freight Direct Basic Handling Charge Type 2
        /// </summary> 
        [Description("Freight Direct Basic Handling Charge Type 2")]
        public HandlingChargeType FreightDirectBasicHandlingChargeType2
        {
            get { return _FreightDirectBasicHandlingChargeType2; }
            set
            {
                _FreightDirectBasicHandlingChargeType2 = value;
                OnPropertyChanged("FreightDirectBasicHandlingChargeType2");
            }
        }
        /// <summary>
        /// The first Freight Direct Basic amount is a plain decimal that starts at 0.00m after
        /// construction.
        /// </summary>
        private decimal _FreightDirectBasicHandlingAmount1;
        /// <summary>
        /// Freight Direct Basic Handling Amount 1
        /// </summary> 
        [Description("Freight Direct Basic Handling Amount 1")]
        public decimal FreightDirectBasicHandlingAmount1
        {
            get { return _FreightDirectBasicHandlingAmount1; }
            set
            {
                _FreightDirectBasicHandlingAmount1 = value;
                OnPropertyChanged("FreightDirectBasicHandlingAmount1");
            }
        }
        /// <summary>
        /// The second Freight Direct Basic amount keeps its value as given, with no rounding.
        /// </summary>
        private decimal _FreightDirectBasicHandlingAmount2;
        /// <summary>
        /// Freight Direct Basic Handling Amount 2
        /// </summary> 
        [Description("Freight Direct Basic Handling Amount 2")]
        public decimal FreightDirectBasicHandlingAmount2
        {
            get { return _FreightDirectBasicHandlingAmount2; }
            set
            {
                _FreightDirectBasicHandlingAmount2 = value;
                OnPropertyChanged("FreightDirectBasicHandlingAmount2");
            }
        }

        //Freight Direct Basic By Appt
        private HandlingChargeType _FreightDirectBasicByApptHandlingChargeType1;
        /// <summary>
        /// Freight Direct Basic by Appointment Handling Charge Type 1
        /// </summary> 
        [Description("Freight Direct Basic by Appointment Handling Charge Type 1")]
        public HandlingChargeType FreightDirectBasicByApptHandlingChargeType1
        {
            // The By Appt block shares the "FreightDirectBasic" stem but has its own fields, so it
            // never reads or changes the Basic group's values.
            get { return _FreightDirectBasicByApptHandlingChargeType1; }
            set
            {
                // The first By Appt charge type is stored and then announced by its full name.
                _FreightDirectBasicByApptHandlingChargeType1 = value;
                OnPropertyChanged("FreightDirectBasicByApptHandlingChargeType1");
            }
        }
        /// <summary>
        /// The second By Appt charge type accepts any HandlingChargeType with no checks.
        /// </summary>
        private HandlingChargeType _FreightDirectBasicByApptHandlingChargeType2;
        /// <summary>
        /// Freight Direct Basic by Appointment Handling Charge Type 2
        /// </summary> 
        [Description("Freight Direct Basic by Appointment Handling Charge Type 2")]
        public HandlingChargeType FreightDirectBasicByApptHandlingChargeType2
        {
            get { return _FreightDirectBasicByApptHandlingChargeType2; }
            set
            {
                _FreightDirectBasicByApptHandlingChargeType2 = value;
                OnPropertyChanged("FreightDirectBasicByApptHandlingChargeType2");
            }
        }
        /// <summary>
        /// The first By Appt amount accepts any decimal, including zero.
        /// </summary>
        private decimal _FreightDirectBasicByApptHandlingAmount1;
        /// <summary>
        /// Freight Direct Basic by Appointment Handling Amount 1
        /// </summary> 
        [Description("Freight Direct Basic by Appointment Handling Amount 1")]
        public decimal FreightDirectBasicByApptHandlingAmount1
        {
            get { return _FreightDirectBasicByApptHandlingAmount1; }
            set
            {
                _FreightDirectBasicByApptHandlingAmount1 = value;
                OnPropertyChanged("FreightDirectBasicByApptHandlingAmount1");
            }
        }
        /// <summary>
        /// The second By Appt amount has the longest name literal in the class. A one-character
        /// typo here means the wrong name, or a name no property has, gets notified.
        /// </summary>
        private decimal _FreightDirectBasicByApptHandlingAmount2;
        /// <summary>
        /// Freight Direct Basic by Appointment Handling Amount 2
        /// </summary> 
        [Description("Freight Direct Basic by Appointment Handling Amount 2")]
        public decimal FreightDirectBasicByApptHandlingAmount2
        {
            get { return _FreightDirectBasicByApptHandlingAmount2; }
            set
            {
                _FreightDirectBasicByApptHandlingAmount2 = value;
                OnPropertyChanged("FreightDirectBasicByApptHandlingAmount2");
            }
        }

        //Freight Direct Standard
        private HandlingChargeType _FreightDirectStandardHandlingChargeType1;
        /// <summary>
        /// Freight Direct Standard Handling Charge Type 1
        /// </summary> 
        [Description("Freight Direct Standard Handling Charge Type 1")]
        public HandlingChargeType FreightDirectStandardHandlingChargeType1
        {
            // The Freight Direct Standard block uses the same layout. Its getters return the
            // fields directly.
            get { return _FreightDirectStandardHandlingChargeType1; }
            set
            {
                // The first Freight Direct Standard charge type is written and then reported.
                _FreightDirectStandardHandlingChargeType1 = value;
                OnPropertyChanged("FreightDirectStandardHandlingChargeType1");
            }
        }
        /// <summary>
        /// The second Freight Direct Standard charge type is kept apart from the first.
        /// </summary>
        private HandlingChargeType _FreightDirectStandardHandlingChargeType2;
        /// <summary>
        /// Freight Direct Standard Handling Charge Type 2
        /// </summary> 
        [Description("Freight Direct Standard Handling Charge Type 2")]
        public HandlingChargeType FreightDirectStandardHandlingChargeType2
        {
            get { return _FreightDirectStandardHandlingChargeType2; }
            set
            {
                _FreightDirectStandardHandlingChargeType2 = value;
                OnPropertyChanged("FreightDirectStandardHandlingChargeType2");
            }
        }
        /// <summary>
        /// The first Freight Direct Standard amount is stored without range checks.
        /// </summary>
        private decimal _FreightDirectStandardHandlingAmount1;
        /// <summary>
        /// Freight Direct Standard Handling Amount 1
        /// </summary> 
        [Description("Freight Direct Standard Handling Amount 1")]
        public decimal FreightDirectStandardHandlingAmount1
        {
            get { return _FreightDirectStandardHandlingAmount1; }
            set
            {
                _FreightDirectStandardHandlingAmount1 = value;
                OnPropertyChanged("FreightDirectStandardHandlingAmount1");
            }
        }
        /// <summary>
        /// The second Freight Direct Standard amount notifies on every set, even when the value is
        /// unchanged.
        /// </summary>
        private decimal _FreightDirectStandardHandlingAmount2;
        /// <summary>
        /// Freight Direct Standard Handling Amount 2
        /// </summary> 
        [Description("Freight Direct Standard Handling Amount 2")]
        public decimal FreightDirectStandardHandlingAmount2
        {
            get { return _FreightDirectStandardHandlingAmount2; }
            set
            {
                _FreightDirectStandardHandlingAmount2 = value;
                OnPropertyChanged("FreightDirectStandardHandlingAmount2");
            }
        }

        //Freight Direct Premium
        private HandlingChargeType _FreightDirectPremiumHandlingChargeType1;
        /// <summary>
        /// Freight Direct Premium Handling Charge Type 1
        /// </summary> 
        [Description("Freight Direct Premium Handling Charge Type 1")]
        public HandlingChargeType FreightDirectPremiumHandlingChargeType1
        {
            // The Freight Direct Premium block is the last group of properties. The constructor
            // follows it.
            get { return _FreightDirectPremiumHandlingChargeType1; }
            set
            {
                // The first Freight Direct Premium charge type is stored first so that handlers
                // read the new value.
                _FreightDirectPremiumHandlingChargeType1 = value;
                OnPropertyChanged("FreightDirectPremiumHandlingChargeType1");
            }
        }
        /// <summary>
        /// The second Freight Direct Premium charge type is independent of the first.
        /// </summary>
        private HandlingChargeType _FreightDirectPremiumHandlingChargeType2;
        /// <summary>
        /// Freight Direct Premium Handling Charge Type 2
        /// </summary> 
        [Description("Freight Direct Premium Handling Charge Type 2")]
        public HandlingChargeType FreightDirectPremiumHandlingChargeType2
        {
            get { return _FreightDirectPremiumHandlingChargeType2; }
            set
            {
                _FreightDirectPremiumHandlingChargeType2 = value;
                OnPropertyChanged("FreightDirectPremiumHandlingChargeType2");
            }
        }
        /// <summary>
        /// The first Freight Direct Premium amount keeps decimal scale. For example, 9.90m prints
        /// as "9.90".
        /// </summary>
        private decimal _FreightDirectPremiumHandlingAmount1;
        /// <summary>
        /// Freight Direct Premium Handling Amount 1
        /// </summary> 
        [Description("Freight Direct Premium Handling Amount 1")]
        public decimal FreightDirectPremiumHandlingAmount1
        {
            get { return _FreightDirectPremiumHandlingAmount1; }
            set
            {
                _FreightDirectPremiumHandlingAmount1 = value;
                OnPropertyChanged("FreightDirectPremiumHandlingAmount1");
            }
        }
        /// <summary>
        /// The second Freight Direct Premium amount has a notification literal that must match
        /// "FreightDirectPremiumHandlingAmount2".
        /// </summary>
        private decimal _FreightDirectPremiumHandlingAmount2;
        /// <summary>
        /// Freight Direct Premium Handling Amount 2
        /// </summary> 
        [Description("Freight Direct Premium Handling Amount 2")]
        public decimal FreightDirectPremiumHandlingAmount2
        {
            get { return _FreightDirectPremiumHandlingAmount2; }
            set
            {
                _FreightDirectPremiumHandlingAmount2 = value;
                OnPropertyChanged("FreightDirectPremiumHandlingAmount2");
            }
        }

        /// <summary>
        /// Each assignment in this constructor goes through a public setter rather than a field, so
        /// each one calls OnPropertyChanged while the object is still being built. Amounts get
        /// 0.00m rather than being left at the field default. Decimal keeps trailing zeros, so
        /// 0.00m formats as "0.00" while default(decimal) formats as "0", yet both compare equal to
        /// 0m.
        /// </summary>
        public AdvHandlingSettings()
        {
            // Within each group, the two charge types are set before the two amounts. The order
            // does not matter, because no setter reads any other property.
            FOHandlingChargeType1 = HandlingChargeType.NONE;
            FOHandlingChargeType2 = HandlingChargeType.NONE;
            // Amount 1 goes from its field default to 0.00m. The value compares equal to zero but
            // now carries two decimal places.
            FOHandlingAmount1 = 0.00m;
            FOHandlingAmount2 = 0.00m;

            // The Priority Overnight reset repeats the same four assignments, and each one
            // produces its own notification.
            POHandlingChargeType1 = HandlingChargeType.NONE;
            POHandlingChargeType2 = HandlingChargeType.NONE;
            POHandlingAmount1 = 0.00m;
            POHandlingAmount2 = 0.00m;

            SOHandlingChargeType1 = HandlingChargeType.NONE;
            SOHandlingChargeType2 = HandlingChargeType.NONE;
            SOHandlingAmount1 = 0.00m;
            SOHandlingAmount2 = 0.00m;

            TwoDayHandlingChargeType1 = HandlingChargeType.NONE;
            TwoDayHandlingChargeType2 = HandlingChargeType.NONE;
            TwoDayHandlingAmount1 = 0.00m;
            TwoDayHandlingAmount2 = 0.00m;

            TwoDayAMHandlingChargeType1 = HandlingChargeType.NONE;
            TwoDayAMHandlingChargeType2 = HandlingChargeType.NONE;
            TwoDayAMHandlingAmount1 = 0.00m;
            TwoDayAMHandlingAmount2 = 0.00m;

            ExpSaverHandlingChargeType1 = HandlingChargeType.NONE;
            ExpSaverHandlingChargeType2 = HandlingChargeType.NONE;
            ExpSaverHandlingAmount1 = 0.00m;
            ExpSaverHandlingAmount2 = 0.00m;

            HDHandlingChargeType1 = HandlingChargeType.NONE;
            HDHandlingChargeType2 = HandlingChargeType.NONE;
            HDHandlingAmount1 = 0.00m;
            HDHandlingAmount2 = 0.00m;

            GroundHandlingChargeType1 = HandlingChargeType.NONE;
            GroundHandlingChargeType2 = HandlingChargeType.NONE;
            GroundHandlingAmount1 = 0.00m;
            GroundHandlingAmount2 = 0.00m;

            // The MWT group is reset like the groups around it, with NONE for both charge types
            // and 0.00m for both amounts.
            MWTHandlingChargeType1 = HandlingChargeType.NONE;
            MWTHandlingChargeType2 = HandlingChargeType.NONE;
            MWTHandlingAmount1 = 0.00m;
            MWTHandlingAmount2 = 0.00m;

            // The SmartPost group is reset through its setters with the same starting values.
            SPHandlingChargeType1 = HandlingChargeType.NONE;
            SPHandlingChargeType2 = HandlingChargeType.NONE;
            SPHandlingAmount1 = 0.00m;
            SPHandlingAmount2 = 0.00m;

            IntlFirstHandlingChargeType1 = HandlingChargeType.NONE;
            IntlFirstHandlingChargeType2 = HandlingChargeType.NONE;
            IntlFirstHandlingAmount1 = 0.00m;
            IntlFirstHandlingAmount2 = 0.00m;

            IntlPOHandlingChargeType1 = HandlingChargeType.NONE;
            IntlPOHandlingChargeType2 = HandlingChargeType.NONE;
            IntlPOHandlingAmount1 = 0.00m;
            IntlPOHandlingAmount2 = 0.00m;

            IntlEconHandlingChargeType1 = HandlingChargeType.NONE;
            IntlEconHandlingChargeType2 = HandlingChargeType.NONE;
            IntlEconHandlingAmount1 = 0.00m;
            IntlEconHandlingAmount2 = 0.00m;

            // The Europe First reset uses the "EUFirst" properties, so each assignment notifies
            // under those names.
            EUFirstHandlingChargeType1 = HandlingChargeType.NONE;
            EUFirstHandlingChargeType2 = HandlingChargeType.NONE;
            EUFirstHandlingAmount1 = 0.00m;
            EUFirstHandlingAmount2 = 0.00m;

            // The freight group resets start here with FO Freight and follow the same four-line
            // pattern.
            FOFreightHandlingChargeType1 = HandlingChargeType.NONE;
            FOFreightHandlingChargeType2 = HandlingChargeType.NONE;
            FOFreightHandlingAmount1 = 0.00m;
            FOFreightHandlingAmount2 = 0.00m;

            OneDayFreightHandlingChargeType1 = HandlingChargeType.NONE;
            OneDayFreightHandlingChargeType2 = HandlingChargeType.NONE;
            OneDayFreightHandlingAmount1 = 0.00m;
            OneDayFreightHandlingAmount2 = 0.00m;

            TwoDayFreightHandlingChargeType1 = HandlingChargeType.NONE;
            TwoDayFreightHandlingChargeType2 = HandlingChargeType.NONE;
            TwoDayFreightHandlingAmount1 = 0.00m;
            TwoDayFreightHandlingAmount2 = 0.00m;

            ThreeDayFreightHandlingChargeType1 = HandlingChargeType.NONE;
            ThreeDayFreightHandlingChargeType2 = HandlingChargeType.NONE;
            ThreeDayFreightHandlingAmount1 = 0.00m;
            ThreeDayFreightHandlingAmount2 = 0.00m;

            IntlPOFreightHandlingChargeType1 = HandlingChargeType.NONE;
            IntlPOFreightHandlingChargeType2 = HandlingChargeType.NONE;
            IntlPOFreightHandlingAmount1 = 0.00m;
            IntlPOFreightHandlingAmount2 = 0.00m;

            IntlEconFreightHandlingChargeType1 = HandlingChargeType.NONE;
            IntlEconFreightHandlingChargeType2 = HandlingChargeType.NONE;
            IntlEconFreightHandlingAmount1 = 0.00m;
            IntlEconFreightHandlingAmount2 = 0.00m;

            LTLPOFreightHandlingChargeType1 = HandlingChargeType.NONE;
            LTLPOFreightHandlingChargeType2 = HandlingChargeType.NONE;
            LTLPOFreightHandlingAmount1 = 0.00m;
            LTLPOFreightHandlingAmount2 = 0.00m;

            LTLEconFreightHandlingChargeType1 = HandlingChargeType.NONE;
            LTLEconFreightHandlingChargeType2 = HandlingChargeType.NONE;
            LTLEconFreightHandlingAmount1 = 0.00m;
            LTLEconFreightHandlingAmount2 = 0.00m;

            // The Freight Direct resets each go through their long-named setters, so the same name
            // literals checked in the properties are passed during construction too.
            FreightDirectBasicHandlingChargeType1 = HandlingChargeType.NONE;
            FreightDirectBasicHandlingChargeType2 = HandlingChargeType.NONE;
            FreightDirectBasicHandlingAmount1 = 0.00m;
            FreightDirectBasicHandlingAmount2 = 0.00m;

            FreightDirectBasicByApptHandlingChargeType1 = HandlingChargeType.NONE;
            FreightDirectBasicByApptHandlingChargeType2 = HandlingChargeType.NONE;
            FreightDirectBasicByApptHandlingAmount1 = 0.00m;
            FreightDirectBasicByApptHandlingAmount2 = 0.00m;

            FreightDirectStandardHandlingChargeType1 = HandlingChargeType.NONE;
            FreightDirectStandardHandlingChargeType2 = HandlingChargeType.NONE;
            FreightDirectStandardHandlingAmount1 = 0.00m;
            FreightDirectStandardHandlingAmount2 = 0.00m;

            // The Freight Direct Premium group is the last one assigned in this constructor.
            FreightDirectPremiumHandlingChargeType1 = HandlingChargeType.NONE;
            FreightDirectPremiumHandlingChargeType2 = HandlingChargeType.NONE;
            FreightDirectPremiumHandlingAmount1 = 0.00m;
            // After this line, the properties set above read NONE or 0.00m until a caller changes
            // them.
            FreightDirectPremiumHandlingAmount2 = 0.00m;
        }
    }
}
