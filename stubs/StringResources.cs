// Stand-in for the string store that the library's texts and resource names are kept in.
// The store itself is not part of this project; each key's text here is the key's decimal
// digits, so every caller runs and a reader sees which hidden text belongs where.
using System.Globalization;

namespace StringResources
{
    internal static class StringResources
    {
        public static string JfHSIkjYvq(int key)
        {
            return key.ToString(CultureInfo.InvariantCulture);
        }

        public static string GetString(int key)
        {
            return JfHSIkjYvq(key);
        }
    }
}
