/*
 * Switches the form between a busy state and an idle state around a processing run, and handles
 * the browser's URL filter and waiting indicator. UpdateControlStates resumes a run when the
 * session's last process is "com": it locks the options, turns the process button into Stop,
 * starts the save timers and calls GetDetail. SetRunningState reverses this, stamps the update
 * time and saves the session.
 */
using Microsoft.Web.WebView2.Core;
using System;
using System.Windows.Forms;
using Sunny.UI;
using Z.ExtensionMethods;

namespace Obsalin
{
    public partial class FrmZalbeTix : FrmWithCallBack
    {
        private void UpdateControlStates()
        {
            BtnContinue.Visible = false;
            // Any other value, including null, leaves only the continue button hidden.
            if (Session.LastProcess == "com")
            {
                Category.Enabled = false;
                LimitResults.Enabled = false;
                SaveToList.Enabled = false;
                BtnOtherOptions.Enabled = false;
                BtnActions.Enabled = false;
                Progres.Visible = true;
                BtnExportToExcel.Visible = false;
                // Both flags go true here; SetRunningState clears IsProcessing but keeps
                // IsStopScroll true.
                Session.IsProcessing = true;
                Session.IsStopScroll = true;
                BtnProses.Text = FormText.Current.Stop;
                BtnProses.Enabled = true;
                timerSaveSetting.Enabled = true;
                timerSaveToDb.Enabled = true;
                GetDetail();
            }
        }

        private void HideWaitingIndicator()
        {
            TimerWaiting.Stop();
            Waiting.Visible = false;
        }

        private void ApplyFilterUrls()
        {
            if (!string.IsNullOrEmpty(Session.Cfg.FilterUrls))
            {
                // StringSplitOptions.None keeps empty entries, so "a\n\nb" yields three, and CRLF
                // text leaves a carriage return on every entry but the last.
                var urls = Session.Cfg.FilterUrls.Split("\n", StringSplitOptions.None);
                Browser.InitFilterUrl(urls, CoreWebView2WebResourceContext.All);
            }
        }

        private void SetRunningState()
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
            BtnProses.Text = FormText.Current.Start;
            BtnProses.Enabled = true;
            Progres.Visible = false;
            // Export shows only when at least one result is held.
            BtnExportToExcel.Visible = Result.Datas.Count > 0;
            timerSaveSetting.Enabled = false;
            timerSaveToDb.Enabled = false;
            Session.LastUpdate = DateTime.UtcNow;
            SaveSession(false);
        }

        private void NudgeProgress()
        {
            Progres.Value++;
        }
    }
}
