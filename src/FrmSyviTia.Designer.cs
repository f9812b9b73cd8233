using System.Drawing;
using System.Windows.Forms;
using Sunny.UI;

namespace Obsalin
{
    public partial class FrmSyviTia
    {
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private ToolStripMenuItem MnSettings;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.MainContainer = new UISplitContainer { Size = new Size(1100, 658), SplitterDistance = 700, FixedPanel = FixedPanel.Panel2, Dock = DockStyle.Fill };
            this.Tab1 = new UITabControl { Dock = DockStyle.Fill };
            this.TabProcess = new TabPage();
            this.TabResult = new TabPage();
            this.TabLogs = new TabPage();
            this.LblCategory = new UILabel { Location = new Point(10, 15), Size = new Size(110, 23) };
            this.Category = new UIComboBox { Location = new Point(120, 12), Size = new Size(200, 23), DropDownStyle = ComboBoxStyle.DropDownList };
            this.LblLimitResults = new UILabel { Location = new Point(10, 49), Size = new Size(110, 23) };
            this.LimitResults = new UITextBox { Location = new Point(120, 46), Size = new Size(80, 23), Text = "10" };
            this.LblSaveToList = new UILabel { Location = new Point(10, 83), Size = new Size(110, 23) };
            this.SaveToList = new UIComboTreeView { Location = new Point(120, 80), Size = new Size(200, 100) };
            this.BtnAddList = new UISymbolButton { Location = new Point(326, 80), Size = new Size(30, 30), Text = "+" };
            this.BtnRefreshList = new UISymbolButton { Location = new Point(326, 114), Size = new Size(30, 30), Text = "⟳" };
            this.LblOptions = new UILabel { Location = new Point(10, 193), Size = new Size(110, 23) };
            this.IsDebug = new UICheckBox { Location = new Point(120, 190), Size = new Size(110, 23) };
            this.IsLoadImages = new UICheckBox { Location = new Point(235, 190), Size = new Size(130, 23) };
            this.LblData = new UILabel { Location = new Point(10, 224), Size = new Size(350, 23) };
            this.BtnProses = new UIButton { Location = new Point(10, 256), Size = new Size(100, 32), Enabled = false };
            this.BtnContinue = new UIButton { Location = new Point(116, 256), Size = new Size(100, 32) };
            this.BtnExportToExcel = new UIButton { Location = new Point(222, 256), Size = new Size(140, 32) };
            this.BtnOtherOptions = new UIButton { Location = new Point(10, 294), Size = new Size(140, 32) };
            this.BtnActions = new UIButton { Location = new Point(156, 294), Size = new Size(100, 32) };
            this.Progres = new UIProcessBar { Location = new Point(10, 334), Size = new Size(350, 20) };
            this.Waiting = new UIProgressIndicator { Location = new Point(10, 360), Size = new Size(350, 12), Visible = false };
            this.TimerWaiting = new System.Windows.Forms.Timer(this.components);
            this.MnActions = new UIContextMenuStrip();
            this.MnClearCache = new ToolStripMenuItem();
            this.MnSettings = new ToolStripMenuItem();
            this.MnTest = new ToolStripMenuItem();
            this.statusStrip1 = new StatusStrip();
            this.toolStripStatusLabel1 = new ToolStripStatusLabel();

            this.Category.Items.AddRange(new object[] { "툹툎툂", "鋍鋺鋱鋫" });
            this.Category.SelectedIndex = 0;
            this.MnActions.Items.AddRange(new ToolStripItem[] { this.MnClearCache, this.MnSettings, this.MnTest });
            this.statusStrip1.Items.Add(this.toolStripStatusLabel1);
            this.TabProcess.Controls.AddRange(new Control[]
            {
                this.LblCategory, this.Category, this.LblLimitResults, this.LimitResults, this.LblSaveToList, this.SaveToList,
                this.BtnAddList, this.BtnRefreshList, this.LblOptions, this.IsDebug, this.IsLoadImages, this.LblData,
                this.BtnProses, this.BtnContinue, this.BtnExportToExcel, this.BtnOtherOptions, this.BtnActions, this.Progres, this.Waiting
            });
            this.Tab1.TabPages.AddRange(new[] { this.TabProcess, this.TabResult, this.TabLogs });
            this.MainContainer.Panel2.Controls.Add(this.Tab1);
            this.Controls.Add(this.MainContainer);
            this.Controls.Add(this.statusStrip1);
            this.ClientSize = new Size(1100, 680);
            this.Text = "SyviTia";

            this.BtnProses.Click += this.BtnProses_Click;
            this.BtnContinue.Click += this.BtnContinue_Click;
            this.BtnAddList.Click += this.BtnAddList_Click;
            this.BtnRefreshList.Click += this.BtnRefreshList_Click;
            this.BtnExportToExcel.Click += this.BtnExportToExcel_Click;
            this.BtnActions.Click += this.BtnActions_Click;
            this.BtnOtherOptions.Click += this.BtnOtherOptions_Click;
            this.MnClearCache.Click += this.MnClearCache_Click;
            this.MnSettings.Click += this.MnSettings_Click;
            this.MnTest.Click += this.MnTest_Click;
            this.Category.SelectedIndexChanged += this.Category_SelectedIndexChanged;
            this.LimitResults.KeyDown += this.LimitResults_KeyDown;
            this.LimitResults.TextChanged += this.LimitResults_TextChanged;
            this.IsDebug.CheckedChanged += this.IsDebug_CheckedChanged;
            this.IsLoadImages.CheckedChanged += this.IsLoadImages_CheckedChanged;
            this.TimerWaiting.Tick += this.TimerWaiting_Tick;
            this.HandleCreated += this.FrmSyviTia_HandleCreated;
        }
    }
}
