/*
 * Keeps the settings, targets, results, logs and counters of one run, and saves them as indented
 * JSON in one file per tool id and account under App.PathSessions. The file path is built from
 * ToolId and Account each time it is used, so SetupAsync or the setters must set them before
 * LoadSetting reads the file for that tool. LoadSetting takes back only the configuration and the
 * remaining targets, and IsContinue then reports whether any targets are left.
 */
using Newtonsoft.Json;
using Obsalin.Shared;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace Obsalin
{
    public class AppSession
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public string LastProcess { get; set; }
        public string SearchKeyword { get; set; }
        public string Category { get; set; }
        public int TargetLimit { get; set; }
        public bool IsDebug { get; set; }
        public bool IsLoadImage { get; set; }
        public int Page { get; set; }
        public int ScrollKe { get; set; }
        public bool IsProcessing { get; set; }
        public bool IsStopScroll { get; set; }
        public AppSettings Cfg { get; set; }
        public List<LeadTarget> Targets { get; set; }
        public List<Lead> Results { get; set; }
        public List<Log> Logs { get; set; }
        public List<string> ListIds { get; set; }
        public List<string> ListIdsStr { get; set; }
        public int JmlInsert { get; set; }
        public int JmlUpdate { get; set; }
        public int JmlIgnored { get; set; }
        public DateTime LastUpdate { get; set; }
        public string MachineName { get; set; }
        public int ToolId { get; set; }
        public string Account { get; set; }
        public string ToolCode { get; set; }
        public string ToolName { get; set; }
        public string OpenedAt { get; set; }

        /// <summary>Targets are left from an earlier run.</summary>
        [JsonIgnore]
        public bool IsContinue => Targets.Count > 0;

        /// <summary>
        /// Built fresh on each access, for example ToolId 3 and Account "abc" give "3_abc.json";
        /// being private, it is not written to the JSON.
        /// </summary>
        private string PathSession => Path.Combine(App.PathSessions, $"{ToolId}_{Account}.json");

        /// <summary>
        /// A new run starts on page 1 and scroll 1, with a target limit of 10, empty lists and zero
        /// counters.
        /// </summary>
        public AppSession(string code, string name, AppSettings cfg)
        {
            this.Code = code;
            this.Name = name;
            this.LastProcess = "";
            this.SearchKeyword = "";
            this.Category = "";
            this.TargetLimit = 10;
            this.IsDebug = false;
            this.IsLoadImage = false;
            this.Page = 1;
            this.ScrollKe = 1;
            this.IsProcessing = false;
            this.IsStopScroll = false;
            this.Cfg = cfg;
            this.Targets = new List<LeadTarget>();
            this.Results = new List<Lead>();
            this.Logs = new List<Log>();
            this.ListIds = new List<string>();
            this.ListIdsStr = new List<string>();
            this.JmlInsert = 0;
            this.JmlUpdate = 0;
            this.JmlIgnored = 0;
            this.LastUpdate = DateTime.UtcNow;
        }

        public void SetData(List<Lead> results, List<Log> logs)
        {
            // The lists are kept by reference rather than copied, so later changes to them show up
            // here.
            Results = results;
            Logs = logs;
            LastUpdate = DateTime.UtcNow;
        }

        /// <summary>
        /// Takes the settings and the remaining targets of the saved session, when there is one.
        /// </summary>
        public void LoadSetting()
        {
            // Without a saved file, the current Cfg and Targets stay as they are.
            if (!File.Exists(PathSession)) return;
            var saved = JsonConvert.DeserializeObject<AppSession>(File.ReadAllText(PathSession));
            // Counters, results and logs of the current session are not taken from the saved copy.
            Cfg = saved.Cfg;
            Targets = saved.Targets;
        }

        /// <summary>
        /// Sets the tool, then writes the session file when asked to; says whether it was written.
        /// </summary>
        public Task<bool> SetupAsync(int toolId, string toolName, bool save)
        {
            // ToolId is set before writing so the file name uses the new id.
            ToolId = toolId;
            ToolName = toolName;
            // The work is done synchronously, so the returned task has already completed.
            if (!save) return Task.FromResult(false);
            Directory.CreateDirectory(App.PathSessions);
            // Every public property is written, including Results and Logs; IsContinue is skipped
            // through JsonIgnore.
            File.WriteAllText(PathSession, JsonConvert.SerializeObject(this, Formatting.Indented));
            return Task.FromResult(true);
        }
    }
}
