/*
 * Holds the tool window's captions and messages, each with an English default, along with the
 * keyword and group lists the window works with. As a Sunny.UI BaseConfig over its own type, its
 * Current instance supplies the tab titles that AxLog and AxScrape read and the Start and Stop
 * captions that the helpers read.
 */
using System.Collections.Generic;
using Obsalin.SyviTia;
using Sunny.UI;

namespace Obsalin
{
    /// <summary>
    /// The tool window's texts, and the tool's own settings: the keywords to search and the lists.
    /// Saved to and loaded from the tool's settings file.
    /// </summary>
    public class FormTranslation : BaseConfig<FormTranslation>
    {
        public string ToolName { get; set; } = "SyviTia";
        /// <summary>
        /// A new instance starts with empty lists rather than null.
        /// </summary>
        public List<ProspectKeyword> LstKeyword { get; set; } = new List<ProspectKeyword>();
        public List<TROSPECTGroupList> LstGroupList { get; set; } = new List<TROSPECTGroupList>();

        public string Category { get; set; } = "Category";
        public string LimitResults { get; set; } = "Limit";
        public string Data { get; set; } = "Data";
        public string SaveToList { get; set; } = "Save to list";
        public string Options { get; set; } = "Options";
        public string IsDebug { get; set; } = "Debug";
        public string IsLoadImages { get; set; } = "Load images";
        public string Start { get; set; } = "Start";
        public string Stop { get; set; } = "Stop";
        /// <summary>
        /// This property is separate from Stop; SetControlStates uses Stop for the running button.
        /// </summary>
        public string BtnProsesText_Stop { get; set; } = "Stop";
        public string Continue { get; set; } = "Continue";
        public string ExportToExcel { get; set; } = "Export to Excel";
        public string OtherOptions { get; set; } = "Other options";
        public string Actions { get; set; } = "Actions";
        public string ClearCache { get; set; } = "Clear cache";
        public string Settings { get; set; } = "Settings";
        public string Test { get; set; } = "Test";
        public string Process { get; set; } = "Process";
        public string Results { get; set; } = "Results";
        public string Logs { get; set; } = "Logs";
        public string Starting { get; set; } = "Starting...";
        public string StopByUser { get; set; } = "Stopped by the user.";
        public string SelectListBeforeStart { get; set; } = "Select a list before starting.";
    }
}
