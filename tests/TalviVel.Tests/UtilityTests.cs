/*
 * Tests the shared helpers one behaviour at a time: Base64 text and byte conversion, reading the
 * branding XML file, hex text and byte comparison, certificate hash extensions, deflate
 * compression, and case-insensitive enum parsing over the operating system types.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using TalviVel.Shared.Constants;
using TalviVel.Utility;
using Xunit;

namespace TalviVel.Tests
{
    public class UtilityTests
    {
        [Fact]
        public void Base64RoundTripsTextAndBytes()
        {
            // Text is encoded as UTF-8: é is the two bytes C3 A9, which Base64 writes as "w6k=".
            Assert.Equal("w6k=", Base64Util.EncodeToBase64("é"));
            Assert.Equal("é", Base64Util.DecodeFromBase64("w6k="));
            var bytes = new byte[] { 0, 255, 16 };
            Assert.Equal(bytes, Base64Util.DecodeFromBase64ToBytes(Base64Util.EncodeFromBytesToBase64(bytes)));
            // A null array gives null instead of throwing.
            Assert.Null(Base64Util.EncodeFromBytesToBase64(null));
        }

        [Fact]
        public void Base64RejectsInvalidInput()
        {
            // The exclamation mark is outside the Base64 alphabet, and "abc" has a length that is
            // not a multiple of four; both raise FormatException.
            Assert.Throws<FormatException>(() => Base64Util.DecodeFromBase64("not base64!"));
            Assert.Throws<FormatException>(() => Base64Util.DecodeFromBase64ToBytes("abc"));
        }

        [Fact]
        public void BrandingFileIsReadIntoItsFields()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "<BrandingInfo><CompanyName>Co</CompanyName><ProductName>Prod</ProductName>" +
                "<ServiceName>Svc</ServiceName><PortalProductName>Portal</PortalProductName><PrivateBrand>true</PrivateBrand></BrandingInfo>");
            // serialize reads the file and builds a BrandingInfo from its elements, and the text
            // "true" becomes the PrivateBrand flag.
            BrandingInfo info = BrandingInfo.serialize(file);
            File.Delete(file);
            Assert.Equal(new[] { "Co", "Prod", "Svc", "Portal" }, new[] { info.CompanyName, info.ProductName, info.ServiceName, info.PortalProductName });
            Assert.True(info.PrivateBrand);
        }

        [Fact]
        public void BrandingMissingFileOrBadXmlGivesNull()
        {
            string file = Path.GetTempFileName();
            // Truncated XML and a missing file both give null, so read and parse failures are not
            // thrown to the caller.
            File.WriteAllText(file, "<BrandingInfo><CompanyName>Co</Company");
            Assert.Null(BrandingInfo.serialize(file));
            File.Delete(file);
            Assert.Null(BrandingInfo.serialize(file));
        }

        [Fact]
        public void HexTextAndBytesConvertAndCompare()
        {
            // Input digits may be of either case, ToHexString writes lower case, and passing true
            // puts a colon between bytes.
            byte[] bytes = ByteArrayUtil.ConvertHexStringToByteArray("0aFF10");
            Assert.Equal(new byte[] { 0x0A, 0xFF, 0x10 }, bytes);
            Assert.Equal("0aff10", bytes.ToHexString());
            Assert.Equal("0a:ff:10", bytes.ToHexString(true));
            Assert.True(ByteArrayUtil.CompareByteArrays(bytes, new byte[] { 0x0A, 0xFF, 0x10 }));
        }

        /// <summary>
        /// The first case differs only in its last byte and the second only in length; both must
        /// compare unequal.
        /// </summary>
        [Theory]
        [InlineData(new byte[] { 0x0A, 0xFF, 0x11 })]
        [InlineData(new byte[] { 0x0A, 0xFF })]
        public void DifferentByteArraysAreUnequal(byte[] other)
        {
            Assert.False(ByteArrayUtil.CompareByteArrays(new byte[] { 0x0A, 0xFF, 0x10 }, other));
        }

        // Self-signed P-256 certificate; its fingerprints were computed with openssl.
        private const string CertDer =
            "MIIBbTCCAROgAwIBAgIUYoJxEMnKqX24Qr4UG6PeLja4aPQwCgYIKoZIzj0EAwIwDDEKMAgGA1UEAwwBdDAeFw0yNjEyMTMxODQ5NTJaFw0zNjEy" +
            "MTAxODQ5NTJaMAwxCjAIBgNVBAMMAXQwWTATBgcqhkjOPQIBBggqhkjOPQMBBwNCAASc0d8526XcbzD+XYitKpkRtT197XncS+nQABOcCOT44mQx" +
            "Dtbm9RLB7i09cxGVd2efiNBq4OZ0eNtOCKVQ+Tm/o1MwUTAdBgNVHQ4EFgQUByNoKrJODO28H9ah04IlcMYWze0wHwYDVR0jBBgwFoAUByNoKrJO" +
            "DO28H9ah04IlcMYWze0wDwYDVR0TAQH/BAUwAwEB/zAKBggqhkjOPQQDAgNIADBFAiEAnWs1/zLYlAH2YzTczihNQFgpr4EdvuIYYmUyNlanqPYC" +
            "ID/Nm6dkqE5ogPGUeJgaAvCscKK+0SVeiO7ZeU9H6/xY";

        [Fact]
        public void CertificateHashesMatchFingerprints()
        {
            var cert = new X509Certificate(Convert.FromBase64String(CertDer));
            const string sha256 = "A9-E4-29-4A-E1-5B-E1-C7-0E-CA-AD-B8-C0-79-17-17-BA-A9-78-3A-9E-D4-BF-13-A4-7D-2D-F6-AF-DB-31-B6";
            // The string form is upper-case hex pairs joined by hyphens, the same digest that the
            // byte form prints as plain lower-case hex on the next line.
            Assert.Equal(sha256, cert.GetSha256HashString());
            Assert.Equal(sha256.Replace("-", "").ToLowerInvariant(), cert.GetSha256Hash().ToHexString());
            // GetSha1Hash digests the same encoded certificate with SHA-1.
            Assert.Equal("b77ea65d78f3d090cbb12b3b08f05c2b560a3cdd", cert.GetSha1Hash().ToHexString());
        }

        [Fact]
        public void DeflateThenInflateGivesInputBack()
        {
            // One hundred copies of "backup " make 700 bytes of highly repetitive input, so the
            // packed form must be shorter.
            byte[] data = Encoding.UTF8.GetBytes(string.Concat(Enumerable.Repeat("backup ", 100)));
            byte[] packed = CompressionUtil.Deflate(data);
            Assert.True(packed.Length < data.Length);
            Assert.Equal(data, CompressionUtil.Inflate(packed));
        }

        [Fact]
        public void InflateOfCorruptDataThrowsInvalidData()
        {
            byte[] packed = CompressionUtil.Deflate(new byte[] { 1, 2, 3 });
            // Overwriting the first byte of the packed data corrupts its start, and Inflate must
            // report that as InvalidDataException rather than return wrong bytes.
            packed[0] = 0;
            Assert.Throws<InvalidDataException>(() => CompressionUtil.Inflate(packed));
        }

        [Fact]
        public void ParseIgnoresCaseAndUnixOsTypesAreUnsupported()
        {
            // Parse ignores case, so "linux" gives LINUX and "Aix" gives AIX even when a fallback
            // is supplied.
            OperatingSystemType os = Constants.Parse<OperatingSystemType>("linux");
            Assert.Equal(OperatingSystemType.LINUX, os);
            Assert.Equal(OperatingSystemType.AIX, Constants.Parse("Aix", OperatingSystemType.NETWARE));
            Assert.Contains(os, Constants.UnsupportedOsTypeList);
            // The unsupported list must hold 13 distinct values, so adding or removing a type
            // changes this count.
            Assert.Equal(13, Constants.UnsupportedOsTypeList.Distinct().Count());
        }

        [Fact]
        public void ParseOfUnknownTextFallsBackOrThrows()
        {
            // With a fallback, unknown text returns that fallback, while the generic overload
            // without one throws ArgumentException.
            Assert.Equal(OperatingSystemType.NETWARE, Constants.Parse("nosuch", OperatingSystemType.NETWARE));
            Assert.Throws<ArgumentException>(() => Constants.Parse<OperatingSystemType>("nosuch"));
        }
    }
}
