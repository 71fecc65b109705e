namespace PriraVik.Networking
{
    /// <summary>
    /// An object to provide credential information
    /// </summary>
    public class Credentials
    {
        /// <summary>
        /// An object to provide credential information
        /// </summary>
        public Credentials(string user = "", string pass = "", bool anonymous = false)
        {
            UserName = user;
            Password = pass;
            // The FTP path reads isAnonymous only to skip sending credentials. The SFTP path
            // always uses UserName and Password.
            isAnonymous = anonymous;
        }

        /// <summary>
        /// User account
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// User account password
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Is this an anonymous connection?
        /// </summary>
        public bool isAnonymous { get; set; }
    }
}
