using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Sunny.UI;

namespace Obsalin
{
    partial class FrmZalbeTixSetting
    {
        private void InitializeComponent()
        {
            components = new Container();
            Tab1 = new UITabControl { Dock = DockStyle.Fill };
            TabOptions = new TabPage();
            TabFilters = new TabPage();
            FilterUrls = new UITextBox { Multiline = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill };
            LblFilterUrls = new UILabel { Dock = DockStyle.Top };
            LblLogin = new UILabel(); LblUsername = new UILabel(); Username = new UITextBox();
            LblPassword = new UILabel(); Password = new UITextBox { UseSystemPasswordChar = true };
            LblOptions = new UILabel(); IsSaveOnlyHasPhone = new UICheckBox { AutoSize = true };
            LblPhoneFormat = new UILabel { Text = "Format" };
            PhoneFormat = new UIComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 160 };
            PhoneFormat.Items.AddRange(new object[] { "+## (##) #####-####", "+## (##) ####-####", "(##) #####-####", "+## ## #####-####" });
            LblFilterPhoneInitial = new UILabel { Text = "Initial" };
            FilterPhoneInitial = new UITextBox();
            FilterPhoneInitialInfo = new UILabel { AutoSize = true };
            LblInterval = new UILabel();
            LblIntervalList = new UILabel(); IntervalListMin = new UITextBox { Width = 40 }; LblDash1 = new UILabel { Text = "-", Width = 12 };
            IntervalListMax = new UITextBox { Width = 40 }; LblSecond1 = new UILabel();
            LblIntervalNextPage = new UILabel(); IntervalNextPageMin = new UITextBox { Width = 40 }; LblDash2 = new UILabel { Text = "-", Width = 12 };
            IntervalNextPageMax = new UITextBox { Width = 40 }; LblSecond2 = new UILabel();
            LblIntervalDetail = new UILabel(); IntervalDetailMin = new UITextBox { Width = 40 }; LblDash3 = new UILabel { Text = "-", Width = 12 };
            IntervalDetailMax = new UITextBox { Width = 40 }; LblSecond3 = new UILabel();
            BtnReset = new UISymbolButton { AutoSize = true };

            var rows = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            rows.Controls.AddRange(new[] { LblLogin, Row(LblUsername, Username), Row(LblPassword, Password), LblOptions, IsSaveOnlyHasPhone,
                Row(LblPhoneFormat, PhoneFormat), Row(LblFilterPhoneInitial, FilterPhoneInitial, FilterPhoneInitialInfo), LblInterval,
                Row(LblIntervalList, IntervalListMin, LblDash1, IntervalListMax, LblSecond1),
                Row(LblIntervalNextPage, IntervalNextPageMin, LblDash2, IntervalNextPageMax, LblSecond2),
                Row(LblIntervalDetail, IntervalDetailMin, LblDash3, IntervalDetailMax, LblSecond3), BtnReset });
            TabOptions.Controls.Add(rows);
            TabFilters.Controls.AddRange(new Control[] { FilterUrls, LblFilterUrls });
            Tab1.TabPages.AddRange(new[] { TabOptions, TabFilters });
            Controls.Add(Tab1);
            Tab1.BringToFront();
            ClientSize = new Size(480, 520);

            Load += FrmZalbeTixSetting_Load;
            BtnReset.Click += BtnReset_Click;
            PhoneFormat.SelectedIndexChanged += PhoneFormat_SelectedIndexChanged;
            IsSaveOnlyHasPhone.CheckedChanged += IsSaveOnlyHasPhone_CheckedChanged;
            FilterPhoneInitial.TextChanged += FilterPhoneInitial_TextChanged;
        }

        static Control Row(params Control[] controls)
        {
            var row = new FlowLayoutPanel { AutoSize = true };
            row.Controls.AddRange(controls);
            return row;
        }
    }
}
