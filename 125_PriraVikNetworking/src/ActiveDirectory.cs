using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
namespace PriraVik.Networking
{
    public static class ActiveDirectory 
    {
        public static bool Authenticate(string userName, string password, string domain) 
        {
            bool authenticated = false;
 
            try
            {
                // Constructing the entry does not contact the server; reading NativeObject forces
                // the bind, so wrong credentials fail on the next line.
                DirectoryEntry entry = new DirectoryEntry("LDAP://" + domain, userName, password);
                object nativeObject = entry.NativeObject;
                authenticated = true;
            }
            catch (DirectoryServicesCOMException) { }
 
            // Only DirectoryServicesCOMException becomes false; any other exception type
            // propagates to the caller.
            return authenticated;
        }

        public static bool Authenticate(string userName, SecureString password, string domain) 
        {
            bool authenticated = false;

            // Taken before the try, so a null password throws before there is any buffer to free.
            IntPtr passwordBstr = Marshal.SecureStringToBSTR(password);

            try
            {
                DirectoryEntry entry = new DirectoryEntry("LDAP://" + domain, userName, Marshal.PtrToStringBSTR(passwordBstr));
                object nativeObject = entry.NativeObject;
                authenticated = true;
            }
            catch (DirectoryServicesCOMException) {}
            finally 
            {
                // Clears and frees the unmanaged copy whether the bind succeeded or threw.
                Marshal.ZeroFreeBSTR(passwordBstr);
            }

            return authenticated;
        }

        public static List<string> GroupMembership(string userName, string password, string domain)
        {
            List<string> groups = new List<string>();

            // No try in this overload: bind or search failures, bad credentials included, reach
            // the caller as exceptions, unlike the SecureString overload.
            DirectoryEntry entry = new DirectoryEntry("LDAP://" + domain, userName, password);
            DirectorySearcher search = new DirectorySearcher();
            
            search.SearchRoot = entry;
            // Escaping keeps the user name a literal value, e.g. "j(x)" becomes "j\28x\29", so it
            // cannot add filter clauses.
            search.Filter = "sAMAccountName=" + EscapeLdapFilterValue(userName);
            search.PropertiesToLoad.Add("memberOf");
            
            using (SearchResultCollection results = search.FindAll())
            {
                foreach (SearchResult result in results)
                {
                    // An account with no memberOf values gives a count of zero and adds nothing.
                    for(int i=0; i < result.Properties["memberOf"].Count; i++)
                    {
                        // A value such as "CN=Sales,CN=Users,DC=corp" splits into "CN=Sales",
                        // "CN=Users" and "DC=corp".
                        string[] subResults = result.Properties["memberOf"][i].ToString().Split(',');
                        foreach(string eachSubResult in subResults)
                        {
                            // Lowercasing first makes CN=, cn= and Cn= all match, so that example
                            // adds both "sales" and "users"; one DN can add several entries and
                            // names can repeat.
                            if(eachSubResult.ToLower().Contains("cn="))
                            {
                                groups.Add(eachSubResult.ToLower().Replace("cn=",""));
                            }
                        }
                    }
                }
            }

            return groups;
        }

        public static List<string> GroupMembership(string userName, SecureString password, string domain) 
        {
            List<string> groups = new List<string>();

            IntPtr passwordBstr = Marshal.SecureStringToBSTR(password);

            try
            {
                DirectoryEntry entry = new DirectoryEntry("LDAP://" + domain, userName, Marshal.PtrToStringBSTR(passwordBstr));
                DirectorySearcher search = new DirectorySearcher();

                search.SearchRoot = entry;
                search.Filter = "sAMAccountName=" + EscapeLdapFilterValue(userName);
                search.PropertiesToLoad.Add("memberOf");

                using (SearchResultCollection results = search.FindAll())
                {
                    foreach(SearchResult result in results)
                    {
                        for(int i=0; i < result.Properties["memberOf"].Count; i++)
                        {
                            string[] subResults = result.Properties["memberOf"][i].ToString().Split(',');
                            foreach(string eachSubResult in subResults)
                            {
                                if(eachSubResult.ToLower().Contains("cn="))
                                {
                                    groups.Add(eachSubResult.ToLower().Replace("cn=",""));
                                }
                            }
                        }
                    }
                }
            }
            catch (DirectoryServicesCOMException) { }
            finally
            {
                Marshal.ZeroFreeBSTR(passwordBstr);
            }

            // After a caught DirectoryServicesCOMException this holds only the groups added before
            // the failure, possibly none.
            return groups;
        }

        private static string EscapeLdapFilterValue(string value)
        {
            // Null or empty passes through unchanged, leaving the filter as "sAMAccountName=" with
            // no value.
            if (string.IsNullOrEmpty(value)) return value;

            StringBuilder escaped = new StringBuilder();
            // Each of the five LDAP filter special characters becomes a backslash plus two hex
            // digits, e.g. "a*b" gives "a\2ab"; all other characters are copied as they are.
            foreach (char c in value)
            {
                switch (c)
                {
                    case '\\': escaped.Append("\\5c"); break;
                    case '*':  escaped.Append("\\2a"); break;
                    case '(':  escaped.Append("\\28"); break;
                    case ')':  escaped.Append("\\29"); break;
                    case '\0': escaped.Append("\\00"); break;
                    default:   escaped.Append(c);      break;
                }
            }

            return escaped.ToString();
        }
    }
}
