namespace Obsalin.Shared
{
    public class LeadTarget
    {
        public string Url { get; set; }
        public string Name { get; set; }
    }
}
