/*
 * Status values for a single document: waiting, in progress, success or error.
 */
namespace PSSManager.Model
{
    public enum DocumentStates
    {
        Waiting,
        InProgress,
        Success,
        Error
    }
}
