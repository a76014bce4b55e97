/*
 * Symmetric encryption helpers and Newtonsoft.Json string (de)serialization used by the other
 * helpers. Encrypt3DES and Decrypt3DES hash the key text with MD5 to get a Triple DES key, use ECB
 * with PKCS7, and exchange ciphertext as Base64; GetSign chains two such encryptions. Encrypt and
 * the two Decrypt overloads use single DES, with the key's ASCII bytes as both key and IV, and
 * report any failure as an empty string. FileHelper builds its encrypted file reads and writes on
 * Serialize, Deserialize, Encrypt and Decrypt.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;

namespace AppHelper
{
    public class Encryption
    {
        /// <summary>
        /// 生成签名
        /// </summary>
        /// <param name="pEncData"></param>
        /// <returns></returns>
        public static string GetSign(string pEncData)
        {
            string pRandomKey = "thisIsRandomKey";
            // The input is encrypted with the fixed key. That Base64 ciphertext, with the key text
            // appended, is then encrypted again with the same key, and the second Base64 string is
            // the signature, so equal input always gives equal output.
            var estr = Encrypt3DES(pEncData, pRandomKey);
            string md5Sign = Encrypt3DES((estr + pRandomKey), pRandomKey);
            return md5Sign;
        }
        public static string Encrypt3DES(string content, string key)
        {
            MD5 md5 = MD5.Create();
            TripleDES TDESProvider = TripleDES.Create();
            // MD5 always yields 16 bytes, which TripleDES accepts as a key, so a key string of any
            // length works here.
            byte[] KeyBuffer = md5.ComputeHash(Encoding.UTF8.GetBytes(key));
            TDESProvider.Key = KeyBuffer;
            // ECB encrypts each 8-byte block on its own with no IV. Both methods must keep the
            // same mode and padding for a round trip to work.
            TDESProvider.Mode = CipherMode.ECB;
            TDESProvider.Padding = PaddingMode.PKCS7;
            ICryptoTransform ct = TDESProvider.CreateEncryptor();
            byte[] Contentbuffer = Encoding.UTF8.GetBytes(content);
            byte[] EncryptedBuffer = ct.TransformFinalBlock(Contentbuffer, 0, Contentbuffer.Length);
            string EncryptedStr = Convert.ToBase64String(EncryptedBuffer);
            return EncryptedStr;
        }
        public static string Decrypt3DES(string sourceData, string key)
        {
            MD5 md5 = MD5.Create();
            TripleDES TDESProvider = TripleDES.Create();
            byte[] KeyBuffer = md5.ComputeHash(Encoding.UTF8.GetBytes(key));
            TDESProvider.Key = KeyBuffer;
            TDESProvider.Mode = CipherMode.ECB;
            TDESProvider.Padding = PaddingMode.PKCS7;
            ICryptoTransform ct = TDESProvider.CreateDecryptor();
            // Invalid Base64, or a wrong key that leaves bad padding, throws out of this method;
            // nothing here catches it.
            byte[] sourceBuffer = Convert.FromBase64String(sourceData);
            byte[] decryptBuffer = ct.TransformFinalBlock(sourceBuffer, 0, sourceBuffer.Length);
            string decryptData = Encoding.UTF8.GetString(decryptBuffer);
            return decryptData;
        }

        public static T Deserialize<T>(string json)
        {
            //括号太多，会报异常
            try
            {
                T t = default(T);
                using (var stringReader = new StringReader(json))
                using (var jsonTextReader = new JsonTextReader(stringReader)
                { CloseInput = true })
                {
                    // Any parse error is caught below, logged to the console and turned into
                    // default(T), so callers cannot tell bad input from a JSON null.
                    t = new Newtonsoft.Json.JsonSerializer().Deserialize<T>(jsonTextReader);
                }
                return t;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Deserialize: {0}", ex.Message);
                return default(T);
            }
        }

        public static string Serialize<T>(T obj)
        {
            using (var stringWriter = new StringWriter())
            using (var jsonTextWriter = new JsonTextWriter(stringWriter)
            { CloseOutput = true })
            {
                new Newtonsoft.Json.JsonSerializer().Serialize(jsonTextWriter, obj);

                // The text is read from the StringWriter's buffer inside the using blocks, before
                // the writers are disposed.
                var json = stringWriter.GetStringBuilder().ToString();
                return json;
            }
        }
        /// <summary>
        /// 加密
        /// </summary>
        /// <param name="str">被加密的字符串</param>
        /// <param name="encryptKey">密钥，必须为8位</param>
        /// <returns>加密后的字符串</returns>
        public static string Encrypt(string str, string encryptKey = "CHANGEME")
        {
            try
            {
                Byte[] clearTextBytes = Encoding.UTF8.GetBytes(str);
                DESCryptoServiceProvider cryptoServiceProvider = new DESCryptoServiceProvider();
                // DES needs an 8-byte key, and the same bytes serve as the IV. A key of another
                // length makes the assignment throw, which the catch turns into "".
                cryptoServiceProvider.Key = Encoding.ASCII.GetBytes(encryptKey);
                cryptoServiceProvider.IV = Encoding.ASCII.GetBytes(encryptKey);
                MemoryStream memoryStream = new MemoryStream();
                CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptoServiceProvider.CreateEncryptor(), CryptoStreamMode.Write);
                cryptoStream.Write(clearTextBytes, 0, clearTextBytes.Length);
                // FlushFinalBlock writes the padded last block; without it the MemoryStream would
                // lack the final bytes.
                cryptoStream.FlushFinalBlock();
                return Convert.ToBase64String(memoryStream.ToArray());

            }
            catch
            {
                return "";
            }

        }
        /// <summary>
        /// 解密
        /// </summary>
        /// <param name="str">被解密的字符串</param>
        /// <param name="encryptKey">密钥，必须为8位</param>
        /// <returns>解密后的字符串</returns>
        public static string Decrypt(string str, Encoding encoding, string encryptKey = "CHANGEME")
        {
            try
            {
                // Null or empty input returns "" before any decoding.
                if (string.IsNullOrEmpty(str))
                    return "";
                Byte[] encryptedBytes = Convert.FromBase64String(str);
                DESCryptoServiceProvider cryptoServiceProvider = new DESCryptoServiceProvider();
                cryptoServiceProvider.Key = Encoding.ASCII.GetBytes(encryptKey);
                cryptoServiceProvider.IV = Encoding.ASCII.GetBytes(encryptKey);
                MemoryStream memoryStream = new MemoryStream();
                CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptoServiceProvider.CreateDecryptor(), CryptoStreamMode.Write);
                cryptoStream.Write(encryptedBytes, 0, encryptedBytes.Length);
                cryptoStream.FlushFinalBlock();
                // The decrypted bytes are decoded with the caller's encoding, which has to match
                // the one applied to the plain text before encryption. Encrypt always uses UTF-8.
                return encoding.GetString(memoryStream.ToArray());
            }
            catch
            {
                // Bad Base64, a wrong key or a key of invalid length all end here as "".
                return "";
            }

        }
        /// <summary>
        /// 解密UTF-8
        /// </summary>
        /// <param name="str">被解密的字符串</param>
        /// <param name="encryptKey">密钥，必须为8位</param>
        /// <returns>解密后的字符串</returns>
        public static string Decrypt(string str, string encryptKey = "CHANGEME")
        {
            try
            {
                if (string.IsNullOrEmpty(str))
                    return "";
                Byte[] encryptedBytes = Convert.FromBase64String(str);
                DESCryptoServiceProvider cryptoServiceProvider = new DESCryptoServiceProvider();
                cryptoServiceProvider.Key = Encoding.ASCII.GetBytes(encryptKey);
                cryptoServiceProvider.IV = Encoding.ASCII.GetBytes(encryptKey);
                MemoryStream memoryStream = new MemoryStream();
                CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptoServiceProvider.CreateDecryptor(), CryptoStreamMode.Write);
                cryptoStream.Write(encryptedBytes, 0, encryptedBytes.Length);
                cryptoStream.FlushFinalBlock();
                // Same steps as the overload above, with UTF-8 fixed to match Encrypt.
                return Encoding.UTF8.GetString(memoryStream.ToArray());
            }
            catch
            {
                return "";
            }

        }


    }
}
