/*
 * Empty serializable settings type for the FSMS meter import job; it holds no values.
 */
using System;

namespace PriraVik.Desktop.RateValidation.TaaSJob
{
    [Serializable]
    public class FSMSMeterDownloadSettings
    {

    }
}
