/*
 * A settings dialog that loads the session's AppSettings into its controls, lets the user edit
 * them and writes them back. The phone format, the save-only-with-phone checkbox and the
 * phone-prefix filter are copied into Session.Cfg by their change handlers as soon as they change.
 * Login, intervals and URL filters are copied only when the form closes with OK. Load fills the
 * controls first and only then sets SdhInit, so the phone-prefix preview is built once with
 * complete values rather than on every field assignment.
 */
using Sunny.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Z.ExtensionMethods;

namespace Obsalin
{
    public partial class FrmZalbeTixSetting : UIEditForm
    {
        AppSession Session;
        /// <summary>
        /// False until Load has filled the controls; while false, the format and filter change
        /// handlers skip rebuilding the preview.
        /// </summary>
        bool SdhInit;

        private IContainer components = null;
        private UITabControl Tab1;
        private TabPage TabOptions;
        private TabPage TabFilters;
        private UITextBox FilterUrls;
        private UILabel LblFilterUrls;
        private UILabel LblSecond1;
        private UITextBox IntervalListMin;
        private UILabel LblIntervalList;
        private UILabel LblDash1;
        private UITextBox IntervalListMax;
        private UILabel LblDash2;
        private UITextBox IntervalNextPageMax;
        private UILabel LblSecond2;
        private UITextBox IntervalNextPageMin;
        private UILabel LblIntervalNextPage;
        private UILabel LblDash3;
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

        public FrmZalbeTixSetting(AppSession session)
        {
            InitializeComponent();

            Session = session;

            TabOptions.BackColor = BackColor;
            TabFilters.BackColor = BackColor;

            // Adds the form to App.TranslateForms and then applies the current language texts
            // once.
            App.TranslateForms.Add(this);

            TranslateForm();
        }

        private void PhoneFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This is written to the live config at once, so it persists even if the dialog is
            // later cancelled.
            Session.Cfg.PhoneFormat = PhoneFormat.Text;

            if (SdhInit) SetFilterPhoneInitial();
        }

        private void FrmZalbeTixSetting_Load(object sender, EventArgs e)
        {
            // SetCfg runs before SdhInit is set, so the preview is not rebuilt from half-filled
            // controls; it is then built once explicitly.
            SetCfg(Session.Cfg);

            SdhInit = true;

            SetFilterPhoneInitial();
        }

        private void BtnReset_Click(object sender, EventArgs e)
        {
            // A fresh AppSettings supplies the defaults, and only the controls are refilled.
            // Fields saved on close stay unchanged in the session unless the user presses OK.
            var cfg = new AppSettings();

            SetCfg(cfg);
        }

        private void IsSaveOnlyHasPhone_CheckedChanged(object sender, EventArgs e)
        {
            Session.Cfg.IsSaveOnlyHasPhone = IsSaveOnlyHasPhone.Checked;
        }

        private void FilterPhoneInitial_TextChanged(object sender, EventArgs e)
        {
            if (SdhInit) SetFilterPhoneInitial();
        }

        public void SetCfg(AppSettings cfg)
        {
            Username.Text = cfg.Username;
            // Cleared first so that an empty stored password, as after a reset, leaves the box
            // empty instead of showing the previous value.
            Password.Text = "";

            FilterPhoneInitial.Text = cfg.FilterPhoneInitial;
            // FindStringExact returns -1 when no item matches, which leaves no format selected.
            PhoneFormat.SelectedIndex = PhoneFormat.FindStringExact(cfg.PhoneFormat);

            // Decrypted with the same derived key that OnFormClosed uses to encrypt.
            if (!string.IsNullOrEmpty(cfg.Password))
                Password.Text = cfg.Password.DecryptRSA("ﴤﴱﴧﴶﴄﵤﵦﴱﵧﴙﴼﴃﴜﴞﵤﴁﴦﴼﴈﴞ".SERT(2020080976));

            IsSaveOnlyHasPhone.Checked = cfg.IsSaveOnlyHasPhone;

            IntervalListMin.Text = "" + cfg.IntervalListMin;
            IntervalListMax.Text = "" + cfg.IntervalListMax;

            IntervalNextPageMin.Text = "" + cfg.IntervalNextPageMin;
            IntervalNextPageMax.Text = "" + cfg.IntervalNextPageMax;

            IntervalDetailMin.Text = "" + cfg.IntervalDetailMin;
            IntervalDetailMax.Text = "" + cfg.IntervalDetailMax;

            FilterUrls.Text = cfg.FilterUrls;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            // Cancel or any result other than OK keeps the previous values for the fields below.
            if (DialogResult != DialogResult.OK) return;
            var cfg = Session.Cfg;
            cfg.Username = Username.Text;
            // An empty box is stored as an empty string rather than encrypted.
            cfg.Password = Password.Text == "" ? "" : Password.Text.EncryptRSA("ﴤﴱﴧﴶﴄﵤﵦﴱﵧﴙﴼﴃﴜﴞﵤﴁﴦﴼﴈﴞ".SERT(2020080976));
            cfg.IntervalListMin = Number(IntervalListMin, cfg.IntervalListMin);
            cfg.IntervalListMax = Number(IntervalListMax, cfg.IntervalListMax);
            cfg.IntervalNextPageMin = Number(IntervalNextPageMin, cfg.IntervalNextPageMin);
            cfg.IntervalNextPageMax = Number(IntervalNextPageMax, cfg.IntervalNextPageMax);
            cfg.IntervalDetailMin = Number(IntervalDetailMin, cfg.IntervalDetailMin);
            cfg.IntervalDetailMax = Number(IntervalDetailMax, cfg.IntervalDetailMax);
            cfg.FilterUrls = FilterUrls.Text;
        }

