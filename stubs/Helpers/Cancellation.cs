// Stand-in for the outside Helpers library (cooperative cancellation): written from its callers in src/.
namespace Helpers
{
    /// <summary>
    /// Checked by long operations: Check throws OperationCanceledException once cancelled.
    /// </summary>
    public interface ICancellationCheck
    {
        void Check();
    }

    /// <summary>
    /// Requests the cancellation that the ICancellationCheck of the same object reports.
    /// </summary>
    public interface ICancel
    {
        void Cancel();
    }

    public static class MyGuid
    {
        public static Guid NewGuid() => Guid.NewGuid();
    }
}
