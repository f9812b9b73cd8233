namespace Obsalin
{
    public static class Utils
    {
        /// <summary>The trimmed text, or "N/A" when there is none.</summary>
        public static string TextNa(string text)
        {
            return string.IsNullOrWhiteSpace(text) ? "N/A" : text.Trim();
        }
    }
}
