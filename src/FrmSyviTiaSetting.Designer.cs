using System.Drawing;
using System.Windows.Forms;
using Sunny.UI;

namespace Obsalin
{
    public partial class FrmSyviTiaSetting
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Tab1 = new UITabControl { Dock = DockStyle.Fill };
            this.TabOptions = new TabPage();
            this.TabFilters = new TabPage();
            this.LblLogin = new UILabel { Location = new Point(10, 12), Size = new Size(300, 23) };
            this.LblUsername = new UILabel { Location = new Point(10, 40), Size = new Size(110, 23) };
            this.Username = new UITextBox { Location = new Point(130, 38), Size = new Size(200, 23) };
            this.LblPassword = new UILabel { Location = new Point(10, 68), Size = new Size(110, 23) };
            this.Password = new UITextBox { Location = new Point(130, 66), Size = new Size(200, 23), UseSystemPasswordChar = true };
            this.LblOptions = new UILabel { Location = new Point(10, 102), Size = new Size(300, 23) };
            this.IsSaveOnlyHasPhone = new UICheckBox { Location = new Point(10, 128), Size = new Size(320, 23) };
            this.LblPhoneFormat = new UILabel { Location = new Point(10, 158), Size = new Size(110, 23), Text = "Phone format" };
            this.PhoneFormat = new UIComboBox { Location = new Point(130, 156), Size = new Size(200, 23), DropDownStyle = ComboBoxStyle.DropDownList };
            this.LblFilterPhoneInitial = new UILabel { Location = new Point(10, 186), Size = new Size(110, 23), Text = "Phone initial" };
            this.FilterPhoneInitial = new UITextBox { Location = new Point(130, 184), Size = new Size(200, 23) };
            this.FilterPhoneInitialInfo = new UILabel { Location = new Point(130, 210), Size = new Size(300, 23) };
            this.LblInterval = new UILabel { Location = new Point(10, 240), Size = new Size(300, 23) };
            this.LblIntervalList = new UILabel { Location = new Point(10, 268), Size = new Size(110, 23) };
            this.IntervalListMin = new UITextBox { Location = new Point(130, 266), Size = new Size(50, 23) };
            this.LblIntervalListTo = new UILabel { Location = new Point(185, 268), Size = new Size(15, 23), Text = "-" };
            this.IntervalListMax = new UITextBox { Location = new Point(205, 266), Size = new Size(50, 23) };
            this.LblSecond1 = new UILabel { Location = new Point(260, 268), Size = new Size(80, 23) };
            this.LblIntervalNextPage = new UILabel { Location = new Point(10, 296), Size = new Size(110, 23) };
            this.IntervalNextPageMin = new UITextBox { Location = new Point(130, 294), Size = new Size(50, 23) };
            this.LblIntervalNextPageTo = new UILabel { Location = new Point(185, 296), Size = new Size(15, 23), Text = "-" };
            this.IntervalNextPageMax = new UITextBox { Location = new Point(205, 294), Size = new Size(50, 23) };
            this.LblSecond2 = new UILabel { Location = new Point(260, 296), Size = new Size(80, 23) };
            this.LblIntervalDetail = new UILabel { Location = new Point(10, 324), Size = new Size(110, 23) };
            this.IntervalDetailMin = new UITextBox { Location = new Point(130, 322), Size = new Size(50, 23) };
            this.LblIntervalDetailTo = new UILabel { Location = new Point(185, 324), Size = new Size(15, 23), Text = "-" };
            this.IntervalDetailMax = new UITextBox { Location = new Point(205, 322), Size = new Size(50, 23) };
            this.LblSecond3 = new UILabel { Location = new Point(260, 324), Size = new Size(80, 23) };
            this.BtnReset = new UISymbolButton { Location = new Point(10, 358), Size = new Size(160, 30) };
            this.LblFilterUrls = new UILabel { Dock = DockStyle.Top, Height = 26 };
            this.FilterUrls = new UITextBox { Dock = DockStyle.Fill, Multiline = true, ScrollBars = ScrollBars.Vertical };

            this.PhoneFormat.Items.AddRange(new object[] { "(+62) [PHONE_INITIAL_8]", "0 [PHONE_INITIAL_8] (+62)" });
            this.TabOptions.Controls.AddRange(new Control[]
            {
                this.LblLogin, this.LblUsername, this.Username, this.LblPassword, this.Password, this.LblOptions, this.IsSaveOnlyHasPhone,
                this.LblPhoneFormat, this.PhoneFormat, this.LblFilterPhoneInitial, this.FilterPhoneInitial, this.FilterPhoneInitialInfo,
                this.LblInterval, this.LblIntervalList, this.IntervalListMin, this.LblIntervalListTo, this.IntervalListMax, this.LblSecond1,
                this.LblIntervalNextPage, this.IntervalNextPageMin, this.LblIntervalNextPageTo, this.IntervalNextPageMax, this.LblSecond2,
                this.LblIntervalDetail, this.IntervalDetailMin, this.LblIntervalDetailTo, this.IntervalDetailMax, this.LblSecond3, this.BtnReset
            });
            this.TabFilters.Controls.AddRange(new Control[] { this.FilterUrls, this.LblFilterUrls });
            this.Tab1.TabPages.AddRange(new[] { this.TabOptions, this.TabFilters });
            this.Controls.Add(this.Tab1);
            this.Tab1.BringToFront();
            this.ClientSize = new Size(460, 480);
            this.StartPosition = FormStartPosition.CenterParent;

            this.Load += this.FrmSyviTiaSetting_Load;
            this.PhoneFormat.SelectedIndexChanged += this.PhoneFormat_SelectedIndexChanged;
            this.FilterPhoneInitial.TextChanged += this.FilterPhoneInitial_TextChanged;
            this.IsSaveOnlyHasPhone.CheckedChanged += this.IsSaveOnlyHasPhone_CheckedChanged;
            this.BtnReset.Click += this.BtnReset_Click;
            this.btnOK.Click += this.btnOK_Click;
        }
    }
}
