/*
 * Maps message keys to fixed English text. GetString ignores its culture argument, so every
 * culture, including CurrentUICulture from the property, gets the same message.
 */
using System.Collections.Generic;
using System.Globalization;

namespace Licensing
{
    /// <summary>The library's messages.</summary>
    internal static class LocalizationHandler
    {
        /// <summary>
        /// Some values start or end with a space because callers join them with a value, such as a
        /// thumbprint or a name.
        /// </summary>
        private static readonly Dictionary<string, string> messages = new Dictionary<string, string>
        {
            { "CouldNotFindOCSPSigningCert", "Could not find the certificate that signed the OCSP response." },
            { "UnableToFindCert", "Unable to find the certificate." },
            { "AddingServiceLocator", "Adding the service locator extension." },
            { "AddingNonce", "Adding a nonce." },
            { "GeneratingOCSPSignedRequest", "Generating a signed OCSP request." },
            { "SigningThumbprint", "Signing the OCSP request with: " },
            { "ErrorWhenCreatingOCSPRequest", "Error when creating the OCSP request." },
            { "DoesNotExist", " does not exist." },
        };

        internal static CultureInfo CultureInfo
        {
            get { return CultureInfo.CurrentUICulture; }
        }

        internal static string GetString(string key, CultureInfo culture)
        {
            string message;
            // An unknown key is returned as is, so a missing entry shows its key instead of
            // throwing.
            return messages.TryGetValue(key, out message) ? message : key;
        }
    }
}
