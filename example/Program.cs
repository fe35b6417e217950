/*
 * Loads the public key, then checks the number in args[0] against the texts in args[1] and args[2]
 * and prints the result; it returns 0 once a check finishes and 1 on FormatException.
 */
using System;
using Licensing;

namespace Example
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            using (var verifier = new LicenseVerifier())
            {
                verifier.LoadPublicKey();
                int number = int.Parse(args[0]);
                try
                {
                    bool valid = verifier.VerifyLicense(number, args[1], args[2]);
                    Console.WriteLine(valid ? "Licence is valid." : "Licence is not valid.");
                    return 0;
                }
                catch (FormatException e)
                {
                    Console.WriteLine(e.Message);
                    return 1;
                }
            }
        }
    }
}
