// Stand-in for the string store's start-up. The stand-in store needs none, so it does nothing.
namespace Bootstrap
{
    internal static class Initializer
    {
        public static void Initialize()
        {
        }
    }
}
