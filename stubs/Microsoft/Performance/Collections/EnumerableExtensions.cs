// Stand-in for the platform's collection helpers.
namespace Microsoft.Performance.Collections
{
    using System.Collections.Generic;
    using System.Linq;

    public static class EnumerableExtensions
    {
        /// <summary>Appends one item to a sequence.</summary>
        public static IEnumerable<T> Concat<T>(this IEnumerable<T> source, T item) => source.Append(item);
    }
}
