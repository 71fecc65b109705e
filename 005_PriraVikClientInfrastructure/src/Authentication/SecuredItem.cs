namespace PriraVik.Client.Infrastructure.Authentication
{
    public class SecuredItem
    {
        private string _Name;
        /// <summary>
        /// Gets or sets Secured Item
        /// </summary>
        public string Name { get => _Name; set => _Name = value; }

        /// <summary>
        /// Name is stored as given; null or empty is not rejected.
        /// </summary>
        public SecuredItem(string name)
        {
             Name = name;
         }
    }
}