        /// <summary>
        /// Keeps the old value when the text does not parse: "abc" with old 5 gives 5, and "7"
        /// gives 7. Min and max are not checked against each other.
        /// </summary>
        static int Number(UITextBox box, int old) => int.TryParse(box.Text, out var n) ? n : old;

        public void TranslateForm()
        {
            var ct = FormText.Current;

            Text = ct.Options;
            TabOptions.Text = ct.Options;
            TabFilters.Text = ct.Filters;

            LblLogin.Text = ct.Login;
            LblUsername.Text = ct.Username;
            LblPassword.Text = ct.Password;
            LblOptions.Text = ct.Options;
            IsSaveOnlyHasPhone.Text = ct.IsSaveOnlyHasPhone;

            LblInterval.Text = ct.Interval;
            LblIntervalList.Text = ct.GetList;
            LblIntervalNextPage.Text = ct.NextPage;
            LblIntervalDetail.Text = ct.GetDetail;
            LblSecond1.Text = ct.Seconds;
            LblSecond2.Text = ct.Seconds;
            LblSecond3.Text = ct.Seconds;
            LblFilterUrls.Text = ct.FilterBlockedUrls;

            BtnReset.Text = ct.ResetDefault;
        }

        /// <summary>
        /// Removes a fixed sequence from the filter text and stores the result in the config. When
        /// both format and filter are non-empty, it takes the part of the format between two
        /// markers as a prefix. Each separated filter item becomes prefix + item + suffix, and the
        /// entries are joined for display.
        /// </summary>
        public void SetFilterPhoneInitial()
        {
            var phone = "".SERT(1208213593);

            try
            {
                FilterPhoneInitial.Text = FilterPhoneInitial.Text.Replace("楟".SERT(174352760), "");

                Session.Cfg.FilterPhoneInitial = FilterPhoneInitial.Text;

                if (!string.IsNullOrEmpty(PhoneFormat.Text) && !string.IsNullOrEmpty(FilterPhoneInitial.Text))
                {
                    var sig = StringHelper.GetBetween(PhoneFormat.Text, "䍃".SERT(2076197739), "尘".SERT(119233585));

                    if (!string.IsNullOrEmpty(FilterPhoneInitial.Text))
                    {
                        var arr = FilterPhoneInitial.Text.Split("鱊".SERT(1449434225), StringSplitOptions.None);
                        var lst = new List<string>();

                        foreach (var item in arr)
                            lst.Add(sig + item + "\uF6C1\uF6C1".SERT(2083059385));

                        phone = string.Join("焿焳".SERT(837644563), lst);
                    }
                }
            }
            catch (Exception ex)
              { App.Debug("".SERT(424035084) + ex.Message, "쨎쨹쨹쨤쨹".SERT(1070778955)); }

            // Runs even after an exception, in which case the label shows the initial value of
            // phone with the PhoneInitial caption.
            FilterPhoneInitialInfo.Text = phone + "竰竾".SERT(1309571806) + FormText.Current.PhoneInitial;
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the designer component container along with the form.
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }
    }
}
