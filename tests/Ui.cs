/*
 * Sets up everything the tests share, once: the static constructor empties App.DataFolder, seeds
 * store.json, starts the site on a free loopback port in its own AppDomain, and starts an STA
 * thread running a WinForms message loop. Do and Post run work on that thread through one control
 * created there, Until polls a condition, and Get and Call reach non-public members by reflection.
 * Open and OpenReady open the tool through Program.Open, while Dialog and Press find windows and
 * buttons. Test parallelization is off for the assembly, since every test shares the one UI
 * thread, data folder and site.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Obsalin;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// One UI thread for the tests' windows, the stand-in site started in this process, and the tool
    /// opened as the program opens it.
    /// </summary>
    internal static class Ui
    {
        /// <summary>
        /// Created on the UI thread, so Invoke and BeginInvoke on it run delegates there.
        /// </summary>
        private static Control marshal;
        /// <summary>
        /// Ends in a slash, so tests append paths such as "item/4".
        /// </summary>
        public static readonly string Site;

        static Ui()
        {
            // Deletes every file under the data folder, subfolders included, leaving the
            // directories in place.
            foreach (var file in Directory.GetFiles(App.DataFolder, "*", SearchOption.AllDirectories)) File.Delete(file);
            // Seeds one list "All" and one stored prospect, "Stored listing", with Progres 2.
            File.WriteAllText(Path.Combine(App.DataFolder, "store.json"), "{\"Lists\":[{\"Id\":1,\"Name\":\"All\",\"MasterLabelId\":\"0\",\"LabelId\":\"0\"}],"
                + "\"Prospects\":[{\"Name\":\"Stored listing\",\"Url\":\"http://127.0.0.1/item/1\",\"Progres\":2}]}");
            // Port 0 lets the system pick a free port; the listener is stopped so the site can
            // bind the same port.
            var socket = new TcpListener(IPAddress.Loopback, 0);
            socket.Start();
            var port = ((IPEndPoint)socket.LocalEndpoint).Port;
            socket.Stop();
            Site = $"http://127.0.0.1:{port}/";
            // The site runs in a domain of its own, away from the encodings that AngleSharp registers here.
            var site = AppDomain.CreateDomain("site", null, AppDomain.CurrentDomain.SetupInformation);
            // Runs the site's entry point with the port as its argument on a background thread;
            // the exception raised when its domain unloads is swallowed.
            new Thread(() =>
            {
                try
                {
                    site.ExecuteAssemblyByName("Site", port.ToString());
                }
                catch (AppDomainUnloadedException)
                {
                }
            }) { IsBackground = true }.Start();
            var ready = new ManualResetEventSlim();
            Control control = null;
            var ui = new Thread(() =>
            {
                // CreateControl makes the handle on this thread before ready is set, so Invoke
                // works as soon as the constructor returns.
                control = new Control();
                control.CreateControl();
                ready.Set();
                // Application.Run with no form keeps the message loop running for the life of the
                // process.
                Application.Run();
            }) { IsBackground = true };
            // WinForms needs a single-threaded apartment.
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            ready.Wait();
            marshal = control;
        }

        /// <summary>
        /// Invoke blocks until the delegate has run on the UI thread and returns its result as
        /// object, hence the cast.
        /// </summary>
        public static T Do<T>(Func<T> func) => (T)marshal.Invoke(func);

        public static void Do(Action action) => marshal.Invoke(action);

        /// <summary>Starts the action on the UI thread without waiting, for one that opens a modal dialog.</summary>
        public static void Post(Action action) => marshal.BeginInvoke(action);

        /// <summary>
        /// Evaluates the condition on the UI thread every 100 ms and fails with "timed out" after
        /// the given seconds; the default 20 s allows about 200 checks.
        /// </summary>
        public static void Until(Func<bool> condition, int seconds = 20)
        {
            for (var end = DateTime.Now.AddSeconds(seconds); !Do(condition); Thread.Sleep(100))
            {
                Assert.True(DateTime.Now < end, "timed out");
            }
        }

        public static T Get<T>(object owner, string name)
        {
            // Walks up the base types because GetField on a derived type does not return private
            // fields declared in its bases; fields are tried before properties.
            for (var type = owner.GetType(); type != null; type = type.BaseType)
            {
                var member = (MemberInfo)type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                    ?? type.GetProperty(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (member is FieldInfo field) return (T)field.GetValue(owner);
                if (member is PropertyInfo property) return (T)property.GetValue(owner);
            }
            throw new MissingMemberException(name);
        }

        /// <summary>
        /// Looks the method up by name only and waits while it runs on the UI thread; handlers are
        /// passed null sender and arguments.
        /// </summary>
        public static void Call(object owner, string method, params object[] args)
            => Do(() => owner.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(owner, args));

        /// <summary>The tool page, as the program opens it, on the stand-in site.</summary>
        public static FrmSyviTia Open()
        {
            return Do(() =>
            {
                var menu = Program.Open(Site);
                menu.Show();
                // Program.Open returns a menu form that must hold exactly one FrmSyviTia among its
                // direct controls.
                return menu.Controls.OfType<FrmSyviTia>().Single();
            });
        }

        /// <summary>Opens the tool and waits until the driver is up and the controls are idle.</summary>
        public static FrmSyviTia OpenReady()
        {
            var tool = Open();
            Until(() => Get<WebView2.DevTools.Dom.WebView2DevToolsContext>(tool, "Driver") != null && !Get<AppSession>(tool, "Session").IsProcessing);
            return tool;
        }

        public static bool Logged(FrmSyviTia tool, string text)
        {
            var log = Get<AxLog>(tool, "Log");
            // Reads Datas under a lock on the list itself.
            lock (log.Datas) return log.Datas.Any(l => l.Message.Contains(text));
        }

        public static T Dialog<T>() where T : Form
        {
            T form = null;
            // Runs on the UI thread through Until and takes the most recently opened form of that
            // type.
            Until(() => (form = Application.OpenForms.OfType<T>().LastOrDefault()) != null);
            return form;
        }

        public static void Press(Control owner, string text)
            => Do(() => Descendants(owner).OfType<Button>().First(b => b.Text == text).PerformClick());

        /// <summary>
        /// Yields each control before its own children, depth first.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<Control> Descendants(Control owner)
            => owner.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));
    }
}
