/*
 * xUnit tests fix the verifier's behaviour: a signature made by an unrelated DSA key yields false,
 * licence text that is not Base64 throws FormatException, and verifying with no loaded key or
 * after disposal throws NullReferenceException.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using Licensing;
using Xunit;

namespace Security.Tests
{
    public class LicenseVerifierTests
    {
        [Fact]
        public void LoadedKeyRefusesSignatureFromAnotherKey()
        {
            byte[] signature;
            // A newly generated DSA key pair signs the data, so it is not the key that
            // LoadPublicKey supplies; the test expects false rather than an exception.
            using (var other = new DSACryptoServiceProvider())
            {
                signature = other.SignData(Encoding.UTF8.GetBytes("7|Reports@vendor.example"));
            }

            using (var verifier = new LicenseVerifier())
            {
                verifier.LoadPublicKey();
                Assert.False(verifier.VerifyLicense(7, " Reports ", Convert.ToBase64String(signature)));
            }
        }

        [Fact]
        public void TextThatIsNotBase64Throws()
        {
            using (var verifier = new LicenseVerifier())
            {
                verifier.LoadPublicKey();
                Assert.Throws<FormatException>(() => verifier.VerifyLicense(7, "Reports", "not-base64!"));
            }
        }

        [Fact]
        public void VerifyWithoutLoadedKeyOrAfterDisposeThrows()
        {
            // Forty zero bytes encode to well-formed Base64, so the exceptions asserted below come
            // from the verifier's state rather than from decoding.
            string licence = Convert.ToBase64String(new byte[40]);
            var verifier = new LicenseVerifier();
            Assert.Throws<NullReferenceException>(() => verifier.VerifyLicense(7, "Reports", licence));

            verifier.LoadPublicKey();
            ((IDisposable)verifier).Dispose();
            Assert.Throws<NullReferenceException>(() => verifier.VerifyLicense(7, "Reports", licence));
        }
    }
}
