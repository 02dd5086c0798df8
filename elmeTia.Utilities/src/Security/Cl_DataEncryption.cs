/*
 * Encrypts and decrypts text and files with Triple DES, using the same fixed 24-byte key and
 * 8-byte IV in every method. Because the key and IV match, a string produced by EncryptText can be
 * passed to DecryptText. DecryptFile expects a file of bytes encrypted with that same key and IV.
 * Text and ciphertext are turned into bytes and back through code page 1250, where each byte maps
 * to one character.
 */
using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;

namespace elmeTia.Utilities.Security
{
    public class Cl_DataEncryption
    {
        /// <summary>
        /// Deszyfruje zawartość pliku.
        /// </summary>
        public static String DecryptFile(String vrpFile)
        {
            // The provider's default mode and padding apply (CBC with PKCS7), so ciphertext length
            // is the plaintext byte count rounded up to the next multiple of 8. For example, 5
            // bytes become 8 and 8 bytes become 16.
            TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider();
            String result = null;

            // klucz szyfrujący
            des.KeySize = 192;
            Byte[] key = new Byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24 };
            des.Key = key;

            // nowy wektor wejściowy
            Byte[] newIV = new Byte[] { 1, 2, 3, 4, 5, 6, 7, 8 };
            des.IV = newIV;

            // Bytes flow from the file through the decryptor into the reader, and nothing is
            // decrypted until ReadToEnd pulls the data. FileMode.Open throws FileNotFoundException
            // when the path does not exist.
            using (FileStream fStreamIn = new FileStream(vrpFile, FileMode.Open, FileAccess.Read))
            {
                using (CryptoStream csStream = new CryptoStream(fStreamIn, des.CreateDecryptor(des.Key, des.IV), CryptoStreamMode.Read))
                {
                    // Byte-order-mark detection stays on here, so decrypted data that starts with
                    // a BOM is decoded with that encoding instead of 1250.
                    using (StreamReader sReader = new StreamReader(csStream, Encoding.GetEncoding(1250)))
                    {
                        result = sReader.ReadToEnd();
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Deszyfruje zakodowany tekst.
        /// </summary>
        public static String DecryptText(String vrpTextToDecrypt)
        {
            TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider();

            // klucz szyfrujący
            des.KeySize = 192;
            Byte[] key = new Byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24 };
            des.Key = key;

            // nowy wektor wejściowy
            Byte[] newIV = new Byte[] { 1, 2, 3, 4, 5, 6, 7, 8 };
            des.IV = newIV;

            String result = null;

            // The input is expected to be a string from EncryptText, whose 1250 bytes are the
            // ciphertext; their count has to be a multiple of 8 for the final padded block to
            // decrypt.
            Byte[] cryptedText = Encoding.GetEncoding(1250).GetBytes(vrpTextToDecrypt);
            using (MemoryStream msMemoryStream = new MemoryStream(cryptedText))
            {
                using (CryptoStream csCryptoStream = new CryptoStream(msMemoryStream, des.CreateDecryptor(des.Key, des.IV), CryptoStreamMode.Read))
                {
                    using (StreamReader srReader = new StreamReader(csCryptoStream, Encoding.GetEncoding(1250)))
                    {
                        result = srReader.ReadToEnd();
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Szyfruje tekst.
        /// </summary>
        public static String EncryptText(String vrpTextToEncrypt)
        {
            TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider();

            // klucz szyfrujący
            des.KeySize = 192;
            Byte[] key = new Byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24 };
            des.Key = key;

            // nowy wektor wejściowy
            Byte[] newIV = new Byte[] { 1, 2, 3, 4, 5, 6, 7, 8 };
            des.IV = newIV;

            String result = null;

            // Example: a 5-character input becomes 5 bytes, the encryptor pads them to one 8-byte
            // block, and ReadToEnd returns an 8-character string.
            Byte[] textToEncrypt = Encoding.GetEncoding(1250).GetBytes(vrpTextToEncrypt);
            using (MemoryStream msMemoryStream = new MemoryStream(textToEncrypt))
            {
                // Read mode runs the encryptor over the plaintext as it is pulled, so no separate
                // write and flush is needed; the final padded block is emitted when the source
                // stream ends.
                using (CryptoStream csCryptoStream = new CryptoStream(msMemoryStream, des.CreateEncryptor(des.Key, des.IV), CryptoStreamMode.Read))
                {
                    // szyfrogram to bajty, nie tekst: bez wykrywania znacznika BOM każdy bajt staje się jednym znakiem 1250
                    using (StreamReader srStreamReader = new StreamReader(csCryptoStream, Encoding.GetEncoding(1250), false))
                    {
                        result = srStreamReader.ReadToEnd();
                    }
                }
            }

            return result;
        }
    }
}
