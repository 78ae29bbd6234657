using System.Drawing;
using System.Windows.Forms;
using Sunny.UI;

namespace Obsalin
{
    partial class FrmRinkaLtSetting
    {
        private void InitializeComponent()
        {
            Tab1 = new UITabControl { Name = nameof(Tab1), Dock = DockStyle.Fill };
            TabOptions = new TabPage { Name = nameof(TabOptions) };
            TabFilters = new TabPage { Name = nameof(TabFilters) };
            Tab1.TabPages.AddRange(new[] { TabOptions, TabFilters });

            LblLogin = Add(TabOptions, new UILabel(), nameof(LblLogin), 10, 10, 300);
            LblUsername = Add(TabOptions, new UILabel(), nameof(LblUsername), 20, 40, 110);
            Username = Add(TabOptions, new UITextBox(), nameof(Username), 140, 40, 220);
            LblPassword = Add(TabOptions, new UILabel(), nameof(LblPassword), 20, 70, 110);
            Password = Add(TabOptions, new UITextBox { PasswordChar = '*' }, nameof(Password), 140, 70, 220);

            LblOptions = Add(TabOptions, new UILabel(), nameof(LblOptions), 10, 110, 300);
            IsSaveOnlyHasPhone = Add(TabOptions, new UICheckBox(), nameof(IsSaveOnlyHasPhone), 20, 140, 340);
            LblPhoneFormat = Add(TabOptions, new UILabel { Text = "Phone format" }, nameof(LblPhoneFormat), 20, 170, 110);
            PhoneFormat = Add(TabOptions, new UIComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, nameof(PhoneFormat), 140, 170, 220);
            PhoneFormat.Items.Add(new AppSettings().PhoneFormat);
            LblFilterPhoneInitial = Add(TabOptions, new UILabel { Text = "Phone initial" }, nameof(LblFilterPhoneInitial), 20, 200, 110);
            FilterPhoneInitial = Add(TabOptions, new UITextBox(), nameof(FilterPhoneInitial), 140, 200, 220);
            FilterPhoneInitialInfo = Add(TabOptions, new UILabel(), nameof(FilterPhoneInitialInfo), 140, 226, 320);

            LblInterval = Add(TabOptions, new UILabel(), nameof(LblInterval), 10, 265, 300);
            LblIntervalList = Add(TabOptions, new UILabel(), nameof(LblIntervalList), 20, 295, 110);
            IntervalListMin = Add(TabOptions, new UITextBox(), nameof(IntervalListMin), 140, 295, 60);
            LblIntervalListTo = Add(TabOptions, new UILabel { Text = "-" }, nameof(LblIntervalListTo), 205, 295, 15);
            IntervalListMax = Add(TabOptions, new UITextBox(), nameof(IntervalListMax), 225, 295, 60);
            LblSecond1 = Add(TabOptions, new UILabel(), nameof(LblSecond1), 290, 295, 80);
            LblIntervalNextPage = Add(TabOptions, new UILabel(), nameof(LblIntervalNextPage), 20, 325, 110);
            IntervalNextPageMin = Add(TabOptions, new UITextBox(), nameof(IntervalNextPageMin), 140, 325, 60);
            LblIntervalNextPageTo = Add(TabOptions, new UILabel { Text = "-" }, nameof(LblIntervalNextPageTo), 205, 325, 15);
            IntervalNextPageMax = Add(TabOptions, new UITextBox(), nameof(IntervalNextPageMax), 225, 325, 60);
            LblSecond2 = Add(TabOptions, new UILabel(), nameof(LblSecond2), 290, 325, 80);
            LblIntervalDetail = Add(TabOptions, new UILabel(), nameof(LblIntervalDetail), 20, 355, 110);
            IntervalDetailMin = Add(TabOptions, new UITextBox(), nameof(IntervalDetailMin), 140, 355, 60);
            LblIntervalDetailTo = Add(TabOptions, new UILabel { Text = "-" }, nameof(LblIntervalDetailTo), 205, 355, 15);
            IntervalDetailMax = Add(TabOptions, new UITextBox(), nameof(IntervalDetailMax), 225, 355, 60);
            LblSecond3 = Add(TabOptions, new UILabel(), nameof(LblSecond3), 290, 355, 80);
            BtnReset = Add(TabOptions, new UISymbolButton(), nameof(BtnReset), 20, 395, 160);

            LblFilterUrls = Add(TabFilters, new UILabel(), nameof(LblFilterUrls), 10, 10, 300);
            FilterUrls = Add(TabFilters, new UITextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, Height = 330 }, nameof(FilterUrls), 10, 40, 440);

            ClientSize = new Size(480, 500);
            Controls.Add(Tab1);
            Tab1.BringToFront();

            Load += FrmRinkaLtSetting_Load;
            FormClosing += FrmRinkaLtSetting_FormClosing;
            PhoneFormat.SelectedIndexChanged += PhoneFormat_SelectedIndexChanged;
            BtnReset.Click += BtnReset_Click;
            IsSaveOnlyHasPhone.CheckedChanged += IsSaveOnlyHasPhone_CheckedChanged;
            FilterPhoneInitial.TextChanged += FilterPhoneInitial_TextChanged;
        }

        private static T Add<T>(Control parent, T control, string name, int x, int y, int width) where T : Control
        {
            control.Name = name;
            control.SetBounds(x, y, width, control.Height);
            parent.Controls.Add(control);
            return control;
        }
    }
}
