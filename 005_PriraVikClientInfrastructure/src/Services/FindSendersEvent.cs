/*
 * Delegate type: handlers take one SendersEventArgs and return nothing.
 */
namespace PriraVik.Client.Infrastructure.Services
{
    public delegate void FindSendersEvent(SendersEventArgs e);
}
