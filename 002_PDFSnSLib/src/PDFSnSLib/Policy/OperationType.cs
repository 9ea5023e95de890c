namespace PDFSnSLib.Policy
{
    /// <summary>What a policy is built for.</summary>
    public enum OperationType
    {
        SEAL,
        SIGN,
        SIGN_SEAL
    }
}
