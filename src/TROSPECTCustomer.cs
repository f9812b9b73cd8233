namespace Obsalin.SyviTia
{
    /// <summary>A prospect as the site's user search gives it.</summary>
    public class TROSPECTCustomer
    {
        public string ExtId { get; set; }
        public string Name { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public string City { get; set; }
        public string Address { get; set; }
        public string Latitude { get; set; }
        public string Longitude { get; set; }
        public string Photo { get; set; }
        public string Category { get; set; }
        public string Url { get; set; }
    }
}
