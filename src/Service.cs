using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Mapster;
using Newtonsoft.Json;

namespace Obsalin.SyviTia
{
    /// <summary>
    /// The local store of lists and prospects (a JSON file in the data folder), and the rows the results grid shows.
    /// </summary>
    public static class Service
    {
        private class Store
        {
            public List<TROSPECTGroupList> Lists { get; set; } = new List<TROSPECTGroupList>();
            public List<TROSPECT_CUSTOMER> Prospects { get; set; } = new List<TROSPECT_CUSTOMER>();
        }

        private static readonly string PathStore = Path.Combine(App.DataFolder, "store.json");
        private static readonly Store Db = File.Exists(PathStore)
            ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(PathStore))
            : new Store { Lists = { new TROSPECTGroupList { Id = 1, Name = "All", MasterLabelId = "0", LabelId = "0", Data = "" } } };

        public static List<Lead> LstDataToGrid { get; } = new List<Lead>();

        internal static List<TROSPECTGroupList> Lists => Db.Lists;

        public static Task Insert(string name)
        {
            lock (Db.Lists)
            {
                var id = Db.Lists.Select(l => l.Id).DefaultIfEmpty().Max() + 1;
                Db.Lists.Add(new TROSPECTGroupList { Id = id, Name = name, MasterLabelId = "0", LabelId = id.ToString(), Data = "" });
            }
            return SaveDatabase();
        }

        public static Task InsertMultiple(List<TROSPECT_CUSTOMER> rows)
        {
            lock (Db.Prospects)
            {
                rows.ForEach(r => r.Progres = 1);
                Db.Prospects.AddRange(rows);
            }
            return Task.CompletedTask;
        }

        public static Task SetModel(List<TROSPECT_CUSTOMER> rows)
        {
            lock (LstDataToGrid) LstDataToGrid.AddRange(rows.Select(r => r.Adapt<Lead>()));
            return Task.CompletedTask;
        }

        /// <summary>The stored prospects after the first <paramref name="skip"/>, or null when nothing is stored yet.</summary>
        public static Task<List<TROSPECT_CUSTOMER>> GetModel(int skip)
        {
            lock (Db.Prospects) return Task.FromResult(File.Exists(PathStore) ? Db.Prospects.Skip(skip).ToList() : null);
        }

        /// <summary>Adds the grid's new rows to the store, writes the store file and marks the rows saved.</summary>
        public static Task SaveDatabase()
        {
            lock (LstDataToGrid) lock (Db.Lists) lock (Db.Prospects)
            {
                Db.Prospects.AddRange(LstDataToGrid.Where(r => r.Progres == 0).Select(r => r.Adapt<TROSPECT_CUSTOMER>()));
                Db.Prospects.ForEach(p => p.Progres = 2);
                File.WriteAllText(PathStore, JsonConvert.SerializeObject(Db, Formatting.Indented));
                LstDataToGrid.ForEach(r => r.Progres = 2);
            }
            return Task.CompletedTask;
        }
    }
}
