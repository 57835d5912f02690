using DwrUtility;
using System;
using System.Security.Cryptography;
using System.Text;

namespace Tool.Common
{
    /// <summary>
    /// base64url
    /// </summary>
    internal class En
    {
        internal string Encode(byte[] data) => Convert.ToBase64String(data).TrimEnd('=').Replace('+', '-').Replace('/', '_');

        internal byte[] Decode(string text)
        {
            string s = text.Replace('-', '+').Replace('_', '/');
            return Convert.FromBase64String(s.PadRight(s.Length + (4 - s.Length % 4) % 4, '='));
        }
    }

    /// <summary>
    /// HMAC-SHA256
    /// </summary>
    internal class C3
    {
        internal byte[] Sign(string key, string data)
        {
            using (var h = new HMACSHA256(Encoding.UTF8.GetBytes(key)))
            {
                return h.ComputeHash(Encoding.UTF8.GetBytes(data));
            }
        }
    }

    /// <summary>
    /// HS256 JSON web token check and payload decode
    /// </summary>
    internal class Dej
    {
        private readonly En en;
        private readonly C3 c3;

        internal Dej(En en, C3 c3)
        {
            this.en = en;
            this.c3 = c3;
        }

        /// <summary>
        /// The payload as T; default where the signature does not match, throws on a malformed
        /// token.
        /// </summary>
        internal T GetModel<T>(string token, string key) where T : class
        {
            string[] parts = token.Split('.');
            if (parts.Length != 3)
            {
                throw new FormatException("token");
            }
            string sign = en.Encode(c3.Sign(key, parts[0] + "." + parts[1]));
            if (sign != parts[2])
            {
                return null;
            }
            return Encoding.UTF8.GetString(en.Decode(parts[1])).ToDeserialize<T>();
        }
    }
}
