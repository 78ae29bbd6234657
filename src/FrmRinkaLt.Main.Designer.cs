using System.Drawing;
using System.Windows.Forms;

namespace Obsalin
{
    partial class FrmRinkaLt
    {
        private System.ComponentModel.IContainer components = null;
        internal ComboBox Category;
        internal NumericUpDown LimitResults;
        internal ComboBox SaveToList;
        internal Button BtnAddList;
        internal Button BtnRefreshList;
        internal Button BtnProses;
        internal Button BtnContinue;
        internal Button BtnOtherOptions;
        internal Button BtnActions;
        internal Button BtnExportToExcel;
        internal ProgressBar Progres;
        internal Label Waiting;
        internal ListBox LogList;
        internal Browser Browser;
        internal Result Result;
        private Timer TimerWaiting;
        private Timer timerSaveSetting;
        private Timer timerSaveToDb;

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            Category = new ComboBox { Name = nameof(Category), Width = 140, DropDownStyle = ComboBoxStyle.DropDownList };
            LimitResults = new NumericUpDown { Name = nameof(LimitResults), Width = 60 };
            SaveToList = new ComboBox { Name = nameof(SaveToList), Width = 140 };
            BtnAddList = new Button { Name = nameof(BtnAddList), Text = "Add list", AutoSize = true };
            BtnRefreshList = new Button { Name = nameof(BtnRefreshList), Text = "Refresh", AutoSize = true };
            BtnProses = new Button { Name = nameof(BtnProses), AutoSize = true };
            BtnContinue = new Button { Name = nameof(BtnContinue), Text = "Continue", AutoSize = true, Visible = false };
            BtnOtherOptions = new Button { Name = nameof(BtnOtherOptions), AutoSize = true };
            BtnActions = new Button { Name = nameof(BtnActions), Text = "Actions", AutoSize = true };
            BtnExportToExcel = new Button { Name = nameof(BtnExportToExcel), Text = "Export to Excel", AutoSize = true, Visible = false };
            Progres = new ProgressBar { Name = nameof(Progres), Width = 120, Visible = false };
            Waiting = new Label { Name = nameof(Waiting), AutoSize = true, Visible = false };
            LogList = new ListBox { Name = nameof(LogList), Dock = DockStyle.Bottom, Height = 130 };
            Browser = new Browser { Name = nameof(Browser), Dock = DockStyle.Fill };
            Result = new Result { Name = nameof(Result), Dock = DockStyle.Fill };
            TimerWaiting = new Timer(components) { Interval = 1000 };
            timerSaveSetting = new Timer(components) { Interval = 60000 };
            timerSaveToDb = new Timer(components);

            var top = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 36 };
            top.Controls.AddRange(new Control[] { Category, LimitResults, SaveToList, BtnAddList, BtnRefreshList, BtnProses, BtnContinue, BtnOtherOptions, BtnActions, BtnExportToExcel, Progres, Waiting });
            var split = new SplitContainer { Size = new Size(1000, 470), SplitterDistance = 400, Dock = DockStyle.Fill };
            split.Panel1.Controls.Add(Browser);
            split.Panel2.Controls.Add(Result);

            ClientSize = new Size(1000, 640);
            Text = "RinkaLt";
            Controls.Add(split);
            Controls.Add(LogList);
            Controls.Add(top);

            Load += FrmRinkaLt_Load;
            BtnProses.Click += BtnProses_Click;
            BtnOtherOptions.Click += BtnOtherOptions_Click;
            TimerWaiting.Tick += TimerWaiting_Tick;
            timerSaveSetting.Tick += timerSaveSetting_Tick;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
