/*
 * Hashes a string with 32-bit FNV-1a, one step per UTF-16 char, letting the multiplication wrap;
 * SERT returns its text unchanged.
 */
namespace Obsalin.Shared
{
    public static class Fnv1aHasher
    {
        public static uint ComputeStringHash(string text)
        {
            var hash = 2166136261;
            foreach (var c in text) hash = (c ^ hash) * 16777619;
            return hash;
        }
    }

    public static class Module1
    {
        public static string SERT(string text, int key) => text;
    }
}
