/*
 * Token and upload addresses, plus the username and password posted when requesting a token.
 */
namespace PriraVik.BusinessObjects.ReturnsTechnology.Models
{
    public class OAuthSettings
    {
        public string UploadURL { get; set; }
        public string TokenUrl { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
    }

}
