/*
 * Checks DSA signatures against a public key read as XML from a resource embedded in the running
 * assembly. LoadPublicKey must run before VerifyLicense, because both use the shared provider
 * field.
 */
using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using System.Reflection;
using VALRELIO.Encryption;

namespace Licensing
{
    internal class LicenseVerifier : IDisposable
    {
        private DSACryptoServiceProvider provider;
        public void LoadPublicKey()
        {
            try
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                // The resource name is prefixed with the namespace of Holder.
                var stream = assembly.GetManifestResourceStream(typeof(Holder), "PublicKey.xml");
                StreamReader reader = new StreamReader(stream, Encoding.UTF8);
                string xml = reader.ReadToEnd();

                provider = new DSACryptoServiceProvider();
                provider.FromXmlString(xml);
            }
            catch
            {
                // Releases the provider, if one exists, then rethrows the original exception.
                if (provider != null)
                    provider.Dispose();

                throw;
            }
        }

        public bool VerifyLicense(int number, string moduleName, string data)
        {
            // The signed text is the number, a pipe, the trimmed module name and a fixed suffix,
            // so 5 and " Core " give "5|Core" followed by the suffix.
            string str = number + "|" + moduleName.Trim() + "@vendor.example";

            byte[] hashValue = Encoding.UTF8.GetBytes(str);
            string value = data;
            // Data that is not valid Base64 throws FormatException.
            byte[] hashData = Convert.FromBase64String(value);

            // VerifyData hashes the message itself before it checks the signature.
            return provider.VerifyData(hashValue, hashData);
        }

        void IDisposable.Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (disposing && provider != null)
            {
                provider.Dispose();
                provider = null;
            }
        }

        ~LicenseVerifier()
        {
            Dispose(false);
        }
    }
}
