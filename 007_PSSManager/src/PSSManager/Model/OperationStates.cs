/*
 * Status values for a whole operation, including cancelled and aborted outcomes.
 */
namespace PSSManager.Model
{
    public enum OperationStates
    {
        None,
        InProgress,
        Finished,
        Cancelled,
        Aborted
    }
}
