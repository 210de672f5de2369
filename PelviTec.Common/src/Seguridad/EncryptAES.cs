/*
 * Encrypts and decrypts strings with AES, using a key derived from a fixed pass phrase and salt so
 * both directions derive the same key. EncryptKey writes a 4-byte IV length, the IV and the
 * ciphertext into one buffer and returns it as Base64. DecryptKey reads that layout back, using
 * ReadByteArray to take out the IV before reading the ciphertext. Blank input to either method
 * returns an empty string.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace PelviTec.Common.Seguridad
{
    public class EncryptAES
    {
        /// <summary>
        /// PrivateKey and _salt feed Rfc2898DeriveBytes in both methods, so changing either makes
        /// every previously encrypted value unreadable.
        /// </summary>
        private static string PrivateKey = "<PRIVATE_KEY_PLACEHOLDER>";
        private static byte[] _salt = Encoding.ASCII.GetBytes("<SALT_PLACEHOLDER>");

        public static string EncryptKey(String cadena)
        {
            string result = "";
            if (!string.IsNullOrWhiteSpace(cadena))
            {
                RijndaelManaged RijndaelCipher = null;
                try
                {
                    Rfc2898DeriveBytes password = new Rfc2898DeriveBytes(PrivateKey, _salt);

                    RijndaelCipher = new RijndaelManaged();

                    // RijndaelManaged defaults to a 256-bit key, so 32 bytes are taken from the
                    // derivation; DecryptKey asks for the same count.
                    RijndaelCipher.Key = password.GetBytes(RijndaelCipher.KeySize / 8);

                    // No IV is assigned, so the one this cipher instance generates is used, and
                    // the same text encrypts differently on each call.
                    ICryptoTransform encryptor = RijndaelCipher.CreateEncryptor(RijndaelCipher.Key, RijndaelCipher.IV);

                    //We will need the Initialization Vector to decrypt the key.
                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        // The buffer layout is the IV length as a 4-byte int in machine byte order
                        // (16 for AES), then the IV, then the ciphertext, which is exactly what
                        // ReadByteArray expects.
                        memoryStream.Write(BitConverter.GetBytes(RijndaelCipher.IV.Length), 0, 4);
                        memoryStream.Write(RijndaelCipher.IV, 0, RijndaelCipher.IV.Length);

                        using (CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                        {
                            using (StreamWriter streamWriter = new StreamWriter(cryptoStream))
                            {
                                streamWriter.Write(cadena);
                            }
                        }

                        // ToArray is read only after the CryptoStream is disposed, because
                        // disposing it writes the final padded block.
                        result = Convert.ToBase64String(memoryStream.ToArray());
                    }
                }
                finally
                {
                    // Clear releases the cipher and its key material even when encryption throws.
                    if (RijndaelCipher != null)
                        RijndaelCipher.Clear();
                }
            }
            return result;
        }

        public static String DecryptKey(String inputText)
        {
            string result = "";
            if (!string.IsNullOrWhiteSpace(inputText))
            {
                RijndaelManaged RijndaelCipher = null;
                try
                {
                    Rfc2898DeriveBytes password = new Rfc2898DeriveBytes(PrivateKey, _salt);

                    // Text that is not valid Base64 throws FormatException here.
                    byte[] encryptedData = Convert.FromBase64String(inputText);

                    //Decrypt the key.
                    using (MemoryStream memoryStream = new MemoryStream(encryptedData))
                    {
                        //Create Decryptor and IV

                        RijndaelCipher = new RijndaelManaged();

                        RijndaelCipher.Key = password.GetBytes(RijndaelCipher.KeySize / 8);
                        // Reading the length prefix and IV leaves the stream at the first
                        // ciphertext byte, where the CryptoStream below starts.
                        RijndaelCipher.IV = ReadByteArray(memoryStream);

                        ICryptoTransform decryptor = RijndaelCipher.CreateDecryptor(RijndaelCipher.Key, RijndaelCipher.IV);

                        using (CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read))
                        {
                            using (StreamReader streamReader = new StreamReader(cryptoStream))
                            {
                                result = streamReader.ReadToEnd();
                            }
                        }
                    }
                }
                finally
                {
                    if (RijndaelCipher != null)
                        RijndaelCipher.Clear();
                }

            }
            return result;
        }

        private static byte[] ReadByteArray(Stream streamStr)
        {
            // Reads a 4-byte int length, then that many bytes; if either read returns fewer bytes
            // than requested, it throws SystemException.
            byte[] rawLength = new byte[sizeof(int)];
            if (streamStr.Read(rawLength, 0, rawLength.Length) != rawLength.Length)
            {
                throw new System.SystemException();
            }

            byte[] buffer = new byte[BitConverter.ToInt32(rawLength, 0)];
            if (streamStr.Read(buffer, 0, buffer.Length) != buffer.Length)
            {
                throw new System.SystemException();
            }
            return buffer;
        }
    }
}
