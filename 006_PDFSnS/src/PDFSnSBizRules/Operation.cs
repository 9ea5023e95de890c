namespace PDFSnSBizRules
{
    /// <summary>The operations that the programs apply to a document.</summary>
    public enum Operation
    {
        Sign,
        Seal,
        SignNSeal
    }

    /// <summary>Operations of the shell's context menu and the virtual printer, as bit flags.</summary>
    public enum OperationsFlags
    {
        OpInvalidOperation = 0,
        OpCreatePDF = 1,
        OpSignPDF = 2,
        OpSealPDF = 4,
        OpOpenPDF = 8,
        OpEmailPDF = 16
    }
}
