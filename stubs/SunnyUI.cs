// Stand-in for Sunny.UI (not served): its controls as thin subclasses of the WinForms controls,
// UIPage and UIEditForm as plain forms, and BaseConfig<T> as a JSON settings file read with Newtonsoft.Json.
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace Sunny.UI
{
    public class UIButton : Button
    {
        public void ShowContextMenuStrip(ContextMenuStrip menu, int x, int y) => menu.Show(this, x, y);
    }

    public class UISymbolButton : Button { }
    public class UICheckBox : CheckBox { }
    public class UITextBox : TextBox { }
    public class UILabel : Label { }
    public class UIComboBox : ComboBox { }
    public class UISplitContainer : SplitContainer { }
    public class UITabControl : TabControl { }
    public class UIProcessBar : ProgressBar { }
    public class UIContextMenuStrip : ContextMenuStrip { }

    public class UIProgressIndicator : ProgressBar
    {
        public UIProgressIndicator() { Style = ProgressBarStyle.Marquee; }
    }

    /// <summary>The checkable tree of the drop-down, shown open; its text is the selected node's.</summary>
    public class UIComboTreeView : TreeView
    {
        public UIComboTreeView() { CheckBoxes = true; HideSelection = false; }

        public override string Text { get => SelectedNode?.Text ?? ""; set { } }

        public int SelectedIndex
        {
            get => SelectedNode?.Index ?? -1;
            set => SelectNodeByIndex(value);
        }

        public void SelectNodeByIndex(int index) => SelectedNode = index >= 0 && index < Nodes.Count ? Nodes[index] : null;
    }

    public class UIPage : Form
    {
        public void ShowWarningDialog(string text, bool showMask) => ShowDialogText("Warning", text);

        public void ShowSuccessDialog(string text, bool showMask) => ShowDialogText("Success", text);

        private void ShowDialogText(string title, string text)
        {
            var ok = new Button { Text = "OK", Dock = DockStyle.Bottom };
            var frm = new Form { Text = title, Size = new Size(360, 150), StartPosition = FormStartPosition.CenterScreen };
            frm.Controls.Add(new Label { Text = text, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
            frm.Controls.Add(ok);
            ok.Click += (s, e) => frm.Close();
            frm.Show(this);
        }
    }

    public class UIEditForm : UIPage
    {
        protected Button btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK };
        protected Button btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };

        public UIEditForm()
        {
            var bar = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            bar.Controls.AddRange(new Control[] { btnCancel, btnOK });
            Controls.Add(bar);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }
    }

    public class BaseConfig<T> where T : BaseConfig<T>, new()
    {
        private static T current;

        public static T Current => current ?? (current = new T());

        public static T Default => new T();

        public Task LoadFromFile(string path)
        {
            if (File.Exists(path))
            {
                JsonConvert.PopulateObject(File.ReadAllText(path), this, new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace });
            }
            return Task.CompletedTask;
        }

        public Task SaveToFile(string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonConvert.SerializeObject(this, Formatting.Indented));
            return Task.CompletedTask;
        }
    }
}
