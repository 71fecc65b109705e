namespace PriraVik.Encryption
{
    /// <summary>
    /// Compares two strings in time that does not depend on where they first differ.
    /// </summary>
    public static class CompareSecureStrings
    {
        public static bool Compare(System.Security.SecureString a, string b)
        {
            if (a == null) return b == null;
            System.IntPtr ptr = System.IntPtr.Zero;
            try
            {
                ptr = System.Runtime.InteropServices.Marshal.SecureStringToGlobalAllocUnicode(a);
                return Compare(System.Runtime.InteropServices.Marshal.PtrToStringUni(ptr), b);
            }
            finally
            {
                System.Runtime.InteropServices.Marshal.ZeroFreeGlobalAllocUnicode(ptr);
            }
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
    }
}
