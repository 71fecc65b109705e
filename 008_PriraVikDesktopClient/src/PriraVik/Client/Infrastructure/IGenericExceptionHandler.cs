/*
 * Declares two ShowException overloads that take an exception, optionally a message, and flags for
 * application closing and data-connection errors.
 */
using System;

namespace PriraVik.Client.Infrastructure
{ 
    public interface IGenericExceptionHandler
    {
        void ShowException(Exception e, bool appclosing = false, bool dataconnectionerror = false);
        void ShowException(Exception e, string Message, bool appclosing, bool dataconnectionerror);
    }
}
