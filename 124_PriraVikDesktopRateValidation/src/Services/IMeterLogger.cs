/*
 * Contract for per-meter logs: write a message, read a meter's log in full or for a date, or purge
 * the logs.
 */
using System;
using PriraVik.Desktop.RateValidation.Models;
using Microsoft.Practices.Prism.Mvvm;

namespace PriraVik.Desktop.RateValidation.Services
{
    public interface IMeterLogger
    {
        void Log(string Meter, string Message);
        string GetLog(string meter);
        string GetLog(string Meter, DateTime d);
        string PurgeLogs();
    }
}
