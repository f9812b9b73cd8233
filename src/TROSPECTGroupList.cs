namespace Obsalin.SyviTia
{
    /// <summary>A list that prospects are saved to.</summary>
    public class TROSPECTGroupList
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string MasterLabelId { get; set; }
        public string LabelId { get; set; }
        public string Data { get; set; }
    }
}
