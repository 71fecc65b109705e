/*
 * Reads the scale once and returns the results.
 */
namespace PriraVik.Client.Infrastructure.Services
{
    public interface IScale
    {
        ScaleResults Read();
    }
}
