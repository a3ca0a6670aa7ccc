/*
 * Finds a product license for a type by trying sources in a fixed order and keeping the first one
 * that is not null. The sources are a static non-public ProductLicense property on the type,
 * license files in three resolved directories, an embedded resource in a loaded assembly, and a
 * file in a directory derived from the type's assembly location. The loaders turn their own
 * exceptions into null, so the chain moves on to the next source. A found license is kept only if
 * a public key is given and SignatureVerifier accepts its XML signature; otherwise a default
 * license is built.
 */
namespace App.Uploads
{
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Reflection;
    using System.Reflection.Emit;
    using System.Security.Cryptography.Xml;
    using System.Xml;
    using Calsabex.IxleVan.Web.Controls.Design;
    using Calsabex.IxleVan.Web.Mvc;

    /// <summary>
    /// Finds, loads and verifies product licenses.
    /// </summary>
    internal sealed class LicenseLoader
    {
        internal LicenseLoader()
        {
        }

        /// <summary>
        /// Never returns null: if no source yields a license, or the found one is rejected, the
        /// result is a default license.
        /// </summary>
        internal static License ResolveLicense(Type type, string publicKeyXml)
        {
            ProductLicense license = null;
            string name = type.Assembly.GetName().Name;
            string fileName = name + UploadProgressBar.DecodeString5(1898479314);

            PropertyInfo[] properties = type.GetProperties(BindingFlags.Static | BindingFlags.NonPublic);
            for (int i = 0; i < properties.Length; i++)
            {
                PropertyInfo property = properties[i];
                // Only the first static non-public property typed as ProductLicense is read; any
                // later ones are ignored.
                if (property.PropertyType == typeof(ProductLicense))
                {
                    license = property.GetValue(null, null) as ProductLicense;
                    break;
                }
            }

            // Each fallback runs only while nothing has been found, so an earlier source always
            // takes precedence over a later one.
            if (license == null)
                license = LoadLicenseFromDirectory(type, PathHelper.ResolvePath(UploadProgressBar.LookupString(1604208072), 961, 985));
            if (license == null)
                license = LoadLicenseFromDirectory(type, PathHelper.ResolvePath(UploadProgressBar.DecodeString2(1093363797), 446, 422));
            if (license == null)
                license = LoadLicenseFromDirectory(type, PathHelper.ResolvePath(UploadProgressBar.DecodeString3(191758045), 198, 222));
            if (license == null)
                license = LoadLicenseDocument(type);
            if (license == null)
                license = LoadLicenseForType(type);

            if (license != null)
            {
                // Without a public key there is no way to check the signature, so any license
                // found is dropped in favour of the default.
                if (publicKeyXml == null)
                {
                    license = null;
                }
                else
                {
                    KeyInfo key = SignatureVerifier.CreateKeyInfo(publicKeyXml);
                    // A license whose LicenseKey is null makes this constructor throw
                    // ArgumentNullException, and nothing here catches it.
                    SignatureVerifier verifier = new SignatureVerifier(license);
                    if (!verifier.VerifySignature(key))
                        license = null;
                }
            }

            // The default carries the assembly name and only the major version: an assembly at
            // version 3.2 gives "3".
            if (license == null)
                license = new ProductLicense(name, type.Assembly.GetName().Version.Major.ToString());

            return license;
        }

        internal static ProductLicense LoadLicenseDocument(Type type)
        {
            ProductLicense license;
            try
            {
                string name = type.Assembly.GetName().Name;
                string fileName = name + UploadProgressBar.DecodeString5(1898479314);

                license = FindLicenseResource(string.Concat(name, UploadProgressBar.DecodeText(538865037), fileName));
            }
            catch
            {
                license = null;
            }
            return license;
        }

        internal static ProductLicense FindLicenseResource(string resourceName)
        {
            try
            {
                Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
                for (int i = 0; i < assemblies.Length; i++)
                {
                    Assembly assembly = assemblies[i];
                    // Dynamic AssemblyBuilder assemblies are skipped, and so is any assembly whose
                    // type name from ProductLicense.GetTypeName differs from the fixed string.
                    if (assembly is AssemblyBuilder || !string.Equals(ProductLicense.GetTypeName(assembly.GetType(), 776, 877), UploadProgressBar.DecodeString(1633892410)))
                        continue;

                    Stream stream = assembly.GetManifestResourceStream(resourceName);
                    // The first assembly holding the resource decides the result; if parsing
                    // fails, null is returned and no other assembly is tried.
                    if (stream != null)
                        return ParseLicenseStream(stream);
                }
                return null;
            }
            catch
            {
                return null;
            }
        }

        internal static ProductLicense ParseLicenseStream(Stream stream)
        {
            try
            {
                XmlDocument document = new XmlDocument();
                // With no resolver, the document does not fetch external DTDs or entities while
                // loading.
                document.XmlResolver = null;
                document.Load(stream);
                return new ProductLicense(document);
            }
            catch
            {
                return null;
            }
        }

        internal static ProductLicense ParseLicenseXml(string xml)
        {
            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            // Unlike ParseLicenseStream, this has no catch, so malformed XML throws to the caller.
            document.LoadXml(xml);
            ProductLicense license = new ProductLicense(document);
            return license;
        }

        internal static ProductLicense LoadLicenseForType(Type type)
        {
            try
            {
                return LoadLicenseFromDirectory(type, UploadProgressDisplayDesigner.GetDirectoryPath(type.Assembly.Location, 301, 312));
            }
            catch
            {
                return null;
            }
        }

        internal static ProductLicense LoadLicenseFile(string path)
        {
            // A missing file gives null without an exception; errors from opening the file
            // propagate to the caller.
            if (!File.Exists(path))
                return null;

            ProductLicense license;
            // The stream is disposed once parsing finishes, even though ParseLicenseStream already
            // turns parse errors into null.
            using (FileStream stream = File.OpenRead(path))
            {
                license = ParseLicenseStream(stream);
            }
            return license;
        }

        internal static ProductLicense LoadLicenseFromDirectory(Type type, string directory)
        {
            ProductLicense license;
            try
            {
                string name = type.Assembly.GetName().Name;
                string fileName = name + UploadProgressBar.LookupString(1604208079);

                license = LoadLicenseFile(Path.Combine(directory, fileName));
            }
            catch
            {
                license = null;
            }
            return license;
        }
    }
}
