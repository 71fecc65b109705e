/*
 * Delegate type: handlers take one FieldContentsEventArgs and return nothing.
 */
namespace PriraVik.Client.Infrastructure.Services
{
    public delegate void FieldContentsEvent(FieldContentsEventArgs e);
}
