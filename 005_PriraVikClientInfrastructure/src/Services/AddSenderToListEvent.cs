/*
 * Delegate type: handlers take one SenderAddEventArgs and return nothing.
 */
namespace PriraVik.Client.Infrastructure.Services
{
    public delegate void AddSenderToListEvent(SenderAddEventArgs e);
}
