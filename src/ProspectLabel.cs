using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Obsalin.SyviTia
{
    public static class ProspectLabel
    {
        /// <summary>The store's lists as [name, master label id, label id].</summary>
        public static Task<List<string[]>> SelectForItemList()
        {
            lock (Service.Lists) return Task.FromResult(Service.Lists.Select(l => new[] { l.Name, l.MasterLabelId, l.LabelId }).ToList());
        }
    }
}
