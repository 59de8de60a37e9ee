using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace QuameTix.Common.Exceptions
{
    /// <summary>
    /// Writes a project template in its protected form: AES (CBC, PKCS7) with a key derived from
    /// the program's template phrase; the random IV is written in front of the encrypted text.
    /// </summary>
    public static class TemplateCryptoMatic
    {
        private const string TemplatePhrase = "QuameTix project template";

        public static byte[] encryptTemplate(string template)
        {
            using (Aes aes = Aes.Create())
            using (SHA256 sha = SHA256.Create())
            {
                aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(TemplatePhrase));
                aes.GenerateIV();
                using (MemoryStream output = new MemoryStream())
                {
                    output.Write(aes.IV, 0, aes.IV.Length);
                    using (CryptoStream crypto = new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        byte[] data = Encoding.UTF8.GetBytes(template);
                        crypto.Write(data, 0, data.Length);
                        crypto.FlushFinalBlock();
                        return output.ToArray();
                    }
                }
            }
        }
    }
}
