namespace Obsalin
{
    public class Lead
    {
        public string Name { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public string City { get; set; }
        public string Address { get; set; }
        public string Country { get; set; }
        public string Category { get; set; }
        public string ExtId { get; set; }
        public string Url { get; set; }
        public string Photo { get; set; }
        public string Latitude { get; set; }
        public string Longitude { get; set; }
        public string AgentId { get; set; }
        public string OrgId { get; set; }
        public string RowUrl { get; set; }
        public string attach { get; set; }
        /// <summary>0: new, 1: in the store, 2: written to the store file.</summary>
        public int Progres { get; set; }
    }
}
