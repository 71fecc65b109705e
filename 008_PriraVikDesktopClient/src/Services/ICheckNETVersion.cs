/*
 * Contract whose one method checks for .NET 4.8, given a message string.
 */
namespace PriraVik.Desktop.Client.Services
{
    public interface ICheckNETVersion
    {
        void CheckNETVersionFor48(string message);
    }
}
