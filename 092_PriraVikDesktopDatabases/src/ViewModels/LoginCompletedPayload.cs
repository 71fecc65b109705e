/*
 * Payload with no data; subscribers receive only the event itself.
 */
namespace PriraVik.Desktop.Databases.ViewModels
{
    public class LoginCompletedPayload
    {
        public LoginCompletedPayload()
        {
        }
    }
}
