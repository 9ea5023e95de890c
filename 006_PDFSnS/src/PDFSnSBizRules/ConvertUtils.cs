using System.Collections.Generic;
using System.Drawing;
using PDFSnS.XML;
using PDFSnSLib;
using PDFSnSLib.Policy;
using PolicyConvert = PDFSnSLib.Policy.ConvertUtils;

namespace PDFSnSBizRules
{
    /// <summary>Maps the user's preferences to the library's policy objects (through PDFSnSLib's policy conversion).</summary>
    public static class ConvertUtils
    {
        /// <summary>Set by callers before they build a policy for signing; the policy is built the same way.</summary>
        public static bool isValidationCall;

        /// <summary>The policy of an operation; multiplePdfs takes the reason and location from the appearance, as an instant operation does.</summary>
        public static PDFSnSPolicy ToPolicy(PDFSnSPreferences preferences, Operation operation, bool multiplePdfs)
        {
            OperationType type = operation == Operation.Sign ? OperationType.SIGN : operation == Operation.Seal ? OperationType.SEAL : OperationType.SIGN_SEAL;
            PDFSnSPolicy policy = PolicyConvert.ToPolicy(preferences, type, multiplePdfs);
            if (policy.Signing != null)
                policy.Signing.ARPServers = ToARPServerInfo(preferences.SigningSettings.PDFSignatureSettings.SigVerification?.ARPServerList);
            return policy;
        }

        public static ConnectionInfo ToConnectionInfo(ConnectionSettings settings)
        {
            return PolicyConvert.CreateConnectionInfo(settings);
        }

        public static VerificationInfo ToVerificationInfo(SigVerification verification)
        {
            return PolicyConvert.CreateVerificationInfo(verification);
        }

        public static void ToRevInfo(SigVerification verification, ref SigningInfo signing)
        {
            PolicyConvert.ApplyVerificationRevocation(verification, ref signing);
        }

        public static PolicyCheckingInfo ToPolicyCheckingInfo(PolicyChecking policyChecking)
        {
            return PolicyConvert.CreatePolicyCheckingInfo(policyChecking);
        }

        public static WatermarkInfo ToWatermarkInfo(WatermarkSetting watermark)
        {
            WatermarkInfo info = PolicyConvert.CreateWatermarkInfo(watermark);
            // The API's conversion looks for the image in its html workspace; the program's setting holds the image's own path.
            if (info != null && info.IsImage)
                info.ImagePath = watermark.Content.ImageName;
            return info;
        }

        public static List<ARPServerInfo> ToARPServerInfo(ARPServer[] servers)
        {
            List<ARPServerInfo> list = new List<ARPServerInfo>();
            foreach (ARPServer server in servers ?? new ARPServer[0])
                list.Add(new ARPServerInfo(server.HostName, server.Port, server.UseSSL));
            return list;
        }

        /// <summary>A fixed position (a corner or the centre) of the given size.</summary>
        public static SignaturePosition ToFixedSigPosition(FixedSignatureName name, SignOnPages pages, PDFSnS.XML.Size fixedSize)
        {
            SignaturePosition position = PolicyConvert.CreateFixedPosition(name, pages);
            position.Rect = new RectangleF(0, 0, fixedSize.Width, fixedSize.Hieght);
            return position;
        }

        public static SignaturePosition ToPrefSigPosition(Position position, SignOnPages pages)
        {
            return PolicyConvert.CreateCustomPosition(position, pages);
        }
    }
}
