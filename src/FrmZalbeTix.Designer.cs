using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Sunny.UI;

namespace Obsalin
{
    partial class FrmZalbeTix
    {
        private IContainer components;
        internal UILabel LblCategory = new UILabel(), LblLimitResults = new UILabel(), LblSaveToList = new UILabel(),
            LblOptions = new UILabel(), LblData = new UILabel(), UILabelWaiting = new UILabel { Dock = DockStyle.Fill };
        internal UITextBox Category = new UITextBox();
        internal NumericUpDown LimitResults = new NumericUpDown { Minimum = 1, Maximum = 100000 };
        internal UIComboBox SaveToList = new UIComboBox();
        internal UICheckBox IsDebug = new UICheckBox(), IsLoadImages = new UICheckBox();
        internal UISymbolButton BtnAddList = new UISymbolButton { Text = "+" }, BtnRefreshList = new UISymbolButton { Text = "⟳" },
            BtnProses = new UISymbolButton(), BtnContinue = new UISymbolButton { Visible = false },
            BtnExportToExcel = new UISymbolButton { Visible = false }, BtnOtherOptions = new UISymbolButton(), BtnActions = new UISymbolButton();
        internal ContextMenuStrip MnActions = new ContextMenuStrip();
        internal ToolStripMenuItem MnClearCache = new ToolStripMenuItem(), MnTest = new ToolStripMenuItem();
        internal ProgressBar Progres = new ProgressBar { Visible = false };
        internal UITabControl Tabs = new UITabControl { Dock = DockStyle.Fill };
        internal TabPage TabProcess = new TabPage(), TabResult = new TabPage(), TabLogs = new TabPage();
        internal Panel Waiting = new Panel { Dock = DockStyle.Top, Height = 24, Visible = false };
        internal Timer TimerWaiting, timerSaveSetting, timerSaveToDb;
        internal BrowserView Browser = new BrowserView { Dock = DockStyle.Fill };
        internal ResultView Result = new ResultView { Dock = DockStyle.Fill };
        internal LogView Log = new LogView { Dock = DockStyle.Fill };

        private void InitializeComponent()
        {
            components = new Container();
            TimerWaiting = new Timer(components) { Interval = 1000 };
            timerSaveSetting = new Timer(components) { Interval = 10000 };
            timerSaveToDb = new Timer(components) { Interval = 60000 };
            var top = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            top.Controls.AddRange(new Control[] { LblCategory, Category, LblLimitResults, LimitResults, LblSaveToList, SaveToList,
                BtnAddList, BtnRefreshList, LblOptions, IsDebug, IsLoadImages, LblData, BtnProses, BtnContinue, BtnExportToExcel,
                BtnOtherOptions, BtnActions, Progres });
            foreach (Control c in top.Controls) c.AutoSize = c is ButtonBase || c is Label;
            Waiting.Controls.Add(UILabelWaiting);
            TabProcess.Controls.Add(Browser);
            TabResult.Controls.Add(Result);
            TabLogs.Controls.Add(Log);
            Tabs.TabPages.AddRange(new[] { TabProcess, TabResult, TabLogs });
            MnActions.Items.AddRange(new ToolStripItem[] { MnClearCache, MnTest });
            Controls.AddRange(new Control[] { Tabs, Waiting, top });
            ClientSize = new Size(960, 600);
            Text = ToolName;

            BtnProses.Click += BtnProses_Click;
            BtnContinue.Click += (s, e) => UpdateControlStates();
            BtnAddList.Click += BtnAddList_Click;
            BtnRefreshList.Click += (s, e) => RefreshLists();
            BtnExportToExcel.Click += BtnExportToExcel_Click;
            BtnOtherOptions.Click += (s, e) => new FrmZalbeTixSetting(Session).ShowDialog(this);
            BtnActions.Click += (s, e) => MnActions.Show(BtnActions, 0, BtnActions.Height);
            MnClearCache.Click += (s, e) => Browser.ClearCache();
            MnTest.Click += (s, e) => Browser.Navigate(App.SiteUrl);
            TimerWaiting.Tick += (s, e) => ShowWaiting(--WaitLeft);
            timerSaveSetting.Tick += (s, e) => SaveSession(true);
            timerSaveToDb.Tick += (s, e) => SaveSession(false);
        }
    }
}
