/*
 * Evaluates a time-based condition against the local clock and returns true or false to its caller
 * through ILogicItem. ProcessLogicEvent accepts only a TimeLogicSettings instance and dispatches
 * on its LogicType to one of four checks: weekday membership, a time window today, a comparison
 * with a time of day, or a match with the US holiday dates from Holiday. Each check reads
 * DateTime.Now itself, so the result depends on when the call happens and on local time. Null,
 * empty or wrongly shaped settings strings make a check return false, and parts that fail to parse
 * count as 0.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using System;
using Unity;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Link.ActionsEvents.Time.ViewModels;
using PriraVik.Desktop.Link.ActionsEvents.Time.Models;
using Microsoft.Practices.Prism.Events;
using PriraVik.DataHelper;
using System.Collections.Generic;

namespace PriraVik.Desktop.Link.ActionsEvents.Time.Logic
{
    public class TimeLogicItem : ILogicItem
    {
        #region Fields
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private ISavedScriptsAndTranslationService _scripts;
        #endregion
        #region Constructor
        public TimeLogicItem(IEventAggregator eventaggregator,
                   IUnityContainer container,
                   ILogger logger,
                   IUserSecurityPermissions securityRegistry)
        {
            this._EventAggregator = eventaggregator;
            this._Container = container;
            this._Logger = logger;
            this._SecurityRegistry = securityRegistry;
            // The service is resolved at construction, so the container must be able to supply
            // ISavedScriptsAndTranslationService by the time this item is created.
            _scripts = this._Container.Resolve<ISavedScriptsAndTranslationService>();
        }
        #endregion
        #region Implementation of ILogicItem
        public Type ControlForEditing
        {
            get
            {
                // Type of the view model offered for editing this item's settings.
                return typeof(TimeLogicConfigPopupViewModel);
            }
        }

        public string Description
        {
            get
            {
                return "Time";
            }
        }

        public Type SettingType
        {
            get
            {
                // This is also the exact type that ProcessLogicEvent requires of its settings
                // argument.
                return typeof(TimeLogicSettings);
            }
        }

        public bool ProcessLogicEvent(ref Dictionary<string, object> Values, object persistedSettings)
        {
            // Compares exact runtime types, so a subclass of TimeLogicSettings is rejected and
            // yields false; a null persistedSettings throws on GetType. Values is not read.
            if (persistedSettings.GetType() == SettingType)
            {
                TimeLogicSettings timeLogicSettings = (TimeLogicSettings)persistedSettings;
                #region Continue
                switch (timeLogicSettings.LogicType)
                {
                    case TimeCheckType.DayOfWeek:
                        return CheckDayOfWeek(timeLogicSettings.Date1);
                    case TimeCheckType.TimeBetween:
                        return CheckTimeBetween(timeLogicSettings.Date1, timeLogicSettings.Date2);
                    case TimeCheckType.TimeComparision:
                        return CheckTimeOperation(timeLogicSettings.Date1, timeLogicSettings.Operator);
                    case TimeCheckType.USHoliday:
                        return CheckUSHoliday();
                    default:
                        break;
                }
                #endregion
            }
            // Reached for a settings object of the wrong type, or for a LogicType outside the four
            // handled cases.
            return false;
        }
        #endregion
        #region Private members
        #region CheckUSHoliday
        private bool CheckUSHoliday()
        {
            System.DateTime dt_now = DateTime.Now;
            // The holiday list is rebuilt on each access. Only year, month and day are compared,
            // so the time of day of either value does not matter.
            foreach (DateTime dt in Holiday.Holidays)
            {
                if (dt_now.Year == dt.Year && dt_now.Month == dt.Month && dt_now.Day == dt.Day)
                    return true;
            }
            return false;
        }
        #endregion
        #region CheckDayOfWeek
        private bool CheckDayOfWeek(string value)
        {
            // The value is a string of digit characters where 0 is Sunday through 6 Saturday, the
            // same numbering DayOfWeek uses; any other character is skipped. For example "15"
            // returns true on Mondays and Fridays.
            if (value == null || value.Trim() == "")
                return false;
            char[] week = value.ToCharArray();
            for (int i = 0; i < week.Length; i++)
            {
                switch (week[i])
                {
                    case '0':
                        if (System.DateTime.Now.DayOfWeek == System.DayOfWeek.Sunday)
                            return true;
                        break;
                    case '1':
                        if (System.DateTime.Now.DayOfWeek == System.DayOfWeek.Monday)
                            return true;
                        break;
                    case '2':
                        if (System.DateTime.Now.DayOfWeek == System.DayOfWeek.Tuesday)
                            return true;
                        break;
                    case '3':
                        if (System.DateTime.Now.DayOfWeek == System.DayOfWeek.Wednesday)
                            return true;
                        break;
                    case '4':
                        if (System.DateTime.Now.DayOfWeek == System.DayOfWeek.Thursday)
                            return true;
                        break;
                    case '5':
                        if (System.DateTime.Now.DayOfWeek == System.DayOfWeek.Friday)
                            return true;
                        break;
                    case '6':
                        if (System.DateTime.Now.DayOfWeek == System.DayOfWeek.Saturday)
                            return true;
                        break;
                    default:
                        break;
                }
            }
            return false;
        }
        #endregion
        #region CheckTimeBetween
        private bool CheckTimeBetween(string d1, string d2)
        {
            // Each bound must split into exactly three colon-separated parts, such as 08:30:00, or
            // the check is false.
            if (d1 == null || d1.Trim() == "" || d1.Split(':').Length != 3)
                return false;
            if (d2 == null || d2.Trim() == "" || d2.Split(':').Length != 3)
                return false;
            d1 += ":00";
            d2 += ":59";
            int Year = System.DateTime.Now.Year, Month = System.DateTime.Now.Month, day = System.DateTime.Now.Day;
            int StartHour = 0, EndHour = 0, StartMin = 0, EndMin = 0;
            // Only hour and minute are read; a part that fails to parse stays 0.
            int.TryParse(d1.Split(':')[0], out StartHour);
            int.TryParse(d1.Split(':')[1], out StartMin);
            int.TryParse(d2.Split(':')[0], out EndHour);
            int.TryParse(d2.Split(':')[1], out EndMin);
            // The window runs from second 0 of the start minute to second 59 of the end minute on
            // today's date, so 08:00:00 to 17:30:00 covers 08:00:00 through 17:30:59 inclusive. If
            // the end is earlier than the start, no time matches. An hour above 23 or a minute
            // above 59 makes the DateTime constructor throw.
            System.DateTime dt1 = new System.DateTime(Year, Month, day, StartHour, StartMin, 0);
            System.DateTime dt2 = new System.DateTime(Year, Month, day, EndHour, EndMin, 59);
            if (System.DateTime.Now >= dt1 && System.DateTime.Now <= dt2)
                return true;
            else
                return false;
        }
        #endregion
        #region CheckTimeOperation
        private bool CheckTimeOperation(string d1, Operator op)
        {
            // Same shape rule as the time window: three colon-separated parts or false.
            if (d1 == null || d1.Trim() == "" || d1.Split(':').Length != 3)
                return false;
            int Year = System.DateTime.Now.Year, Month = System.DateTime.Now.Month, day = System.DateTime.Now.Day;
            int Minute = System.DateTime.Now.Minute, Hour = System.DateTime.Now.Hour, Second = System.DateTime.Now.Second;
            int HourOf1 = 0, MinuteOf1 = 0, SecondOf1 = 0;
            int.TryParse(d1.Split(':')[0], out HourOf1);
            int.TryParse(d1.Split(':')[1], out MinuteOf1);
            int.TryParse(d1.Split(':')[2], out SecondOf1);

            System.DateTime dt1 = new System.DateTime(Year, Month, day, Hour, Minute, Second);
            // The current time is taken to the second, while the target is hour:minute:00 today
            // whatever seconds were given. With 14:30:15 and Equal, the result is true only during
            // 14:30:00, and GreaterThan becomes true from 14:30:01.
            System.DateTime dt1Parameter = new System.DateTime(Year, Month, day, HourOf1, MinuteOf1, 00);
            switch (op)
            {
                case Operator.Equal:
                    return dt1 == dt1Parameter;
                case Operator.GreaterThan:
                    return dt1 > dt1Parameter;
                case Operator.GreaterThanEqual:
                    return dt1 >= dt1Parameter;
                case Operator.LessThan:
                    return dt1 < dt1Parameter;
                case Operator.LessThanEqual:
                    return dt1 <= dt1Parameter;
                case Operator.NotEqual:
                    return dt1 != dt1Parameter;
                default:
                    break;
            }
            // An Operator value outside the six handled cases gives false.
            return false;
        }
        #endregion
        #endregion
        public Type EditingType
        {
            get
            {
                // TimeItem is an empty serializable type.
                return typeof(TimeItem);
            }
        }
    }
}
