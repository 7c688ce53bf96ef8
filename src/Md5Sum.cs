/*
 * Produces MD5 digests as 32-character lowercase hex strings, either from a string's UTF-8 bytes
 * or from a file's contents; GetMD5HashFromFile opens the file read-only and hashes it through the
 * stream overload.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

public class Md5Sum
{
public static string Calc(string input)
{
MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
byte[] md5bytes = md5.ComputeHash(new UTF8Encoding().GetBytes(input));
string result = string.Empty;
for (int i = 0; i < md5bytes.Length; ++i)
result += Convert.ToString(md5bytes[i], 16).PadLeft(2, '0');
return result.PadLeft(32, '0');
}

public static string Calc(FileStream fileStream)
    {
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        byte[] md5bytes = md5.ComputeHash(fileStream);
        string result = string.Empty;
        for (int i = 0; i < md5bytes.Length; ++i)
            result += Convert.ToString(md5bytes[i], 16).PadLeft(2, '0');
        return result.PadLeft(32, '0');
    }
    public static string GetMD5HashFromFile(string fileName)
    {
        try
        {
            FileStream file = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            string hashcode = Calc(file);
            file.Close();
            return hashcode;
        }
        catch (Exception ex)
        {
            // Any failure, including a missing file, is rethrown as a plain Exception carrying
            // only the original message.
            throw new Exception("GetMD5HashFromFile() fail,error:" + ex.Message);
        }
    }
}
