/*
 * Part of a tool form that maps a category name to an identifier string, shows a countdown on a
 * waiting label, forwards messages to a shared log, applies translated text to its controls and
 * scrolls an attached browser until scrolling stops. Calls that may come from background work
 * reach the controls through Invoke, so they update on the UI thread.
 */
using Obsalin.Shared;
using Sunny.UI;
using System;
using System.Windows.Forms;

namespace Obsalin
{
    public partial class FrmZalbeTix : FrmWithCallBack
    {
        private string GetCategoryId(string Category)
        {
            var r = "";
            // The hash picks a case quickly, and the string comparison inside each case confirms
            // the match, so two names that share a hash cannot return each other's identifier.
            switch (Fnv1aHasher.ComputeStringHash(Category))
            {
                case 188328262: if (Category == Module1.SERT("", 1383534233)) r = Module1.SERT("", 1957524480); break;
                case 743700704: if (Category == Module1.SERT("", 1536593973)) r = Module1.SERT("ᵾᵩᵶᵬᵰᵬᴰᵺᵲᵯᵳᵺᵰᵬᴰ", 404561179); break;
                case 1654013636: if (Category == Module1.SERT("", 507121534)) r = Module1.SERT("", 802174196); break;
                case 2152990484: if (Category == Module1.SERT("", 569958183)) r = Module1.SERT("", 2036627019); break;
                case 2284348905: if (Category == Module1.SERT("ᙐᙡᙶᙶᙡᙪᙫᙷᘤᙽᘤᙔᙥᙶᙧᙡᙨᙥᙷ", 1866536448)) r = Module1.SERT("", 1577027501); break;
                case 2649529249: if (Category == Module1.SERT("", 1302635540)) r = Module1.SERT("", 1216109784); break;
                case 2942941714: if (Category == Module1.SERT("", 760280588)) r = Module1.SERT("", 1002628881); break;
                case 3143532070: if (Category == Module1.SERT("", 39340703)) r = Module1.SERT("", 251691341); break;
                case 3288404690: if (Category == Module1.SERT("", 1888632850)) r = Module1.SERT("", 537794289); break;
                case 3303699227: if (Category == Module1.SERT("", 700802353)) r = Module1.SERT("", 753888320); break;
                case 3563114275: if (Category == Module1.SERT("⍑⍳⍿⍻⍽⍼⍷⍦⍳⍡", 403186446)) r = Module1.SERT("㋙㋎㋑㋋㋗㋋㊗㋛㋙㋕㋑㋗㋖㋝㋌㋙㋋㊗", 1115697844); break;
                case 3916009752: if (Category == Module1.SERT("", 1061046462)) r = Module1.SERT("", 1335745457); break;
            }
            // The result is empty when no case matches or when a case's hash matches but its
            // string does not.
            return r;
        }

        public void ShowWaiting(int inSecond)
        {
            // Invoke runs the update on the UI thread and blocks the caller until it finishes.
            this.Invoke(new Action(() =>
            {
                UILabelWaiting.Text = $"Mohon tunggu {inSecond} detik";
                // For a value of zero or below, the countdown text is replaced, so 3 shows a
                // three-second wait while 0 or -1 shows "OK ...".
                if (inSecond <= 0) UILabelWaiting.Text = "OK ...";
            }));
        }

        public void AddLog(string Message, string Category = "Info", bool AddToDebug = true)
        {
            // If no log is attached, the message is dropped without error.
            Log?.AddData(ToolName, Message, Category, AddToDebug);
        }



        public void TranslateForm()
        {
            // The current translation is read once, so every control in this pass gets text from
            // the same set.
            var TranslateText = FormText.Current;
            LblCategory.Text = TranslateText.Category;
            LblLimitResults.Text = TranslateText.LimitResults;
            LblData.Text = TranslateText.Data;
            LblSaveToList.Text = TranslateText.SaveToList;
            LblOptions.Text = TranslateText.Options;
            IsDebug.Text = TranslateText.IsDebug;
            IsLoadImages.Text = TranslateText.IsLoadImages;
            BtnProses.Text = TranslateText.Start;
            BtnContinue.Text = TranslateText.Continue;
            BtnExportToExcel.Text = TranslateText.ExportToExcel;
            BtnOtherOptions.Text = TranslateText.OtherOptions;
            BtnActions.Text = TranslateText.Actions;
            MnClearCache.Text = TranslateText.ClearCache;
            MnTest.Text = TranslateText.Test;

            TabProcess.Text = TranslateText.Process;
            TabResult.Text = TranslateText.Results;
            TabLogs.Text = TranslateText.Logs;
            // The log and result views translate their own contents and are skipped when absent.
            Log?.Translate();
            Result?.Translate();
        }


        public async void ScrollAndNextPage()
        {
            var EndScrolling = 0;
            do
            {
                // Each pass runs one scroll step on the browser's own context and waits for it to
                // finish before deciding whether to loop again.
                await Browser.InvokeAsync(async () =>
                {
                    // A true result means the window scrolled and the loop goes on, while false
                    // ends it.
                    EndScrolling = await Browser.ScrollWindowAsync(Browser.SessionId) ? 0 : 1;
                });
            } while (EndScrolling == 0);
            _ = Invoke(new Action(() => { AddLog("Scroll Ends ...", "Info", true); }));
        }


        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit dispose, not from a finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
