namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// Encode and Decode are a pair, as are Encrypt and Decrypt; a value must be decrypted with the
    /// same salt used to encrypt it. CreateNewSalt and RandomIndex produce salt material.
    /// </summary>
    public interface IEncryptionHelper
    {
        /// <summary>
        /// Decodes the specified value.
        /// </summary>
        /// <param name="s">The string to decode.</param>
        /// <returns></returns>
        string Decode(string s);

        /// <summary>
        /// Creates a new salt.
        /// </summary>
        /// <param name="startIndex">The start index.</param>
        /// <param name="length">The length.</param>
        /// <returns></returns>
        string CreateNewSalt(int startIndex, int length);

        /// <summary>
        /// Randoms the index.
        /// </summary>
        /// <param name="length">The length.</param>
        /// <returns></returns>
        int RandomIndex(int length);

        /// <summary>
        /// Encodes the specified value.
        /// </summary>
        /// <param name="s">The string to encode..</param>
        /// <returns></returns>
        string Encode(string s);

        /// <summary>
        /// Encrypts the specified value using the UTF8 salt.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="salt">The salt.</param>
        /// <returns></returns>
        string Encrypt(string value, string salt);

        /// <summary>
        /// Decrypts the specified value using the UTF8 salt.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="salt">The salt.</param>
        /// <returns></returns>
        string Decrypt(string value, string salt);
    }
}
