/*
 * Bulk add and remove for HashSet via UnionWith and ExceptWith; duplicates and absent items are
 * ignored silently.
 */
namespace Alriren.Desktop.Extensions
{
    public static class HashSetExtensions
    {
        public static void AddRange<T>(this HashSet<T> set, IEnumerable<T> items)
        {
            set.UnionWith(items);
        }

        public static void RemoveRange<T>(this HashSet<T> set, IEnumerable<T> items)
        {
            set.ExceptWith(items);
        }
    }
}
