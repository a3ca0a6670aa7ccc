namespace App.Uploads
{
    using System;
    using System.Xml;
    using System.Security.Cryptography;
    using System.Security.Cryptography.Xml;
    using Calsabex.IxleVan.Web.Mvc;
    
    /// <summary>
    /// Verifies the XML signature of a product license.
    /// </summary>
    internal sealed class SignatureVerifier
    {
        private XmlDocument _root;

        public bool VerifySignature(KeyInfo key)
        {
            SignedXml verifier = new SignedXml(_root);            
            // Only the first matching element is loaded as the signature. Any later ones are
            // ignored.
            XmlNodeList nodeList = _root.GetElementsByTagName(UploadProgressBar.DecodeString(1633892409));            
            verifier.LoadXml((XmlElement)nodeList[0]);
            // KeyInfo is assigned after LoadXml, so the check uses this supplied public key rather
            // than one carried inside the document.
            verifier.KeyInfo = key;
            // With no resolver, signature references are not fetched from external locations.
            verifier.Resolver = null;

            return verifier.CheckSignature();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SignatureVerifier"/> class.
        /// </summary>
        /// <param name="license">The license to verify.</param>
        public SignatureVerifier(ProductLicense license)
        {
            // A license with no key text is rejected before any parsing is attempted.
            if (license.LicenseKey == null)
            {
                throw new ArgumentNullException(UploadProgressBar.DecodeString3(191758044));
            }
            XmlDocument root = new XmlDocument();
            // A null resolver means DTDs and external entities in the license XML are never
            // fetched.
            root.XmlResolver = null;
            root.LoadXml(license.LicenseKey);
            _root = root;
        }

        /// <summary>
        /// Creates the key info for the given RSA public key XML.
        /// </summary>
        public static KeyInfo CreateKeyInfo(string keyXml)
        {
            CspParameters param = new CspParameters();
            // The machine key store keeps the key container out of a user profile, which the
            // process account may not have loaded.
            param.Flags = CspProviderFlags.UseMachineKeyStore;

            RSA rsa = new RSACryptoServiceProvider(param);
            rsa.FromXmlString(keyXml);

            KeyInfo key = new KeyInfo();
            key.AddClause(new RSAKeyValue(rsa));

            return key;
        }
    }
}
