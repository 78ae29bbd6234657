/*
 * Drives the options dialog opened from FrmRinkaLt by control Name and checks what the session
 * keeps after OK, Cancel and reset; renaming a designer control breaks these tests.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Obsalin.Tests
{
    public class FrmRinkaLtSettingTests
    {
        [Fact]
        public void OptionsFromTheWindowKeepWhatIsChangedOnOk()
        {
            Ui.Run(() =>
            {
                string file = Ui.File("options.json");
                var form = Ui.Open(Ui.Session(), file);
                string password = null;

                Options(form, d => { Set(d, "IntervalDetailMin", "4"); Set(d, "IntervalDetailMax", "7"); Set(d, "FilterUrls", "*ads*"); Set(d, "Password", "secret"); Click(d, "btnOK"); });
                Options(form, d => { password = Field(d, "Password").Text; Click(d, "btnCancel"); });

                var saved = Program.LoadSession(file).Cfg;
                Assert.Equal(new[] { 4, 7 }, new[] { saved.IntervalDetailMin, saved.IntervalDetailMax });
                Assert.Equal("*ads*", saved.FilterUrls);
                // The file must not hold the typed password as plain text, yet the dialog shows it
                // as typed when it opens again.
                Assert.NotEqual("secret", saved.Password);
                Assert.Equal("secret", password);
            });
        }

        [Fact]
        public void OptionsKeepOldIntervalForLettersIgnoreCancelAndResetToDefaults()
        {
            Ui.Run(() =>
            {
                var form = Ui.Open(Ui.Session(), Ui.File("options-rules.json"));
                var cfg = form.Session.Cfg;

                Options(form, d => { Set(d, "IntervalDetailMin", "abc"); Set(d, "Username", "me"); Click(d, "btnOK"); });
                // The letters leave the interval at 0, while the username set in the same OK still
                // applies.
                Assert.Equal(0, cfg.IntervalDetailMin);
                Assert.Equal("me", cfg.Username);

                Options(form, d => { Set(d, "Username", "other"); Click(d, "btnCancel"); });
                Assert.Equal("me", cfg.Username);

                Options(form, d => { Click(d, "BtnReset"); Click(d, "btnOK"); });
                Assert.Equal("", cfg.Username);
                // Reset followed by OK brings back the defaults: an empty username and a detail
                // interval from 1 to 5.
                Assert.Equal(new[] { 1, 5 }, new[] { cfg.IntervalDetailMin, cfg.IntervalDetailMax });
            });
        }

        // Presses the window's Options button; edit works in the dialog once it shows, and closes it.
        private static void Options(FrmRinkaLt form, Action<Form> edit)
        {
            // The timer is set up before the click, so the edit can run even if the click does not
            // return until the dialog closes.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                var dialog = Application.OpenForms.OfType<FrmRinkaLtSetting>().FirstOrDefault(x => x.Visible);
                if (dialog == null) return;
                // Disposing stops the timer, so edit runs only once, on the first visible dialog.
                timer.Dispose();
                edit(dialog);
            };
            timer.Start();
            form.BtnOtherOptions.PerformClick();
        }

        /// <summary>
        /// Single throws unless exactly one control anywhere in the dialog has the name, so a
        /// missing or duplicated name fails the test.
        /// </summary>
        private static Control Field(Form dialog, string name) => dialog.Controls.Find(name, true).Single();

        private static void Set(Form dialog, string name, string text) => Field(dialog, name).Text = text;

        private static void Click(Form dialog, string name) => ((Button)Field(dialog, name)).PerformClick();
    }
}
