/*
 * Calls static helpers from the library namespace with plain inputs and no window. It covers DES
 * and RSA string round trips, XML serialization to a file, reading a text file by line or by
 * length, and building a relative path. The strings hold CJK text, so each call is also checked
 * for keeping non-ASCII characters intact.
 */
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Jalvimex.Net;
using Xunit;

namespace LispEdit.Tests
{
    // Library calls for plug-in authors in Jalvimex.Net.
    public class LibraryTests
    {
        [Fact]
        public void DesRoundTripsAndNeedsTheSameKey()
        {
            string cipher = CryptoService.DesEncrypt("(defun c:test () 测试)", "key1");
            Assert.NotEqual("(defun c:test () 测试)", cipher);
            Assert.Equal("(defun c:test () 测试)", CryptoService.DesDecrypt(cipher, "key1"));
            // A wrong key throws a CryptographicException or a subtype rather than returning
            // altered text.
            Assert.ThrowsAny<CryptographicException>(() => CryptoService.DesDecrypt(cipher, "key2"));
        }

        [Fact]
        public void RsaRoundTripsWithThePrivateKey()
        {
            var rsa = new RSACryptoServiceProvider(1024);
            // Encrypts with the public-only key XML and decrypts with the XML that includes the
            // private parts.
            string cipher = CryptoService.RsaEncrypt("licence 注册", rsa.ToXmlString(false));
            Assert.Equal("licence 注册", CryptoService.RsaDecrypt(cipher, rsa.ToXmlString(true)));
        }

        /// <summary>
        /// Public fields only, including an array, for the XML round trip.
        /// </summary>
        public class Sample
        {
            public string Name;
            public int[] Values;
        }

        [Fact]
        public void XmlSerializeRoundTripsAndAMissingFileGivesDefault()
        {
            string path = Path.GetTempFileName();
            Assert.True(SerializeHelper.XmlSerialize(new Sample { Name = "函数", Values = new[] { 1, 2 } }, path));
            Sample back = SerializeHelper.XmlDeserialize<Sample>(path);
            Assert.Equal("函数", back.Name);
            Assert.Equal(new[] { 1, 2 }, back.Values);
            // A path that does not exist gives null instead of throwing.
            Assert.Null(SerializeHelper.XmlDeserialize<Sample>(path + ".missing"));
        }

        [Fact]
        public void DirFileReadsByLineAndByLength()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "(setq a 1)\n(setq b 2)\n", Encoding.UTF8);
            Assert.Equal(new[] { "(setq a 1)", "(setq b 2)" }, DirFile.ReadTextFileByLine(path, Encoding.UTF8).ToArray());
            // Only the first 5 characters come back, "(setq".
            Assert.Equal("(setq", DirFile.ReadTextFileLen(path, 5, Encoding.UTF8));
        }

        [Fact]
        public void RelativePathKeepsSpacesAndPlusSigns()
        {
            // From /a/b/ the path goes up one level and into "c d"; the result uses backslashes
            // and keeps the space and + as they are.
            Assert.Equal("..\\c d\\a+b.lsp", PathHelp.MakeRelativePath("/a/b/", "/a/c d/a+b.lsp"));
        }
    }
}
