/*
 * Describes one batch for selection lists and derives its display Name from JustForDisplayName and
 * InsertDate.
 */
using PriraVik.Languages.Resources;
using System;

namespace PELVAVIO.Shipping.BusinessObjects
{

    public class Batches
    {

        #region Properties

        public string BatchID { get; set; }
        public DateTime? InsertDate { get; set; }
        public string BatchTypeID { get; set; }
        public string JustForDisplayName { get; set; }

        /// <summary>
        /// Derived property using JustForDisplayName and InsertDate, used primarily for display purposes
        /// </summary>
        public string Name
        {
            get
            {
                // The failed-batch selection entry is shown as it is, without any time.
                if (JustForDisplayName == Resources.Batch_SelectFailedBatch) return Resources.Batch_SelectFailedBatch;
                string dateStr = "";
                // Date and time are separated by two spaces and hours are in 24-hour form; with no
                // InsertDate the time part stays empty.
                if (InsertDate.HasValue) dateStr = InsertDate.Value.ToString("yyyy.MM.dd  HH:mm:ss");


                if (JustForDisplayName != null && JustForDisplayName.Trim() != "")
                {
                    // A named batch gets the job-time label and the time appended, except the
                    // failure-list name, which is returned alone; an empty or blank name falls
                    // through to the label and time only.
                    if (JustForDisplayName != Resources.BatchFailureList)
                    {
                        return JustForDisplayName + Resources.Batch_JobTime + "  " + dateStr;
                    }
                    return JustForDisplayName;
                }
                return Resources.Batch_JobTime + "  " + dateStr;

            }
        }


        #endregion

        #region Constructors

        public Batches()
        {
            BatchID = "";
            InsertDate = null;
            BatchTypeID = "";
        }

        #endregion
    }
}
