/*
 * Contract for sending a string message asynchronously. It extends IDisposable, so whoever holds
 * one should dispose it.
 */
using System;
using System.Threading.Tasks;

namespace PriraVik.Desktop.RateValidation.FACTOR
{
    public interface IDirectMessenger : IDisposable
    {
        Task SendMessageAsync(string message);
    }
}
