/*
 * Runs the detail-scraping form over an embedded WebView2 browser, holding the session, a DevTools
 * driver over that browser and the path the session is saved to. The button toggles between
 * stopping a running scrape and recording the detail process as the one to run, while the settings
 * dialog saves the session and reapplies the URL filters. Two timers share state with the scraping
 * loop: one saves the session periodically, the other counts down WaitingSeconds for the on-screen
 * wait indicator.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Newtonsoft.Json;
using WebView2.DevTools.Dom;

namespace Obsalin
{
    public partial class FrmRinkaLt
    {
        internal AppSession Session;
        internal WebView2DevToolsContext Driver;
        private readonly string SessionFile;
        private int WaitingSeconds;

        private string Account => Session.Cfg.Username;
        private string ToolName => Text;

        public FrmRinkaLt(AppSession session, string sessionFile)
        {
            InitializeComponent();
            Session = session;
            SessionFile = sessionFile;
            // Result shares the session's results list, so rows added through Result are what
            // SaveSession later writes back.
            Result.Datas = Session.Results;
            BtnProses.Text = BaseConfig<UiTextConfig>.Current.Start;
            BtnOtherOptions.Text = BaseConfig<UiTextConfig>.Current.Options;
        }

        #region Event
        private async void FrmRinkaLt_Load(object sender, EventArgs e)
        {
            // CoreWebView2 is unavailable until this initialization finishes, so the driver can
            // only be created after it.
            await Browser.WebView.EnsureCoreWebView2Async();
            Driver = await Browser.WebView.CoreWebView2.CreateDevToolsContextAsync();
            ApplyFilterUrls();
            ApplyProcessState();
        }

        private void BtnProses_Click(object sender, EventArgs e)
        {
            // The same button stops a running scrape, which ends the loop at its next IsProcessing
            // check.
            if (Session.IsProcessing)
            {
                StopScrape();
                return;
            }
            Session.LastProcess = ProcessGetDetail;
            ApplyProcessState();
        }

        private void BtnOtherOptions_Click(object sender, EventArgs e)
        {
            using (var frm = new FrmRinkaLtSetting(Session))
            {
                frm.ShowDialog(this);
            }
            // Saved after the dialog closes so settings changed there reach the session file even
            // if the scrape never runs.
            SaveSession(false);
            ApplyFilterUrls();
        }

        private void timerSaveSetting_Tick(object sender, EventArgs e)
        {
            SaveSession(false);
        }

        private void TimerWaiting_Tick(object sender, EventArgs e)
        {
            // Decrements before testing, so ShowWaiting(3) shows 2 and then 1 on the first two
            // ticks and hides the indicator on the third.
            if (--WaitingSeconds <= 0) HideWaitingIndicator();
            else Waiting.Text = WaitingSeconds + " " + BaseConfig<UiTextConfig>.Current.Seconds;
        }
        #endregion

        #region Proses
        void GetDetail()
        {
            Progres.Value = 0;
            // Started without awaiting, so the click returns at once and the scrape runs as a
            // background task on the form.
            _ = ScrapeDetailAsync();
        }

        void StopScrape()
        {
            ApplyIdleState();
        }

        // Shows the line, and keeps it in the session's logs when keep is set.
        void AddLog(string message, string type, bool keep)
        {
            var log = new Log { Time = DateTime.Now, Type = type, Message = message };
            // Inserted at index 0 so the newest line stays at the top of the list.
            LogList.Items.Insert(0, log.Time.ToString("HH:mm:ss") + " " + message);
            if (keep) Session.Logs.Add(log);
        }

        void SaveSession(bool indented)
        {
            // Copies the current results and logs into the session before serializing, and
            // WriteAllText replaces the whole file each time.
            Session.SetData(Result.Datas, Session.Logs);
            File.WriteAllText(SessionFile, JsonConvert.SerializeObject(Session, indented ? Formatting.Indented : Formatting.None));
        }

        void ShowWaiting(int seconds)
        {
            WaitingSeconds = seconds;
            Waiting.Text = seconds + " " + BaseConfig<UiTextConfig>.Current.Seconds;
            Waiting.Visible = true;
            TimerWaiting.Start();
        }
        #endregion
    }
}
