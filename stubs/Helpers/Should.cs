// Stand-in for the outside Helpers library (assertions): written from its callers in src/.
using System.Linq.Expressions;

namespace Helpers
{
    /// <summary>
    /// Assertions that throw when a condition does not hold.
    /// </summary>
    public static class Should
    {
        public static void True(in bool condition, in Exception exception = null)
        {
            if (!condition)
                throw exception ?? new InvalidOperationException("The condition should be true.");
        }

        public static void True(in bool condition, in string message)
            => True(in condition, new InvalidOperationException(message));

        public static void True(in Expression<Func<bool>> condition)
        {
            if (!condition.Compile().Invoke())
                throw new InvalidOperationException($"The condition should be true: {condition.Body}");
        }

        public static void False(in bool condition, in Exception exception = null)
            => True(!condition, exception ?? new InvalidOperationException("The condition should be false."));

        public static void False(in bool condition, in string message)
            => True(!condition, new InvalidOperationException(message));

        public static void False(in Expression<Func<bool>> condition)
        {
            if (condition.Compile().Invoke())
                throw new InvalidOperationException($"The condition should be false: {condition.Body}");
        }
    }
}
