/*
 * Wraps RSA, DES and MD5 from System.Security.Cryptography behind string-in, string-out methods.
 * RSA and DES turn text into bytes as UTF-16 (Encoding.Unicode), and MD5 uses UTF-8. Every binary
 * result is returned as hex text through ByteArrayToHexString, and the decrypt methods reverse
 * that with HexStringToByteArray. DES derives its key and IV from a SHA-1 hash of the key string,
 * so a decryption succeeds only with the same key string used to encrypt.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;

namespace Jalvimex.Net
{
    public static class CryptoService
    {
        /// <summary>
        /// The key is an XML RSA parameter string, and passing true selects OAEP padding; the
        /// result has two hex characters per ciphertext byte.
        /// </summary>
        public static string RsaEncrypt(string str, string key)
        {
            byte[] bytes = Encoding.Unicode.GetBytes(str);
            RSACryptoServiceProvider provider = new RSACryptoServiceProvider();
            provider.FromXmlString(key);
            return ByteArrayToHexString(provider.Encrypt(bytes, true));
        }

        // Decrypts a string through RSA algorithm with the private key.
        public static string RsaDecrypt(string str, string key)
        {
            // Expects hex produced by RsaEncrypt; an odd-length or non-hex string throws before
            // any decryption.
            byte[] data = HexStringToByteArray(str);
            RSACryptoServiceProvider provider = new RSACryptoServiceProvider();
            provider.FromXmlString(key);
            return Encoding.Unicode.GetString(provider.Decrypt(data, true));
        }

        // Encrypts an input string with the given key.
        public static string DesEncrypt(string inputStr, string keyStr)
        {
            DESCryptoServiceProvider provider = new DESCryptoServiceProvider();
            byte[] bytes = Encoding.Unicode.GetBytes(inputStr);
            byte[] keyBytes = Encoding.Unicode.GetBytes(keyStr);
            SHA1 sha = new SHA1Managed();
            // SHA-1 yields 20 bytes: bytes 0-7 become the key, bytes 8-15 the IV, and 16-19 are
            // unused. The result is deterministic, so the same input and key string always give
            // the same ciphertext.
            byte[] hash = sha.ComputeHash(keyBytes);
            byte[] rgbKey = new byte[8];
            byte[] rgbIV = new byte[8];
            for (int i = 0; i < 8; i++)
            {
                rgbKey[i] = hash[i];
            }
            for (int j = 8; j < 16; j++)
            {
                rgbIV[j - 8] = hash[j];
            }
            provider.Key = rgbKey;
            provider.IV = rgbIV;
            using (MemoryStream stream = new MemoryStream())
            {
                using (CryptoStream cryptoStream = new CryptoStream(stream, provider.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    cryptoStream.Write(bytes, 0, bytes.Length);
                    // Adds the final padded block before the buffer is read; a 10-character input
                    // is 20 UTF-16 bytes, padded to 24, giving 48 hex characters.
                    cryptoStream.FlushFinalBlock();
                    return ByteArrayToHexString(stream.ToArray());
                }
            }
        }

        // Decrypts an input string with the given key.
        public static string DesDecrypt(string inputStr, string keyStr)
        {
            DESCryptoServiceProvider provider = new DESCryptoServiceProvider();
            byte[] buffer = HexStringToByteArray(inputStr);
            byte[] keyBytes = Encoding.Unicode.GetBytes(keyStr);
            SHA1 sha = new SHA1Managed();
            byte[] hash = sha.ComputeHash(keyBytes);
            byte[] rgbKey = new byte[8];
            byte[] rgbIV = new byte[8];
            for (int i = 0; i < 8; i++)
            {
                rgbKey[i] = hash[i];
            }
            for (int j = 8; j < 16; j++)
            {
                rgbIV[j - 8] = hash[j];
            }
            provider.Key = rgbKey;
            provider.IV = rgbIV;
            using (MemoryStream stream = new MemoryStream())
            {
                using (CryptoStream cryptoStream = new CryptoStream(stream, provider.CreateDecryptor(), CryptoStreamMode.Write))
                {
                    cryptoStream.Write(buffer, 0, buffer.Length);
                    // With a wrong key or a corrupted input, the padding check here normally
                    // throws CryptographicException rather than returning text.
                    cryptoStream.FlushFinalBlock();
                    return Encoding.Unicode.GetString(stream.ToArray());
                }
            }
        }

        // Computes the MD5 hash for the given input string and returns 
        // the stringified version of the hash.

        public static string Md5Hash(string input)
        {
            MD5CryptoServiceProvider provider = new MD5CryptoServiceProvider();
            byte[] bytes = Encoding.UTF8.GetBytes(input);
            // MD5 gives 16 bytes, so the returned string is always 32 hex characters.
            bytes = provider.ComputeHash(bytes);
            return ByteArrayToHexString(bytes);
        }
        // Converts a byte array to a hexstring
        public static string ByteArrayToHexString(byte[] value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }
            int length = value.Length;
            if (length == 0)
            {
                return string.Empty;
            }
            // Each byte becomes two characters. For example, 0x3C splits into nibble 3 for the
            // first character and nibble 12 for the second, each used as an index into HexChars.
            char[] chArray = new char[length << 1];
            for (int i = 0; i < value.Length; i++)
            {
                chArray[i << 1] = (char)HexChars[value[i] >> 4];
                chArray[(i << 1) + 1] = (char)HexChars[value[i] & 15];
            }
            return new string(chArray);
        }

        // Converts the hex string to a byte array
        public static byte[] HexStringToByteArray(string value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }
            int length = value.Length;
            if (length == 0)
            {
                return new byte[0];
            }
            // Odd lengths are rejected because each byte needs exactly two characters.
            if ((length & 1) != 0)
            {
                throw new ArgumentException("hex string length is not even", "value");
            }
            int index;
            byte[] buffer = new byte[length >> 1];
            for (index = 0; index < value.Length; index += 2)
            {
                uint high = value[index];
                uint low = value[index + 1];
                // The range test on each character comes first, so a character code of 0x67 or
                // more is rejected before it indexes HexValueMap. Entries equal to 0x67 in the map
                // mark characters that are not hex digits.
                if (high >= 0x67 || HexValueMap[high] >= 0x67 || low >= 0x67 || HexValueMap[low] >= 0x67)
                {
                    throw new ArgumentException("invalid hex char", "value");
                }
                // High nibble shifted left four bits, OR low nibble; the pair "3C" gives 3<<4 | 12
                // = 60.
                buffer[index >> 1] = (byte)((HexValueMap[high] << 4) | HexValueMap[low]);
            }
            return buffer;
        }

        // Map used for Hex conversions
        private static byte[] HexChars = new byte[]
            {
                0x30, 0x31, 0x32, 0x33, 0x34, 0x35, 0x36, 0x37, 0x38, 0x39, 0x41,
                0x42, 0x43, 0x44, 0x45, 0x46
            };

        // Map used for Hex conversions
        private static byte[] HexValueMap =
{
            0x67, 0x67, 0x67, 0x67, 0x67, 0x67, 0x67, 0x67, 0x67, 0x67, 0x67, 0x67, 0x67,
            0x67, 0x67, 0x67, 0x67, 0x67, 0x67, 0x67, 0x67, 0x67, 0x67, 0x67, 0x67, 0x67,
            0x67, 0x67, 0x67, 0x67, 0x67, 0x67, 0x67, 0x67, 0x67, 0x67, 0x67, 0x67, 0x67,
            0x67, 0x67, 0x67, 0x67, 0x67, 0x67, 0x67, 0x67, 0x67, 0, 1, 2, 3, 4, 5, 6, 7,
            8, 9, 0x67, 0x67, 0x67, 0x67, 0x67, 0x67, 0x67, 10, 11, 12, 13, 14, 15, 0x67,
            0x67, 0x67, 0x67, 0x67, 0x67, 0x67, 0x67, 0x67, 0x67, 0x67, 0x67, 0x67, 0x67,
            0x67, 0x67, 0x67, 0x67, 0x67, 0x67, 0x67, 0x67, 0x67,
            0x67, 0x67, 0x67, 10, 11, 12, 13, 14, 15
        };
    }
}
