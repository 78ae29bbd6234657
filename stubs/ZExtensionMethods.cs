// Stand-in for Z.ExtensionMethods, which no registry serves for net48: only what this program calls.
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Z.ExtensionMethods
{
    public static class StringExtensions
    {
        public static string[] Split(this string text, string separator, StringSplitOptions options)
        {
            return text.Split(new[] { separator }, options);
        }
    }
}

public static class ZStringExtensions
{
    // The text before the first value, or "" when there is none.
    public static string GetBefore(this string text, string value)
    {
        int at = text.IndexOf(value, StringComparison.Ordinal);
        return at < 0 ? "" : text.Substring(0, at);
    }

    public static string ReplaceByEmpty(this string text, params string[] values)
    {
        foreach (var value in values) text = text.Replace(value, "");
        return text;
    }

    public static string ExtractNumber(this string text)
    {
        return new string(text.Where(char.IsDigit).ToArray());
    }

    // RSA with the key pair kept in the key container named by key; the cipher text is Base64.
    public static string EncryptRSA(this string text, string key)
    {
        using (var rsa = Rsa(key)) return Convert.ToBase64String(rsa.Encrypt(Encoding.UTF8.GetBytes(text), false));
    }

    public static string DecryptRSA(this string text, string key)
    {
        using (var rsa = Rsa(key)) return Encoding.UTF8.GetString(rsa.Decrypt(Convert.FromBase64String(text), false));
    }

    private static RSACryptoServiceProvider Rsa(string key)
    {
        return new RSACryptoServiceProvider(new CspParameters { KeyContainerName = key });
    }
}
