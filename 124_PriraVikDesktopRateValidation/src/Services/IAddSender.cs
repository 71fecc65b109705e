/*
 * Contract for creating a sender and its meter, returning a string.
 */
using PriraVik.BusinessObjects;

namespace PriraVik.Desktop.RateValidation.Services
{
    public interface IAddSender
    {
        string CreateSenderAndMeter(Sender s);
    }
}
