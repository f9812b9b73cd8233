/*
 * Edits the application settings held in an AppSession through a two-tab dialog of phone-format,
 * phone-initial, interval and URL-filter controls. The Load handler copies Session.Cfg into the
 * controls with SetCfg and only then sets SdhInit, so the change handlers raised while filling the
 * controls skip the phone-initial preview. After that, the phone format, the phone-initial text
 * and the save-only-with-phone box are written to Session.Cfg as they change. The interval and URL
 * fields are parsed and stored only when OK is clicked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Sunny.UI;

namespace Obsalin
{
    public partial class FrmSyviTiaSetting : UIEditForm
    {
        private AppSession Session;
        /// <summary>
        /// Stays false until the Load handler has filled the controls; the TextChanged and
        /// SelectedIndexChanged handlers skip the preview rebuild while it is false.
        /// </summary>
        private bool SdhInit = false;
        /// <summary>
        /// Designer component container, disposed in Dispose when present.
        /// </summary>
        private IContainer components = null;
        private UITabControl Tab1;
        private TabPage TabOptions;
        private TabPage TabFilters;
        private UITextBox FilterUrls;
        private UILabel LblFilterUrls;
        private UILabel LblSecond1;
        private UITextBox IntervalListMin;
        private UILabel LblIntervalList;
        private UILabel LblIntervalListTo;
        private UITextBox IntervalListMax;
        private UILabel LblIntervalNextPageTo;
        private UITextBox IntervalNextPageMax;
        private UILabel LblSecond2;
        private UITextBox IntervalNextPageMin;
        private UILabel LblIntervalNextPage;
        private UILabel LblIntervalDetailTo;
        private UITextBox IntervalDetailMax;
        private UILabel LblSecond3;
        private UITextBox IntervalDetailMin;
        private UILabel LblIntervalDetail;
        private UISymbolButton BtnReset;
        private UITextBox Password;
        private UILabel LblPassword;
        private UITextBox Username;
        private UILabel LblUsername;
        private UILabel LblLogin;
        private UILabel LblInterval;
        private UILabel LblOptions;
        private UICheckBox IsSaveOnlyHasPhone;
        /// <summary>
        /// Label that shows the preview built by SetFilterPhoneInitial.
        /// </summary>
        private UILabel FilterPhoneInitialInfo;
        private UITextBox FilterPhoneInitial;
        private UILabel LblPhoneFormat;
        private UILabel LblFilterPhoneInitial;
        private UIComboBox PhoneFormat;

        public FrmSyviTiaSetting(AppSession session)
        {
            InitializeComponent();
            // The login labels and fields are shown but disabled; nothing in this form reads or
            // writes them.
            this.LblLogin.Enabled = false;
            this.LblPassword.Enabled = false;
            this.LblUsername.Enabled = false;
            this.Password.Enabled = false;
            this.Username.Enabled = false;

            this.Session = session;

            this.TabOptions.BackColor = this.BackColor;
            this.TabFilters.BackColor = this.BackColor;

            App.TranslateForms.Add(this);
            TranslateForm();
        }

        private void PhoneFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Stored immediately, even during the first SetCfg, because SdhInit gates only the
            // preview refresh.
            Session.Cfg.PhoneFormat = this.PhoneFormat.Text;
            if (SdhInit) SetFilterPhoneInitial();
        }

        private void FrmSyviTiaSetting_Load(object sender, EventArgs e)
        {
            // SetCfg must run before SdhInit is set: filling the controls raises their change
            // handlers, and the preview is built once afterwards instead.
            SetCfg(Session.Cfg);
            SdhInit = true;
            SetFilterPhoneInitial();
        }

        private void BtnReset_Click(object sender, EventArgs e)
        {
            // Defaults from a new AppSettings go to the controls only. Intervals and URLs reach
            // Session.Cfg on OK, while a changed format, initial text or checkbox is written at
            // once by its handler.
            AppSettings cfg = new AppSettings();
            SetCfg(cfg);
        }

        private void IsSaveOnlyHasPhone_CheckedChanged(object sender, EventArgs e)
        {
            Session.Cfg.IsSaveOnlyHasPhone = this.IsSaveOnlyHasPhone.Checked;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // step records how far the save got, so a caught exception is logged with its stage.
            int step = 0;
            try
            {
                step = 1;
                Session.Cfg.PhoneFormat = this.PhoneFormat.Text;
                Session.Cfg.FilterPhoneInitial = this.FilterPhoneInitial.Text;
                step = 2;

                // Blank interval boxes fall back to 1 for the list interval and 0 for the others
                // before parsing.
                if (this.IntervalListMin.Text == "") this.IntervalListMin.Text = "1";
                if (this.IntervalListMax.Text == "") this.IntervalListMax.Text = "1";

                if (this.IntervalNextPageMin.Text == "") this.IntervalNextPageMin.Text = "0";
                if (this.IntervalNextPageMax.Text == "") this.IntervalNextPageMax.Text = "0";

                if (this.IntervalDetailMin.Text == "") this.IntervalDetailMin.Text = "0";
                if (this.IntervalDetailMax.Text == "") this.IntervalDetailMax.Text = "0";

                if (StringHelper.Right(this.FilterUrls.Text, 1) == "LLL")
                {
                    this.FilterUrls.Text = StringHelper.Left(this.FilterUrls.Text, this.FilterUrls.Text.Length - 1);
                }
                step = 3;

                Session.Cfg.IsSaveOnlyHasPhone = this.IsSaveOnlyHasPhone.Checked;
                // Convert.ToInt32 throws FormatException on non-numeric text, and fields assigned
                // before the failing line keep their new values. For example, "abc" in
                // IntervalListMax leaves IntervalListMin saved but FilterUrls and LastUpdate
                // untouched, and the log shows Step:3.
                Session.Cfg.IntervalListMin = Convert.ToInt32(this.IntervalListMin.Text);
                Session.Cfg.IntervalListMax = Convert.ToInt32(this.IntervalListMax.Text);
                Session.Cfg.IntervalNextPageMin = Convert.ToInt32(this.IntervalNextPageMin.Text);
                Session.Cfg.IntervalNextPageMax = Convert.ToInt32(this.IntervalNextPageMax.Text);
                Session.Cfg.IntervalDetailMin = Convert.ToInt32(this.IntervalDetailMin.Text);
                Session.Cfg.IntervalDetailMax = Convert.ToInt32(this.IntervalDetailMax.Text);
                Session.Cfg.FilterUrls = this.FilterUrls.Text;
                // LastUpdate is stamped in UTC only when every field above was stored.
                Session.LastUpdate = DateTime.UtcNow;
            }
            catch (Exception ex)
            {
                // The exception is not rethrown; this log entry is its only trace, and the dialog
                // code carries on.
                App.Debug(string.Format("Step:{0} {1}", step, ex.Message), "btnOK_Click");
            }
        }

        private void FilterPhoneInitial_TextChanged(object sender, EventArgs e)
        {
            // Before Load finishes, edits made by SetCfg do not rebuild the preview.
            if (SdhInit) SetFilterPhoneInitial();
        }

        /// <summary>
        /// Copies every edited value from cfg into the controls. It does not write Session.Cfg
        /// itself, but the control handlers it triggers may.
        /// </summary>
        public void SetCfg(AppSettings cfg)
        {
            this.FilterPhoneInitial.Text = cfg.FilterPhoneInitial;
            // FindStringExact looks up the list entry whose text equals the stored format.
            this.PhoneFormat.SelectedIndex = PhoneFormat.FindStringExact(cfg.PhoneFormat);
            this.IsSaveOnlyHasPhone.Checked = cfg.IsSaveOnlyHasPhone;
            this.IntervalListMin.Text = cfg.IntervalListMin.ToString();
            this.IntervalListMax.Text = cfg.IntervalListMax.ToString();
            this.IntervalNextPageMin.Text = cfg.IntervalNextPageMin.ToString();
            this.IntervalNextPageMax.Text = cfg.IntervalNextPageMax.ToString();
            this.IntervalDetailMin.Text = cfg.IntervalDetailMin.ToString();
            this.IntervalDetailMax.Text = cfg.IntervalDetailMax.ToString();
            this.FilterUrls.Text = cfg.FilterUrls;
        }

        public void TranslateForm()
        {
            // All captions come from BaseConfig<CT>.Current; Options serves as window title, tab
            // caption and section label, and Seconds fills all three unit labels.
            var trans = BaseConfig<CT>.Current;

            this.Text = trans.Options;
            this.TabOptions.Text = trans.Options;
            this.TabFilters.Text = trans.Filters;
            this.LblLogin.Text = trans.Login;
            this.LblUsername.Text = trans.Username;
            this.LblPassword.Text = trans.Password;
            this.LblOptions.Text = trans.Options;
            this.IsSaveOnlyHasPhone.Text = trans.IsSaveOnlyHasPhone;

            this.LblInterval.Text = trans.Interval;
            this.LblIntervalList.Text = trans.GetList;
            this.LblIntervalNextPage.Text = trans.NextPage;
            this.LblIntervalDetail.Text = trans.GetDetail;
            this.LblSecond1.Text = trans.Seconds;
            this.LblSecond2.Text = trans.Seconds;
            this.LblSecond3.Text = trans.Seconds;

            this.LblFilterUrls.Text = trans.FilterBlockedUrls;
            this.BtnReset.Text = trans.ResetDefault;
        }

        public void SetFilterPhoneInitial()
        {
            string s = "";
            int step = 0;
            try
            {
                step = 1;
                // Commas are stripped from the input. If that changes the text, the assignment
                // raises TextChanged again, and the nested call finds no commas left to strip.
                this.FilterPhoneInitial.Text = this.FilterPhoneInitial.Text.Replace(",", "");

                // Written to the session at once, without waiting for OK.
                Session.Cfg.FilterPhoneInitial = this.FilterPhoneInitial.Text;

                var formatText = this.PhoneFormat.Text;
                // With no format or no initials, s stays empty and the preview shows only the
                // translated suffix.
                if (!string.IsNullOrEmpty(this.PhoneFormat.Text) && !string.IsNullOrEmpty(this.FilterPhoneInitial.Text))
                {
                    // postfix is taken from the format text between the [PHONE_INITIAL_ and ]
                    // markers via StringHelper.GetBetween.
                    var postfix = StringHelper.GetBetween(formatText, "[PHONE_INITIAL_", "]");
                    if (!string.IsNullOrEmpty(this.FilterPhoneInitial.Text))
                    {
                        var initials = this.FilterPhoneInitial.Text.Split(",,,", StringSplitOptions.None);
                        List<string> phonesInitials = new List<string>();
                        foreach (var ini in initials)
                        {
                            // Each initial is prefixed with postfix and followed by a fixed
                            // marker, and the entries are then joined with a separator.
                            phonesInitials.Add(string.Concat(postfix, ini, "§§§"));
                        }
                        s = string.Join("¤¤", phonesInitials);
                    }
                }
            }
            catch (Exception ex)
            {
                App.Debug("Step:" + step + ex.Message, "FilterPhoneInitial_TextChanged");
            }

            // Runs even after a caught exception, so the label always receives the translated
            // PhoneInitial text, with s empty if the build failed.
            FilterPhoneInitialInfo.Text = s + "/z" + BaseConfig<CT>.Current.PhoneInitial;
        }

        protected override void Dispose(bool disposing)
        {
            // Releases designer components only on explicit disposal, then lets the base form
            // release its own resources.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
