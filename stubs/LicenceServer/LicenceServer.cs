// Stand-in for the maker's licence server, which can't be had here.
// It always refuses: Register returns a negative code (no licence).
// No key and no local check of the registration code.

namespace MySync
{
    public static class LicenceServer
    {
        /// <summary>
        /// Asks the licence server about a user name and registration code:
        /// below 0 no licence, 0 a problem, above 0 success. This stand-in always refuses.
        /// </summary>
        public static int Register(string userName, string regCode)
        {
            return -1;
        }
    }
}
