/*
 * Splits an LDAP URL into host, port, base DN and attribute. It reads that attribute from the
 * single entry at the DN over an anonymous LDAPv3 connection and returns the attribute's first
 * binary value, or null.
 */
using System;
using System.DirectoryServices.Protocols;
using System.Net;

namespace Licensing
{
    /// <summary>Reads a CRL from an LDAP distribution point (ldap://host[:port]/dn[?attribute]).</summary>
    internal static class LdapCommunication
    {
        internal static byte[] GetCRL(string url)
        {
            Uri uri = new Uri(url);
            // Only the first ?-separated query part is used, as the attribute name. An empty query
            // falls back to the ;binary CRL attribute.
            string[] query = Uri.UnescapeDataString(uri.Query.TrimStart('?')).Split('?');
            string attribute = query[0].Length > 0 ? query[0] : "certificateRevocationList;binary";
            string dn = Uri.UnescapeDataString(uri.AbsolutePath.TrimStart('/'));

            // When the URL gives no port, 389, the standard LDAP port, is used.
            using (LdapConnection connection = new LdapConnection(new LdapDirectoryIdentifier(uri.Host, uri.IsDefaultPort ? 389 : uri.Port)))
            {
                connection.AuthType = AuthType.Anonymous;
                connection.SessionOptions.ProtocolVersion = 3;
                SearchResponse response = (SearchResponse)connection.SendRequest(
                    new SearchRequest(dn, "(objectClass=*)", SearchScope.Base, attribute));
                // A missing entry or missing attribute gives null rather than an exception.
                if (response.Entries.Count == 0 || !response.Entries[0].Attributes.Contains(attribute))
                    return null;
                return (byte[])response.Entries[0].Attributes[attribute].GetValues(typeof(byte[]))[0];
            }
        }
    }
}
