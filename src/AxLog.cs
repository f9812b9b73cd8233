/*
 * Keeps log rows in the Logs tab grid, adding each under the list lock and, when asked, copying
 * the message to the debug file with the category as its source.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Obsalin.Shared;
using Sunny.UI;

namespace Obsalin
{
    /// <summary>
    /// The log rows, in a grid in the Logs tab.
    /// </summary>
    public class AxLog : AxGrid<Log>
    {
        public AxLog(TabPage page) : base(page, new List<Log>())
        {
        }

        public void AddData(string tool, string message, string category, bool addToDebug)
        {
            lock (Datas) Datas.Add(new Log { Time = DateTime.Now, Tool = tool, Category = category, Message = message });
            if (addToDebug) App.Debug(message, category);
        }

        public void ClearAll()
        {
            ClearData();
        }

        public void Translate()
        {
            // The tab title comes from the current texts, so call this again after they change.
            Page.Text = BaseConfig<FormTranslation>.Current.Logs;
        }
    }
}
