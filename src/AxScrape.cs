using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MiniExcelLibs;
using Obsalin.SyviTia;
using Sunny.UI;

namespace Obsalin
{
    /// <summary>
    /// The results grid in the Results tab, over the rows that the service holds for it.
    /// </summary>
    public class AxScrape : AxGrid<Lead>
    {
        public AxScrape(TabPage page) : base(page, Service.LstDataToGrid)
        {
            Grid.CellDoubleClick += (s, e) =>
            {
                var url = e.RowIndex >= 0 ? Datas[e.RowIndex].Url : null;
                if (!string.IsNullOrEmpty(url)) RaiseOpenUrl?.Invoke(this, url);
            };
        }

        public event EventHandler<string> RaiseOpenUrl;

        public void AddData(Lead row)
        {
            lock (Datas) Datas.Add(row);
        }

        /// <summary>Writes the rows to name.xlsx in the data folder and gives its path.</summary>
        public string ExportData(string name)
        {
            var path = Path.Combine(App.DataFolder, name + ".xlsx");
            lock (Datas) MiniExcel.SaveAs(path, Datas.ToList(), overwriteFile: true);
            return path;
        }

        public void Translate()
        {
            Page.Text = BaseConfig<FormTranslation>.Current.Results;
        }
    }
}
