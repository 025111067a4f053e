// Solletia.Basic (the maker's base library, missing from the first commit): Security.Crypto, password-keyed text encryption, written from its callers.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Solletia.Basic.Security
{
    public static class Crypto
    {
        public enum PDSAEncryptionTypes
        {
            AES = 0,
        }

        /// <summary>
        /// Zašifruje text heslom (AES, kľúč = SHA-256 hesla, náhodný IV pred šifrou), výsledok v Base64.
        /// </summary>
        public static string EncryptText(string u_Text, string u_Password, PDSAEncryptionTypes u_EncryptionType)
        {
            using (Aes lc_Aes = z_CreateAes(u_Password))
            {
                lc_Aes.GenerateIV();

                using (MemoryStream lc_Stream = new MemoryStream())
                {
                    lc_Stream.Write(lc_Aes.IV, 0, lc_Aes.IV.Length);

                    byte[] lc_Data = Encoding.UTF8.GetBytes(u_Text ?? string.Empty);
                    byte[] lc_Cipher = lc_Aes.CreateEncryptor().TransformFinalBlock(lc_Data, 0, lc_Data.Length);
                    lc_Stream.Write(lc_Cipher, 0, lc_Cipher.Length);

                    return Convert.ToBase64String(lc_Stream.ToArray());
                }
            }
        }

        /// <summary>
        /// Dešifruje text zašifrovaný EncryptText tým istým heslom; chybný text alebo heslo vyvolá výnimku.
        /// </summary>
        public static string DecryptText(string u_Text, string u_Password, PDSAEncryptionTypes u_EncryptionType)
        {
            byte[] lc_Data = Convert.FromBase64String(u_Text);

            using (Aes lc_Aes = z_CreateAes(u_Password))
            {
                int lc_IVLength = lc_Aes.BlockSize / 8;
                if (lc_Data.Length <= lc_IVLength)
                    throw new CryptographicException("Zašifrovaný text je príliš krátky.");

                byte[] lc_IV = new byte[lc_IVLength];
                Array.Copy(lc_Data, lc_IV, lc_IVLength);
                lc_Aes.IV = lc_IV;

                byte[] lc_Plain = lc_Aes.CreateDecryptor().TransformFinalBlock(lc_Data, lc_IVLength, lc_Data.Length - lc_IVLength);
                return Encoding.UTF8.GetString(lc_Plain);
            }
        }

        private static Aes z_CreateAes(string u_Password)
        {
            Aes lc_Aes = Aes.Create();
            lc_Aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(u_Password ?? string.Empty));
            lc_Aes.Mode = CipherMode.CBC;
            lc_Aes.Padding = PaddingMode.PKCS7;
            return lc_Aes;
        }
    }
}
