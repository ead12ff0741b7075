using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace NationalInstruments.TDM.Processing.Utils.Utils
{
    public static class Md5Util
    {
        /// <summary>
        /// Calculates one MD5 hash over the salt and every file below the folder (relative path and content),
        /// in the ordinal order of the relative paths.
        /// </summary>
        /// <returns>The hash as a hex string</returns>
        public static string GetMd5HashOfFolder(string folder, string salt)
        {
            using (IncrementalHash md5 = IncrementalHash.CreateHash(HashAlgorithmName.MD5))
            {
                md5.AppendData(Encoding.UTF8.GetBytes(salt));
                var relativePaths = Directory.GetFiles(folder, "*", SearchOption.AllDirectories)
                    .Select(file => Path.GetRelativePath(folder, file).Replace('\\', '/'))
                    .OrderBy(relativePath => relativePath, StringComparer.Ordinal);
                foreach (string relativePath in relativePaths)
                {
                    md5.AppendData(Encoding.UTF8.GetBytes(relativePath + "\0"));
                    md5.AppendData(File.ReadAllBytes(Path.Combine(folder, relativePath)));
                }
                return Convert.ToHexString(md5.GetHashAndReset());
            }
        }

        public static bool CompareMd5Hashes(string md5A, string md5B)
        {
            return string.Equals(md5A.Trim(), md5B.Trim(), StringComparison.OrdinalIgnoreCase);
        }
    }
}
