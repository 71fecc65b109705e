using System.Net.Mail;
namespace PELVAVIO.Shipping.BusinessObjects
{
    public static class ValidateEmailAddress
    {
        /// <summary>
        /// Method determines if the email address provided is valid
        /// </summary>
        /// <param name="emailaddress">The email address to validate</param>
        public static bool IsValidEmail(string emailaddress)
        {
            try
            {
                // MailAddress throws on a badly formed address, so only the exceptions below
                // decide the result.
                var addr = new MailAddress(emailaddress);
                return true;
            }
            catch (System.FormatException) //format checking is good, this isn't bad
            {
                return false;
            }
            catch (System.ArgumentException)
            {
                // Null or empty input lands here and is reported as invalid, not thrown.
                return false;
            }
        }
    }
}
