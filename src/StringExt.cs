/*
 * String helpers for capitalizing, numbered suffixes, Base64 via UTF-8 and SHA-1 hex digests.
 */
using System;
using UnityEngine;

public static class StringExt
{
    public static string Capitalize(this string self)
    {
        // An empty string throws, since it has no index 0.
        return Char.ToUpper(self[0]) + self.Substring(1);
    }
    
    public static string Variation(this string self, int v)
    {
        // "walk".Variation(7) gives "walk_0007"; numbers with more than four digits are not cut.
        return self + "_" + v.ToString().PadLeft(4, '0');
    }
    
    public static string ToBase64(this string self)
    {
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(self);
        return System.Convert.ToBase64String(bytes);
    }

    public static string FromBase64(this string self)
    {
        byte[] bytes = System.Convert.FromBase64String(self);
        return System.Text.Encoding.UTF8.GetString(bytes, 0, bytes.Length);
    }
    
    public static string ToSHA1(this string self)
    {
        var sha1 = new System.Security.Cryptography.SHA1Managed();
        var bytes = System.Text.Encoding.UTF8.GetBytes(self);
        var hash = sha1.ComputeHash(bytes);
        string result = string.Empty;
        for (int i = 0; i < hash.Length; i++)
        {
            // Two lowercase hex digits per byte give a 40-character digest.
            result += string.Format("{0:x2}", hash[i]);
        }
        return result;
    }
}
