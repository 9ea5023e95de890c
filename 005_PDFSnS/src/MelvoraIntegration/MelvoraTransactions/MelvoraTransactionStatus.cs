/*
 * Four-way outcome marker whose default value, zero, is None.
 */
using System;

namespace PDFSnS.MelvoraIntegration.MelvoraTransactions
{
    public enum MelvoraTransactionStatus
    {
        None,
        Successful,
        Error,
        Exception
    }
}
