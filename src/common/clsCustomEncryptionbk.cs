using System;
using System.Security.Cryptography;
using System.Text;

namespace CommonObj.common
{
    public sealed class clsCustomEncryptionbk
    {
        public clsCustomEncryptionbk() { }

        public static string EncryptUseMD5(string plainText)
        {
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            return Convert.ToBase64String(md5.ComputeHash(Encoding.ASCII.GetBytes(plainText)));
        }
        public static string Encrypt(string plainText, string key)
        {
            string str = null;
            try
            {
                Byte[] toEncryptedArray = System.Text.Encoding.UTF8.GetBytes(plainText);
                byte[] keyArray = null;

                MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
                keyArray = hashmd5.ComputeHash(System.Text.ASCIIEncoding.ASCII.GetBytes(key));
                TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
                tdes.Key = keyArray;
                tdes.Mode = CipherMode.ECB;

                ICryptoTransform cTransform = tdes.CreateEncryptor();
                byte[] resultArray = cTransform.TransformFinalBlock(toEncryptedArray, 0, toEncryptedArray.Length);
                str = Convert.ToBase64String(resultArray, 0, resultArray.Length);
            }
            catch (Exception)
            {
                throw;
            }
            return str;
        }


        public static string Decrypt(string encryptedString, string key)
        {
            string decryptedString = null;
            byte[] toDecryptArray = null;
            try
            {
                toDecryptArray = Convert.FromBase64String(encryptedString);

                byte[] keyArray = null;
                MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();

                keyArray = hashmd5.ComputeHash(System.Text.ASCIIEncoding.ASCII.GetBytes(key));
                TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
                tdes.Key = keyArray;
                tdes.Mode = CipherMode.ECB;

                ICryptoTransform cTransform = tdes.CreateDecryptor();
                byte[] resultArray = cTransform.TransformFinalBlock(toDecryptArray, 0, toDecryptArray.Length);
                decryptedString = System.Text.Encoding.UTF8.GetString(resultArray);
            }
            catch
            {
                decryptedString = "";
            }

            return decryptedString;
        }
    }
}
