/*
 * Checks the cipher, hash and encoding helpers against fixed outputs. CustomEncryption and
 * clsCustomEncryptionbk must each give a known ciphertext for a known key and decrypt it back.
 * Both must answer "" for damaged input instead of throwing. The MD5, SHA-256, HMAC-SHA256, hex
 * and base64 helpers must match known vectors.
 */
using CommonObj.common;
using Xunit;

namespace CommonObj.Tests
{
    // Expected values were computed apart from this library (Python's hashlib, hmac and cryptography).
    public class cryptoTests
    {
        [Fact]
        public void aesEncryptsAsKnownAndDecryptsBack()
        {
            string cipher = CustomEncryption.Encrypt("P1_WEB_api_pass", "secret-key");
            Assert.Equal("9vcue/RYCj897bwzLXUDR5DHSHDvOQyJdO5v959CBCU=", cipher);
            Assert.Equal("P1_WEB_api_pass", CustomEncryption.Decrypt(cipher, "secret-key"));
            // a "+" that arrives as a space in a query string is put back
            Assert.Equal("P1_WEB_api_pass", CustomEncryption.Decrypt(cipher.Replace("+", " "), "secret-key"));
            // Dropping 4 of the 44 characters leaves 40 valid base64 characters, which decode to
            // 30 bytes instead of 32, so decryption cannot succeed and "" is expected.
            Assert.Equal("", CustomEncryption.Decrypt(cipher.Substring(4), "secret-key"));
            Assert.Equal("", CustomEncryption.Decrypt("not base64!", "secret-key"));
        }

        [Fact]
        public void tripleDesEncryptsAsKnownAndDecryptsBack()
        {
            string cipher = clsCustomEncryptionbk.Encrypt("5091234567|199", "secret-key");
            Assert.Equal("lgK31ZMCFsa7Kb62j5ZeJg==", cipher);
            Assert.Equal("5091234567|199", clsCustomEncryptionbk.Decrypt(cipher, "secret-key"));
            // Here the 24-character ciphertext becomes 20 characters, which decode to 13 bytes
            // instead of 16.
            Assert.Equal("", clsCustomEncryptionbk.Decrypt(cipher.Substring(4), "secret-key"));
            // Text with characters outside ASCII must survive an encrypt and decrypt round trip.
            Assert.Equal("Lô tô 6", clsCustomEncryptionbk.Decrypt(clsCustomEncryptionbk.Encrypt("Lô tô 6", "secret-key"), "secret-key"));
        }

        [Fact]
        public void hashesMatchKnownVectors()
        {
            Assert.Equal("kAFQmDzST7DWlj99KOF/cg==", CustomEncryption.EncryptUseMD5("abc"));
            // Both classes must give the same base64 form of the 16-byte MD5 digest, which is 24
            // characters.
            Assert.Equal("kAFQmDzST7DWlj99KOF/cg==", clsCustomEncryptionbk.EncryptUseMD5("abc"));
            Assert.Equal("ba7816bf8f01cfea414140de5dae2223b00361a396177a9cb410ff61f20015ad", CommonFunction.Sha256Hash("abc"));
            Assert.Equal("5bdcc146bf60754e6a042426089575c75a003f089d2739839dec58b964ec3843",
                CommonFunction.HMACSHA256Encode("what do ya want for nothing?", "Jefe"));
            // Each byte becomes two upper-case hex digits, and the leading zero of 0x0a is kept.
            Assert.Equal("0AFF", CommonFunction.ByteArrayToHexString(new byte[] { 0x0a, 0xff }));
        }

        [Fact]
        public void base64GoesBothWaysInUtf8()
        {
            // "Lô tô 6" is 9 bytes in UTF-8, because each ô takes 2 bytes, and 9 bytes encode to
            // exactly 12 base64 characters with no padding.
            Assert.Equal("TMO0IHTDtCA2", CommonFunction.Base64Encode("Lô tô 6"));
            Assert.Equal("Lô tô 6", CommonFunction.Base64Decode("TMO0IHTDtCA2"));
        }
    }
}
