/*
 * Logger with optional named sub-logs. The GetLog overloads read the main log or a sub-log,
 * optionally for a given DateTime.
 */
using System;

namespace PriraVik.Client.Infrastructure.ServiceJobs.Services
{
    public interface ITaasLogger
    {
       void Log(string subLog, string Message);
       void Log(string Message);
       string GetLog();
       string GetLog(DateTime d);
       string GetLog(string subLogName);
       string GetLog(string subLogName, DateTime d);
    }
}
