/*
 * Extension methods that hash a certificate's raw encoded bytes with SHA-256 or SHA-1; each call
 * creates and disposes its own hash object.
 */
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
namespace TalviVel.Utility
{
    public static class CertExtensions
    {
        public static string GetSha256HashString(this X509Certificate cert)
        {
            using (SHA256 sha256 = SHA256.Create())
            {
                // BitConverter.ToString writes uppercase hex pairs joined by hyphens, so the
                // 32-byte digest becomes 95 characters (64 digits plus 31 hyphens), unlike the
                // lowercase output of ToHexString in ByteArrayUtil.
                return BitConverter.ToString(sha256.ComputeHash(cert.GetRawCertData()));
            }
        }
        public static byte[] GetSha256Hash(this X509Certificate cert)
        {
            using (SHA256 sha256 = SHA256.Create())
            {
                return sha256.ComputeHash(cert.GetRawCertData());
            }
        }

        public static byte[] GetSha1Hash(this X509Certificate cert)
        {
            using (SHA1 sha1 = SHA1.Create())
            {
                return sha1.ComputeHash(cert.GetRawCertData());
            }
        }
    }
}
