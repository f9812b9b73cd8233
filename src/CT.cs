/*
 * Holds the settings dialog's captions and the detail run's messages, each property starting with
 * an English default; it derives from Sunny.UI's BaseConfig over its own type.
 */
using Sunny.UI;

namespace Obsalin
{
    /// <summary>
    /// The texts of the settings dialog and of the detail run.
    /// </summary>
    public class CT : BaseConfig<CT>
    {
        public string Options { get; set; } = "Options";
        public string Filters { get; set; } = "Filters";
        public string Login { get; set; } = "Login";
        public string Username { get; set; } = "Username";
        public string Password { get; set; } = "Password";
        public string IsSaveOnlyHasPhone { get; set; } = "Save only prospects with a phone";
        public string Interval { get; set; } = "Interval";
        public string GetList { get; set; } = "Get list";
        public string GetDetail { get; set; } = "Get detail";
        public string NextPage { get; set; } = "Next page";
        public string Seconds { get; set; } = "seconds";
        /// <summary>
        /// Caption for the Filters box, where ApplyUrlFilters takes each line as one address
        /// pattern for the browser's request filter.
        /// </summary>
        public string FilterBlockedUrls { get; set; } = "Blocked URLs (one a line, * for any text)";
        public string ResetDefault { get; set; } = "Reset to default";
        public string PhoneInitial { get; set; } = "Phone initial";
        public string DetailDataNotFound { get; set; } = "Detail data not found.";
        public string LinkToUserNotFound { get; set; } = "Link to the user not found.";
        public string DuplicateData { get; set; } = "Duplicate data.";
        public string Completed { get; set; } = "Scraping is completed.";
    }
}
