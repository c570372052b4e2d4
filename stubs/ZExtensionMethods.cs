// Stand-in for Z.ExtensionMethods (not served): the string extensions this project calls.
using System;
using System.Security.Cryptography;
using System.Text;

namespace Z.ExtensionMethods
{
    public static class StringExtensions
    {
        public static string[] Split(this string text, string separator, StringSplitOptions options)
            => text.Split(new[] { separator }, options);

        public static string EncryptRSA(this string text, string key)
            => Convert.ToBase64String(Rsa(key).Encrypt(Encoding.UTF8.GetBytes(text), true));

        public static string DecryptRSA(this string text, string key)
            => Encoding.UTF8.GetString(Rsa(key).Decrypt(Convert.FromBase64String(text), true));

        static RSACryptoServiceProvider Rsa(string key) => new RSACryptoServiceProvider(new CspParameters { KeyContainerName = key });
    }
}
