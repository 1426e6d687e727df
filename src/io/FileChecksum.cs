/*
 * Hashes a whole file's contents with MD5 and returns the digest as text.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace DalreVan.io
{
    public static class FileChecksum
    {
        /// <summary>
        /// The file's MD5 as lower-case hex, 32 characters.
        /// </summary>
        public static string CalculateMD5(string filename)
        {
            using (MD5 md5 = MD5.Create())
            using (FileStream stream = File.OpenRead(filename))
            {
                // BitConverter writes each byte as two upper-case digits joined by dashes, such as
                // "A1-0F". Dropping the dashes and lowering the case gives "a10f".
                return BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", "").ToLowerInvariant();
            }
        }
    }
}
