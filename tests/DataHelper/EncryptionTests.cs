using System.Text;
using PriraVik.DataHelper;
using Xunit;

namespace PriraVik.Tests.DataHelper
{
    public class EncryptionTests
    {
        [Fact]
        public void TripleDesRoundTripsTextAndBytes()
        {
            var key = Encoding.ASCII.GetBytes("0123456789abcdefghijklmn");
            var encryption = new PriraVik.DataHelper.Encryption(key, Encoding.ASCII.GetBytes("ivivivIV"));

            string sealedText = encryption.Encrypt("Ship to Oslo");

            Assert.NotEqual("Ship to Oslo", sealedText);
            Assert.Equal("Ship to Oslo", encryption.Decrypt(sealedText));
            Assert.Equal(new byte[] { 1, 2, 3 }, encryption.Decrypt(encryption.Encrypt(new byte[] { 1, 2, 3 })));
            Assert.Equal("", encryption.Encrypt(""));
        }
    }
}
