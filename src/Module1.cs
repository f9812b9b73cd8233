namespace Obsalin
{
    public static class Module1
    {
        /// <summary>
        /// Hidden strings are left as they are: the text is returned unchanged.
        /// </summary>
        public static string SERT(string text, int key)
        {
            return text;
        }
    }
}
