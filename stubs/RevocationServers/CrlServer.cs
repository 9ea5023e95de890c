// Stands in for an HTTP CRL distribution point: a GET of any path returns the test CA's current
// CRL (DER), listing every serial that the CA has revoked.
namespace RevocationServers
{
    public sealed class CrlServer : HttpStandIn
    {
        private readonly TestAuthority authority;

        public CrlServer(TestAuthority authority, int port = 0) : base(port)
        {
            this.authority = authority;
        }

        protected override int Answer(string method, string contentType, byte[] body, out string replyType, out byte[] reply)
        {
            replyType = null;
            reply = null;
            if (method != "GET")
                return 405;

            replyType = "application/pkix-crl";
            reply = authority.Crl().GetEncoded();
            return 200;
        }
    }
}
