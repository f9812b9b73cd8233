namespace Obsalin
{
    /// <summary>
    /// The tool's settings; a new instance holds the defaults that the settings dialog's Reset restores.
    /// </summary>
    public class AppSettings
    {
        public string PhoneFormat { get; set; } = "(+62) [PHONE_INITIAL_8]";
        public string FilterPhoneInitial { get; set; } = "";
        public bool IsSaveOnlyHasPhone { get; set; }
        public int IntervalListMin { get; set; } = 1;
        public int IntervalListMax { get; set; } = 3;
        public int IntervalNextPageMin { get; set; } = 1;
        public int IntervalNextPageMax { get; set; } = 3;
        public int IntervalDetailMin { get; set; } = 1;
        public int IntervalDetailMax { get; set; } = 3;
        public string FilterUrls { get; set; } = "";
    }
}
