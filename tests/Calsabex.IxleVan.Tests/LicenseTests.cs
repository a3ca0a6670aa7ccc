using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Xml;
using App.Uploads;
using Calsabex.IxleVan.Web;
using Xunit;
using Strings = Calsabex.IxleVan.Web.Mvc.UploadProgressBar;

namespace Calsabex.IxleVan.Tests
{
    public class LicenseTests
    {
        [Fact]
        public void LicenceFileBesideAssemblyIsFoundButWithoutKeyTheDefaultLicenceWins()
        {
            Type type = typeof(IxleVanModule);
            string file = Path.Combine(Path.GetDirectoryName(type.Assembly.Location), type.Assembly.GetName().Name + Strings.LookupString(1604208079));
            File.WriteAllText(file, "<license><entry>commercial</entry></license>");
            try
            {
                Assert.NotNull(LicenseLoader.LoadLicenseForType(type));

                ProductLicense license = (ProductLicense)LicenseLoader.ResolveLicense(type, null);
                Assert.Equal(Strings.DecodeString(1633892415), license.DisplayName);
                StringUtil entry = Assert.Single(license.Licenses);
                Assert.Equal(new[] { type.Assembly.GetName().Name, type.Assembly.GetName().Version.Major.ToString() }, new[] { entry.Name, entry.Value });
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// The verifier finds the signature by an element name that its accessor gives, its id,
        /// which no XML element can carry; so even a document signed with the very key is refused.
        /// </summary>
        [Fact]
        public void VerifierRefusesDocumentSignedWithItsKey()
        {
            RSA key = new RSACryptoServiceProvider(1024);
            XmlDocument document = new XmlDocument();
            document.LoadXml("<license><entry>commercial</entry></license>");
            SignedXml signed = new SignedXml(document) { SigningKey = key };
            Reference reference = new Reference("");
            reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
            signed.AddReference(reference);
            signed.ComputeSignature();
            document.DocumentElement.AppendChild(document.ImportNode(signed.GetXml(), true));

            SignatureVerifier verifier = new SignatureVerifier(new ProductLicense(document));
            Assert.ThrowsAny<ArgumentException>(() => verifier.VerifySignature(SignatureVerifier.CreateKeyInfo(key.ToXmlString(false))));
        }
    }
}
