/*
 * Moves the form between a running detail pass and an idle state by switching the same controls,
 * session flags and save timers in opposite directions. ApplyProcessState resumes a detail pass
 * only when the session's LastProcess matches ProcessGetDetail, and ApplyIdleState undoes that
 * setup and then saves the session.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using Newtonsoft.Json;

using Sunny.UI;
using Mapster;
using Z.ExtensionMethods;
using Microsoft.Web.WebView2.WinForms;
using Microsoft.Web.WebView2.Core;
using Obsalin;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Obsalin
{
    public partial class FrmRinkaLt : FrmWithCallBack
    {
        #region Fungsi Pendukung
        // The LastProcess of a detail run: ScrapeDetailAsync() sets it when it starts, and a session left with it resumes.
        internal static readonly string ProcessGetDetail = Module1.SERT("ᥢᥪᥦᥴᥨ߭ᥰᥪᥦ", 689101510);

        /// <summary>
        /// BtnContinue is hidden on every call, even when no detail pass is resumed.
        /// </summary>
        void ApplyProcessState()
        {
            BtnContinue.Visible = false;
            if (Session.LastProcess == ProcessGetDetail)
            {
                Category.Enabled = LimitResults.Enabled = SaveToList.Enabled = BtnOtherOptions.Enabled = BtnActions.Enabled = false;
                Progres.Visible = true;
                BtnExportToExcel.Visible = false;
                // ApplyIdleState also sets IsStopScroll to true, so both states leave it true and
                // only IsProcessing tells them apart.
                Session.IsProcessing = Session.IsStopScroll = true;
                BtnProses.Text = BaseConfig<UiTextConfig>.Current.Stop;
                BtnProses.Enabled = true;
                timerSaveSetting.Enabled = timerSaveToDb.Enabled = true;
                // GetDetail is called only after the controls and timers are set, so the pass
                // starts with inputs locked and periodic saves running.
                GetDetail();
            }
        }

        void HideWaitingIndicator()
        {
            TimerWaiting.Stop();
            Waiting.Visible = false;
        }


        void ApplyFilterUrls()
        {
            if (!string.IsNullOrEmpty(Session.Cfg.FilterUrls))
            {
                // Nothing is applied when FilterUrls is null or empty. Otherwise each separated
                // entry becomes a filter for all resource contexts, and StringSplitOptions.None
                // keeps empty entries too.
                Browser.InitFilterUrl(Session.Cfg.FilterUrls.Split("ᥑ".SERT(1297160493), StringSplitOptions.None), CoreWebView2WebResourceContext.All);
            }
        }

        void ApplyIdleState()
        {
            Session.IsStopScroll = true;
            Session.IsProcessing = false;
            Category.Enabled = true;
            LimitResults.Enabled = true;
            SaveToList.Enabled = true;
            BtnAddList.Enabled = true;
            BtnRefreshList.Enabled = true;
            BtnOtherOptions.Enabled = true;
            BtnActions.Enabled = true;
            BtnProses.Text = BaseConfig<UiTextConfig>.Current.Start;
            BtnProses.Enabled = true;
            Progres.Visible = false;
            // The export button stays hidden when no results were collected.
            BtnExportToExcel.Visible = Result.Datas.Count > 0;
            timerSaveSetting.Enabled = timerSaveToDb.Enabled = false;
            // The UTC timestamp is set before SaveSession, so the saved session carries it.
            Session.LastUpdate = DateTime.UtcNow;
            SaveSession(false);
        }

        void IncrementProgressBar()
        {
            Progres.Value += 1;
        }
        #endregion
    }
}
