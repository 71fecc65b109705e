/*
 * Each Log overload adds one argument after the previous one, in the order trace type, priority,
 * event ID, so shorter forms omit the trailing ones; another overload logs an exception.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;
using System;

namespace PELVAVIO.Shipping.BusinessObjects.Services
{
    public interface IEndOfDayLogger
    {
        void Log(string message);
        void Log(string message, TraceEventType logType);
        void Log(string message, TraceEventType logType, Priority priority);
        void Log(string message, TraceEventType logType, Priority priority, int eventID);
        void Log(Exception ex);
    }
}
