/*
 * Settings dialog that edits the live configuration held by an AppSession. Load copies Session.Cfg
 * into the controls through SetCfg and only then sets SdhInit, so handlers that rebuild the
 * phone-initial preview do nothing until the controls hold real values. The phone format, the
 * save-only-with-phone checkbox and the phone-initial filter are written to Session.Cfg as soon as
 * they change. The login, interval and URL fields are written back only when the form closes with
 * IsOK set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;
using Sunny.UI;

namespace Obsalin
{
    public partial class FrmRinkaLtSetting : UIEditForm
    {
        /// <summary>
        /// Shared session whose Cfg object is mutated in place by the handlers and by the closing
        /// handler.
        /// </summary>
        private AppSession Session;
        /// <summary>
        /// Becomes true once Load has filled the controls; before that, PhoneFormat and
        /// FilterPhoneInitial changes skip SetFilterPhoneInitial.
        /// </summary>
        private bool SdhInit = false;

        private System.ComponentModel.IContainer components = null;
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
        private UILabel FilterPhoneInitialInfo;
        private UITextBox FilterPhoneInitial;
        private UILabel LblPhoneFormat;
        private UILabel LblFilterPhoneInitial;
        private UIComboBox PhoneFormat;

        public FrmRinkaLtSetting(AppSession session)
        {
            InitializeComponent();
            Session = session;

            // The tab pages take the form's background color so they blend with it.
            TabOptions.BackColor = this.BackColor;
            TabFilters.BackColor = this.BackColor;

            // Registers the form in App.TranslateForms and applies the current UI texts at once.
            App.TranslateForms.Add(this);
            TranslateForm();
        }

        /// <summary>
        /// Stores the format text immediately, then refreshes the preview once the form has loaded.
        /// </summary>
        private void PhoneFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            Session.Cfg.PhoneFormat = PhoneFormat.Text;

            if (SdhInit) SetFilterPhoneInitial();
        }

        private void FrmRinkaLtSetting_Load(object sender, EventArgs e)
        {
            SetCfg(Session.Cfg);
            SdhInit = true;

            SetFilterPhoneInitial();
        }

        /// <summary>
        /// Fills the controls with the values of a fresh AppSettings without touching Session.Cfg
        /// directly; they are saved only through the usual handlers or on OK.
        /// </summary>
        private void BtnReset_Click(object sender, EventArgs e)
        {
            SetCfg(new AppSettings());
        }

        private void IsSaveOnlyHasPhone_CheckedChanged(object sender, EventArgs e)
        {
            Session.Cfg.IsSaveOnlyHasPhone = IsSaveOnlyHasPhone.Checked;
        }

        private void FilterPhoneInitial_TextChanged(object sender, EventArgs e)
        {
            if (SdhInit) SetFilterPhoneInitial();
        }

        private void FrmRinkaLtSetting_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancelling skips all write-back, but values already stored by the change handlers
            // remain in Session.Cfg.
            if (!IsOK) return;

            AppSettings cfg = Session.Cfg;
            cfg.Username = Username.Text;
            // The password is stored encrypted, and SetCfg decrypts it with the same key.
            cfg.Password = Password.Text.EncryptRSA(Module1.SERT("ȂȗȁȐȢɂɀȗɁȿȚȥȺȸɂȧȀȚȮȸ", 1869480566));
            // Each bound keeps its previous value when its box does not parse, and each box is
            // parsed on its own.
            cfg.IntervalListMin = ToInt(IntervalListMin, cfg.IntervalListMin);
            cfg.IntervalListMax = ToInt(IntervalListMax, cfg.IntervalListMax);
            cfg.IntervalNextPageMin = ToInt(IntervalNextPageMin, cfg.IntervalNextPageMin);
            cfg.IntervalNextPageMax = ToInt(IntervalNextPageMax, cfg.IntervalNextPageMax);
            cfg.IntervalDetailMin = ToInt(IntervalDetailMin, cfg.IntervalDetailMin);
            cfg.IntervalDetailMax = ToInt(IntervalDetailMax, cfg.IntervalDetailMax);
            cfg.FilterUrls = FilterUrls.Text;
        }

        // A field that isn't a whole number keeps the old value.
        private static int ToInt(UITextBox box, int old)
        {
            return int.TryParse(box.Text, out int value) ? value : old;
        }

        public void SetCfg(AppSettings cfg)
        {
            Username.Text = cfg.Username;
            // Cleared first so an empty stored password does not leave the previous text in the
            // box.
            Password.Text = "";
            FilterPhoneInitial.Text = cfg.FilterPhoneInitial;
            // FindStringExact returns -1 when no item matches, which leaves the combo with no
            // selection.
            PhoneFormat.SelectedIndex = PhoneFormat.FindStringExact(cfg.PhoneFormat);

            if (!string.IsNullOrEmpty(cfg.Password)) Password.Text = cfg.Password.DecryptRSA(Module1.SERT("ȂȗȁȐȢɂɀȗɁȿȚȥȺȸɂȧȀȚȮȸ", 1869480566));

            IsSaveOnlyHasPhone.Checked = cfg.IsSaveOnlyHasPhone;
            IntervalListMin.Text = cfg.IntervalListMin.ToString();
            IntervalListMax.Text = cfg.IntervalListMax.ToString();
            IntervalNextPageMin.Text = cfg.IntervalNextPageMin.ToString();
            IntervalNextPageMax.Text = cfg.IntervalNextPageMax.ToString();
            IntervalDetailMin.Text = cfg.IntervalDetailMin.ToString();
            IntervalDetailMax.Text = cfg.IntervalDetailMax.ToString();
            FilterUrls.Text = cfg.FilterUrls;
        }

        public void TranslateForm()
        {
            // Reads the current UI text set and copies each string onto its control.
            var trans = BaseConfig<UiTextConfig>.Current;

            this.Text = trans.Options;
            TabOptions.Text = trans.Options;
            TabFilters.Text = trans.Filters;

            LblLogin.Text = trans.Login;
            LblUsername.Text = trans.Username;
            LblPassword.Text = trans.Password;

            LblOptions.Text = trans.Options;
            IsSaveOnlyHasPhone.Text = trans.IsSaveOnlyHasPhone;

            LblInterval.Text = trans.Interval;
            LblIntervalList.Text = trans.GetList;
            LblIntervalNextPage.Text = trans.NextPage;
            LblIntervalDetail.Text = trans.GetDetail;
            LblSecond1.Text = trans.Seconds;
            LblSecond2.Text = trans.Seconds;
            LblSecond3.Text = trans.Seconds;

            LblFilterUrls.Text = trans.FilterBlockedUrls;

            BtnReset.Text = trans.ResetDefault;
        }

        /// <summary>
        /// Rebuilds the preview label from PhoneFormat and the comma-free filter text, and stores
        /// the cleaned filter in Session.Cfg.
        /// </summary>
        public void SetFilterPhoneInitial()
        {
            var phones = "";

            try
            {
                // Strips a fixed character from the input before it is stored and split.
                FilterPhoneInitial.Text = FilterPhoneInitial.Text.Replace(Module1.SERT("ﹱ", 710409814), "");
                Session.Cfg.FilterPhoneInitial = FilterPhoneInitial.Text;

                // The preview is built only when both a format and at least one initial are
                // present; otherwise phones stays empty.
                if (!string.IsNullOrEmpty(PhoneFormat.Text) && !string.IsNullOrEmpty(FilterPhoneInitial.Text))
                {
                    // The prefix is the part of the format between two markers, and each initial
                    // is appended to it with a fixed suffix.
                    string prefix = StringHelper.GetBetween(PhoneFormat.Text, Module1.SERT("큥", 1367068749), Module1.SERT("睕", 177174396));
                    string[] initials = FilterPhoneInitial.Text.Split(new[] { Module1.SERT("\uD900", 1523177787) }, StringSplitOptions.None);
                    List<string> fphones = new List<string>();

                    foreach (var initial in initials)
                    {
                        fphones.Add(prefix + initial + Module1.SERT("䒕䒕", 1417889005));
                    }

                    // All built entries are joined into one string for display.
                    phones = string.Join(Module1.SERT("벗벛", 765246651), fphones);
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged, and phones keeps its last assigned value, normally
                // empty.
                App.Debug(Module1.SERT("\u245D⑫⑺⑈⑧③⑺⑫⑼\u245E⑦②①⑫⑇①⑧⑺⑧⑯③\u2434\u242E", 1079518222) + ex.Message, Module1.SERT("藣藔藔藉藔", 170821030));
            }

            // The label always ends with the translated PhoneInitial text, even when no phones
            // were built.
            FilterPhoneInitialInfo.Text = phones + Module1.SERT("ᄈᄆ", 887886118) + BaseConfig<UiTextConfig>.Current.PhoneInitial;
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the designer component container only on an explicit dispose, not from the
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
