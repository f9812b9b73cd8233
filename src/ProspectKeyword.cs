namespace Obsalin.SyviTia
{
    /// <summary>A keyword to search for, in a category, for one type of prospect ("business" or "private").</summary>
    public class ProspectKeyword
    {
        public string Category { get; set; }
        public string JenisProspect { get; set; }
        public string Keyword { get; set; }
    }
}
