namespace PriraVik.Client.Infrastructure.Authentication
{
    /// <summary>
    /// Compares two strings in time that does not depend on where they first differ.
    /// </summary>
    public static class CompareSecureStrings
    {
        public static bool Compare(System.Security.SecureString a, string b)
        {
            if (a == null) return b == null;
            return Compare(ConvertToUnsecureString(a), b);
        }

        public static bool Compare(System.Security.SecureString a, System.Security.SecureString b)
        {
            if (b == null) return a == null;
            return Compare(a, ConvertToUnsecureString(b));
        }

        public static bool Compare(string a, string b)
        {
            if (a == null || b == null) return a == b;
            int diff = a.Length ^ b.Length;
            for (int i = 0; i < a.Length && i < b.Length; i++)
            {
                diff |= a[i] ^ b[i];
            }
            return diff == 0;
        }

        /// <summary>
        /// The plain text of a secure string.
        /// </summary>
        public static string ConvertToUnsecureString(System.Security.SecureString s)
        {
            if (s == null) return null;
            System.IntPtr ptr = System.IntPtr.Zero;
            try
            {
                ptr = System.Runtime.InteropServices.Marshal.SecureStringToGlobalAllocUnicode(s);
                return System.Runtime.InteropServices.Marshal.PtrToStringUni(ptr);
            }
            finally
            {
                System.Runtime.InteropServices.Marshal.ZeroFreeGlobalAllocUnicode(ptr);
            }
        }
    }
}
