namespace Obsalin.Shared
{
    public static class Fnv1aHasher
    {
        /// <summary>32-bit FNV-1a over the string's chars, as a C# switch on strings hashes them.</summary>
        public static uint ComputeStringHash(string text)
        {
            var hash = 2166136261;
            foreach (var c in text) hash = (c ^ hash) * 16777619;
            return hash;
        }
    }

    public static class Module1
    {
        /// <summary>Passes its text through unchanged.</summary>
        public static string SERT(string text, int key) => text;
    }
}
