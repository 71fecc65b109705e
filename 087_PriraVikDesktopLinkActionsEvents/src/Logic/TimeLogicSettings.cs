/*
 * Serializable holder of one time condition's configuration, read by TimeLogicItem: LogicType
 * picks the check, Date1 and Date2 carry the time strings or weekday digits, and Operator drives
 * the time comparison.
 */
using System;
using PriraVik.DataHelper;
using PriraVik.DataHelper.Translation;
using PriraVik.Desktop.Link.ActionsEvents.Time.Models;

namespace PriraVik.Desktop.Link.ActionsEvents.Time.Logic
{
    [Serializable]
    public class TimeLogicSettings
    {
        private JoinOperation _JoinType;

        public JoinOperation JoinType
        {
            get { return _JoinType; }
            set { _JoinType = value; }
        }

        private string _TimeZone;

        public string TimeZone
        {
            get { return _TimeZone; }
            set { _TimeZone = value; }
        }

        private string _Date1;

        public string Date1
        {
            get { return _Date1; }
            set { _Date1 = value; }
        }

        private string _Date2;

        public string Date2
        {
            get { return _Date2; }
            set { _Date2 = value; }
        }

        private TimeCheckType _LogicType;

        public TimeCheckType LogicType
        {
            get { return _LogicType; }
            set { _LogicType = value; }
        }

        private Operator _Operator;

        public Operator Operator
        {
            get { return _Operator; }
            set { _Operator = value; }
        }
        public TimeLogicSettings()
        {
            // Empty strings rather than null, so an unconfigured item reaches the checks'
            // empty-string tests and evaluates to false; the defaults are a weekday check with
            // Equal.
            this.TimeZone = "";
            this.Date1 = "";
            this.Date2 = "";
            LogicType = TimeCheckType.DayOfWeek;
            Operator = Operator.Equal;
        }
    }
}
