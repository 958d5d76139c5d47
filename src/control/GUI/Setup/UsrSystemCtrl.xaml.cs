/*
 * Lets the user view and change system display settings kept in the registry, tracks which of them
 * differ from the saved values, and writes back only those. When the control becomes visible, each
 * value is read, copied into a ChgBefore snapshot field and pushed into its radio buttons or combo
 * box. The selection handlers then compare the on-screen choice with that snapshot and raise or
 * lower one change flag per setting. Submit saves each flagged setting, moves its snapshot, clears
 * its flag and raises MySetRegistMes; reset puts the snapshots back on screen. A separate button
 * downloads fifteen resource assemblies over FTP and swaps them in, keeping .bak copies to roll
 * back if it fails.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using System.Threading;
using System.Net;

using CALRIVEX.Lib.RegistryAccess;
using CALRIVEX.Lib.Common;
using OperationLog = CALRIVEX.Lib.OperationLog;

namespace CALRIVEX.control.GUI.Setup
{
    /// <summary>
    /// UsrSystemCtrl.xaml の相互作用ロジック
    /// </summary>
    public partial class UsrSystemCtrl : UserControl
    {
        // ダウンロード
        // プロダクト名を決める
        private const string RESPATH = @"en-GB\";           // リソースファイルPath
        /// <summary>
        /// There are fifteen resource assembly names. Each is fetched under the same name from
        /// FTPPATH and stored under RESPATH. The same list is repeated in the rollback loop of
        /// btnDownload_Click, so adding a resource means adding it to the path building, the
        /// delete, download and swap steps, and that loop.
        /// </summary>
        private const string MAINRES = "ASM970Controller.resources.dll";                // 共通部分    
        private const string PBRES = "ASM970Ctrl_PBPanel.resources.dll";       // 再生パネル
        private const string RPRES = "ASM970Ctrl_RPanel.resources.dll";       // 印刷パネル
        private const string SPRES = "ASM970Ctrl_SPanel.resources.dll";       // システムパネル
        private const string SRRES = "ASM970Ctrl_SRPanel.resources.dll";        // 人物検索パネル
        private const string SETRES = "Ctrl_Setup.resources.dll";          // セットアップパネル
        private const string MONRES = "CALRIVEX.monitor.resources.dll";         // カメラ画像のウインドウ
        private const string ARRES = "ASM970Ctrl_ARPanel.resources.dll";      // アラームパネル
        private const string CPRES = "ASM970Ctrl_CPanel.resources.dll";       // カメラパネル
        private const string IPRES = "ASM970Ctrl_IPanel.resources.dll";       // Iパネル
        private const string LPRES = "ASM970Ctrl_LPanel.resources.dll";       // ログパネル
        private const string IMGRES = "CALRIVEX.monitor.ImageWindow.resources.dll";   // カメラ画像
        private const string FIRERES = "ASM970Ctrl_FRPanel.resources.dll";     // ロード･セーブパネル
        private const string FACERES = "CALRIVEX.control.GUI.FMPanel.FaceMatching.resources.dll";     // 顔照合ダイアログ
        private const string FACEREGRES = "PersonRegist.resources.dll";  // 顔照合登録

        /// <summary>
        /// These are the suffixes for the copy kept during a swap (.bak) and for the freshly
        /// downloaded file (.new). Existing files with these names are deleted before each download
        /// run.
        /// </summary>
        private const string BAK = ".bak";
        private const string NEW = ".new";

        /// <summary>
        /// Each download URL is built as FTP + server value + FTPPATH + resource file name.
        /// </summary>
        private const string FTP = "ftp://";
        private const string FTPPATH = "/updates/calrivex_custom/";

        /// <summary>
        /// RegistryAccess クラスの宣言
        /// </summary>
        private ClsRegAccess lRegAccess;

        /// <summary>
        /// There is one flag per setting. It is true while the on-screen choice differs from the
        /// snapshot. The selection handlers raise and lower it, the opeReg methods clear it after
        /// saving, and SysResetClick clears it after restoring.
        /// </summary>
        private bool _blnChgDayFormatFlg;
        private bool _blnChgTimeFormatFlg;
        private bool _blnChgLanguageFlg;
        private bool _blnChgMonitorFlg;
        private bool _blnChgDownloadFlg;
        private bool _blnChgFtpIntervalFlg;
        private bool _blnChgMonitorTreeFlg;
        private bool _blnChgCameraTreeFlg;


        /// <summary>
        /// These snapshots hold the value last read from or written to the registry, in the
        /// registry's numbering. The exception is ChgBeforeLanguge, which holds the combo index (2
        /// where the registry holds 3). Handlers compare against them, and SysResetClick restores
        /// the controls from them.
        /// </summary>
        private int ChgBeforeDayFormat;  
        private int ChgBeforeTimeFormat; 
        private int ChgBeforeLanguge;    
        private int ChgBeforeMonitor;    
        private int ChgBeforeDownload;
        private int ChgBeforeMonitorTree;
        private int ChgBeforeCameraTree;
        private int ChgBeforeFtpInterval;


        /// <summary>
        /// These public wrappers let the hosting page read or force each change flag. They touch
        /// only the backing field and do not change any control or the registry.
        /// </summary>
        public bool blnChgDayFormatFlg
        {
            get
            {
                return _blnChgDayFormatFlg;
            }
            set
            {
                _blnChgDayFormatFlg = value;
            }
        }
        public bool blnChgTimeFormatFlg
        {
            get
            {
                return _blnChgTimeFormatFlg;
            }
            set
            {
                _blnChgTimeFormatFlg = value;
            }
        }
        public bool blnChgLanguageFlg
        {
            get
            {
                return _blnChgLanguageFlg;
            }
            set
            {
                _blnChgLanguageFlg = value;
            }
        }
        public bool blnChgMonitorFlg
        {
            get
            {
                return _blnChgMonitorFlg;
            }
            set
            {
                _blnChgMonitorFlg = value;
            }
        }
        public bool blnChgDownloadFlg
        {
            get
            {
                return _blnChgDownloadFlg;
            }
            set
            {
                _blnChgDownloadFlg = value;
            }
        }

        public bool blnChgFtpIntervalFlg
        {
            get
            {
                return _blnChgFtpIntervalFlg;
            }
            set
            {
                _blnChgFtpIntervalFlg = value;
            }
        }


        public bool blnChgMonitorTreeFlg
        {
            get
            {
                return _blnChgMonitorTreeFlg;
            }
            set
            {
                _blnChgMonitorTreeFlg = value;
            }
        }
        public bool blnChgCameraTreeFlg
        {
            get
            {
                return _blnChgCameraTreeFlg;
            }
            set
            {
                _blnChgCameraTreeFlg = value;
            }
        }
        /// <summary>
        /// Reading returns true when any of the eight settings is pending. Assigning sets all eight
        /// flags at once; for example, false drops every pending change without touching the
        /// controls, the snapshots or the registry.
        /// </summary>
        public bool blnAllChgFlg 
        {
            get
            {
                return _blnChgDayFormatFlg || _blnChgTimeFormatFlg || _blnChgLanguageFlg || _blnChgMonitorFlg || _blnChgDownloadFlg || _blnChgMonitorTreeFlg || _blnChgCameraTreeFlg || _blnChgFtpIntervalFlg;
            }
            set
            {
                _blnChgDayFormatFlg = value;
                _blnChgTimeFormatFlg = value;
                _blnChgLanguageFlg = value;
                _blnChgMonitorFlg = value;
                _blnChgDownloadFlg = value;
                _blnChgMonitorTreeFlg = value;
                _blnChgCameraTreeFlg = value;
                _blnChgFtpIntervalFlg = value;
            }
        }
        
        
        /// <summary>
        /// ユーザーＩＤの設定
        /// </summary>
        public int UserID { get; set; }

        //　言語を切り替えたときにメインウィンドウに伝えるためのイベント作成
        public event EventHandler<RecvArg> MySetRegistMes;

        /// <summary>
        /// コンストラクタ初期化
        /// </summary>
        public UsrSystemCtrl()
        {
            //　行コンポーネント初期化
            InitializeComponent();
            // レジストリアクセス クラスをインスタンス化
            lRegAccess = new ClsRegAccess();

            // All settings start as unchanged. The snapshots keep their default 0 until
            // UserControl_IsVisibleChanged first fills them.
            _blnChgDayFormatFlg = false;
            _blnChgTimeFormatFlg = false;
            _blnChgLanguageFlg = false;
            _blnChgMonitorFlg = false;
            _blnChgDownloadFlg = false;
            _blnChgMonitorTreeFlg = false;
            _blnChgCameraTreeFlg = false;
            _blnChgFtpIntervalFlg = false;
        }

        /// <summary>
        /// Saves the pending settings one after another. Each opeReg method returns without doing
        /// anything when its flag is false, so calling this with nothing changed writes nothing and
        /// raises no event.
        /// </summary>
        public void opeRegData()
        {
            opeRegDayFormat();
            opeRegTimeFormat();
            opeRegLanguage();
            opeRegMonitor();
            opeRegDownload();
            // The tree log entry is written here, before opeRegMonitorTree and opeRegCameraTree
            // run, because those two methods clear the flags this check reads. Any exception from
            // the FTP interval save or the log call is swallowed, so the two tree settings below
            // are still saved.
            try
            {
                opeRegFtpInterval();

                if (_blnChgMonitorTreeFlg || _blnChgCameraTreeFlg)
                {
                    OperationLog.clsCtrlOpeLog.Setup.System.Write(OperationLog.clsCtrlOpeLog.Setup.System.OpeType.SYSTEM_Change_Tree_Display);
                }
            }
            catch
            { }
            // When a tree flag is false, its method returns without writing.
            opeRegMonitorTree();
            opeRegCameraTree();

        }

        /// <summary>
        /// Turns the checked day-format button into a number from 0 to 4, writes it under "Day
        /// Format", moves the snapshot, clears the flag, writes an operation log entry and raises
        /// MySetRegistMes with the value name.
        /// </summary>
        private void opeRegDayFormat()
        {         
            //　チェックボタンの値を格納用変数に代入
            int lDayFormat = 0;

            if (_blnChgDayFormatFlg)
            {
                //　チェックボタンの値を格納用変数に代入
                if (rdBtn_DayFormat_2.IsChecked == true)
                {
                    // Buttons 2 to 5 give 1 to 4. Button 1, or no checked button, keeps the
                    // initial 0, the same numbering chgDayFormat reads back.
                    lDayFormat = 1;
                }
                else if (rdBtn_DayFormat_3.IsChecked == true)
                {
                    lDayFormat = 2;
                }
                else if (rdBtn_DayFormat_4.IsChecked == true)
                {
                    lDayFormat = 3;
                }
                else if(rdBtn_DayFormat_5.IsChecked == true)
                {
                    lDayFormat = 4;
                }

                //　レジストリにセット
                lRegAccess.setRegData(@"SOFTWARE\Lorvolin\CALRIVEX\System", "Day Format", lDayFormat);
                // Moving the snapshot to the written value means that picking this value again in
                // rdBtn_DayFormat_Checked counts as unchanged.
                ChgBeforeDayFormat = lDayFormat;
                _blnChgDayFormatFlg = false;

                // A failure while logging is swallowed, so the event below is still raised.
                try
                {
                    OperationLog.clsCtrlOpeLog.Setup.System.Write(OperationLog.clsCtrlOpeLog.Setup.System.OpeType.SYSTEM_Day_Format);
                }
                catch
                { }

                //　共通ユーザーコントロールを有効にする為の記述
                if (MySetRegistMes != null)
                {
                    // The argument carries the registry value name, so a listener can tell which
                    // setting was just saved.
                    MySetRegistMes(this, new RecvArg(new EventArgs(), "Day Format"));
                }
            }

        }

        private void opeRegTimeFormat()
        {
            //　チェックボタンの値を格納用変数に代入
            int lTimeFormat = 0;

            // Only two values exist: 1 when the 12-hour button is checked, and 0 for anything
            // else, which chgTimeFormat shows as 24-hour.
            if (_blnChgTimeFormatFlg)
            {
                //　チェックボタンの値を格納用変数に代入
                if (rdBtn_TimeFormat_12h.IsChecked == true)
                {
                    lTimeFormat = 1;
                }

                //　レジストリにセット
                lRegAccess.setRegData(@"SOFTWARE\Lorvolin\CALRIVEX\System", "Time Format", lTimeFormat);
                ChgBeforeTimeFormat = lTimeFormat;
                _blnChgTimeFormatFlg = false;

                try
                {
                    OperationLog.clsCtrlOpeLog.Setup.System.Write(OperationLog.clsCtrlOpeLog.Setup.System.OpeType.SYSTEM_Time_Format);
                }
                catch
                { }

                //　共通ユーザーコントロールを有効にする為の記述
                if (MySetRegistMes != null)
                {
                    MySetRegistMes(this, new RecvArg(new EventArgs(), "Time Format"));
                }
            }
        }

        private void opeRegLanguage()
        {
            // コンボボックスの値を格納用変数に代入
            int lLanguage = 0;

            // The combo index is written as it stands, except index 2, which is written as 3.
            // Example: selecting index 2 writes 3, while the snapshot keeps 2.
            if (_blnChgLanguageFlg)
            {
                //　コンボボックスの値を格納用変数に代入
                lLanguage = cmbLanguage.SelectedIndex;

                //　「日本語」を選択した場合
                if (lLanguage == 2)
                {
                    //　値を3に変更
                    lLanguage = 3;
                }

                //　レジストリにセット
                lRegAccess.setRegData(@"SOFTWARE\Lorvolin\CALRIVEX\System", "Language", lLanguage);
                // The snapshot keeps the combo index, not the written value, because
                // cmbLanguage_SelectionChanged and SysResetClick work with SelectedIndex.
                ChgBeforeLanguge = cmbLanguage.SelectedIndex;
                _blnChgLanguageFlg = false;

                try
                {
                    OperationLog.clsCtrlOpeLog.Setup.System.Write(OperationLog.clsCtrlOpeLog.Setup.System.OpeType.SYSTEM_Language);
                }
                catch
                { }

                //　共通ユーザーコントロールを有効にする為の記述
                if (MySetRegistMes != null)
                {
                    MySetRegistMes(this, new RecvArg(new EventArgs(), "Language"));
                }
            }            
        }

        private void opeRegMonitor()
        {
            int lMonitor = 1;

            // The value is the combo's displayed text parsed as an integer, so every item's text
            // must be numeric or int.Parse throws. Such an exception would leave the day, time and
            // language settings already saved and skip the rest.
            if (_blnChgMonitorFlg)
            {
                //　コンボボックスの値を格納用変数に代入
                lMonitor = int.Parse(cmbLocalMonitorScreen.Text);

                //　レジストリにセット
                lRegAccess.setRegData(@"SOFTWARE\Lorvolin\CALRIVEX\System", "Monitor Enabled", lMonitor);
                ChgBeforeMonitor = lMonitor;
                _blnChgMonitorFlg = false;
                try
                {
                    OperationLog.clsCtrlOpeLog.Setup.System.Write(OperationLog.clsCtrlOpeLog.Setup.System.OpeType.SYSTEM_Monitor_Screen);
                }
                catch
                { }

                //　共通ユーザーコントロールを有効にする為の記述
                if (MySetRegistMes != null)
                {
                    MySetRegistMes(this, new RecvArg(new EventArgs(), "Monitor Enabled"));
                }
            }
        }

        private void opeRegDownload()
        {
            // コンボボックスの値を格納用変数に代入
            int lDownload = 0;

            if (_blnChgDownloadFlg)
            {
                //　コンボボックスの値を格納用変数に代入
                lDownload = int.Parse(cmbDownload.Text);

                //　レジストリにセット
                lRegAccess.setRegData(@"SOFTWARE\Lorvolin\CALRIVEX\System", "Download", lDownload);
                ChgBeforeDownload = lDownload;
                _blnChgDownloadFlg = false;

                try
                {
                    OperationLog.clsCtrlOpeLog.Setup.System.Write(OperationLog.clsCtrlOpeLog.Setup.System.OpeType.SYSTEM_Downloads_Time);
                }
                catch
                { }

                //　共通ユーザーコントロールを有効にする為の記述
                if (MySetRegistMes != null)
                {
                    MySetRegistMes(this, new RecvArg(new EventArgs(), "Download"));
                }
            }
        }

        private void opeRegFtpInterval()
        {
            // コンボボックスの値を格納用変数に代入
            int lFtpInterval = 0;

            // The stored number comes from the selected item's Tag rather than its visible text,
            // so the label shown to the user can differ from the number written. The Tag must
            // parse as an integer.
            if (_blnChgFtpIntervalFlg)
            {
                //　コンボボックスの値を格納用変数に代入
                string tag = ((ComboBoxItem)cmbFtp.SelectedItem).Tag.ToString();
                lFtpInterval = int.Parse(tag);

                //　レジストリにセット
                lRegAccess.setRegData(@"SOFTWARE\Lorvolin\CALRIVEX\System", "FtpInterval", lFtpInterval);
                ChgBeforeFtpInterval = lFtpInterval;
                _blnChgFtpIntervalFlg = false;

                //　共通ユーザーコントロールを有効にする為の記述
                if (MySetRegistMes != null)
                {
                    MySetRegistMes(this, new RecvArg(new EventArgs(), "FtpInterval"));
                }
            }
        }

        private void opeRegMonitorTree()
        {
            //　チェックボタンの値を格納用変数に代入
            int lMonitorTreeStyle = 0;

            //　ツリーの表示方法に変更があったとき
            if (_blnChgMonitorTreeFlg)
            {
                //　チェックボタンの値を格納用変数に代入
                if (rdMonIDSort.IsChecked == true)
                {
                    // 1 when ID sort is checked, otherwise 0, which chgMonitorTree shows as device
                    // sort.
                    lMonitorTreeStyle = 1;
                }

                //　レジストリにセット
                lRegAccess.setRegData(@"SOFTWARE\Lorvolin\CALRIVEX\System", "MonitorTree Style", lMonitorTreeStyle);
                ChgBeforeMonitorTree = lMonitorTreeStyle;
                _blnChgMonitorTreeFlg = false;

                //　共通ユーザーコントロールを有効にする為の記述
                if (MySetRegistMes != null)
                {
                    MySetRegistMes(this, new RecvArg(new EventArgs(), "MonitorTree Style"));
                }
            }
        }
        private void opeRegCameraTree()
        {
            //　チェックボタンの値を格納用変数に代入
            int lCameraTreeStyle = 0;

            // 0 means group sort, 1 ID sort and 2 title sort. The value name is spelled
            // "CamereTree Style", and UserControl_IsVisibleChanged reads it with the same
            // spelling, so both must change together.
            if (_blnChgCameraTreeFlg)
            {
                //　チェックボタンの値を格納用変数に代入
                if (rdCamIDSort.IsChecked == true)
                {
                    lCameraTreeStyle = 1;
                }
                else if (rdCamTitleSort.IsChecked == true)
                {
                    lCameraTreeStyle = 2;
                }

                //　レジストリにセット
                lRegAccess.setRegData(@"SOFTWARE\Lorvolin\CALRIVEX\System", "CamereTree Style", lCameraTreeStyle);
                ChgBeforeCameraTree = lCameraTreeStyle;
                _blnChgCameraTreeFlg = false;

                //　共通ユーザーコントロールを有効にする為の記述
                if (MySetRegistMes != null)
                {
                    MySetRegistMes(this, new RecvArg(new EventArgs(), "CamereTree Style"));
                }

            }
        }

        /// <summary>
        /// lblDownloadの非表示
        /// </summary>
        public void hideLableDownload()
        {
            // Hides the label that btnDownload_Click shows after a completed swap and hides again
            // on failure.
            lblDownload.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// 日付の表示方法の表示を切替える
        /// </summary>
        /// <param name="Format"></param>
        private void chgDayFormat(int Format)
        {
            // Checks the button for a stored value from 0 to 4; any other value leaves the current
            // selection as it is. Setting IsChecked raises rdBtn_DayFormat_Checked, which compares
            // the value against the snapshot.
            switch (Format)
            {
                case 0:
                    rdBtn_DayFormat_1.IsChecked = true;
                    break;
                case 1:
                    rdBtn_DayFormat_2.IsChecked = true;
                    break;
                case 2:
                    rdBtn_DayFormat_3.IsChecked = true;
                    break;
                case 3:
                    rdBtn_DayFormat_4.IsChecked = true;
                    break;
                case 4:
                    rdBtn_DayFormat_5.IsChecked = true;
                    break;
            }
        }


        /// <summary>
        /// 時刻の表示方法を切替える
        /// </summary>
        /// <param name="Format"></param>
        private void chgTimeFormat(int Format)
        {
            // 0 checks the 24-hour button and 1 the 12-hour button; other values change nothing.
            switch (Format)
            {
                case 0:
                    rdBtn_TimeFormat_24h.IsChecked = true;
                    break;
                case 1:
                    rdBtn_TimeFormat_12h.IsChecked = true;
                    break;
            }
        }
        /// <summary>
        /// モニターツリーの表示方法を切替える
        /// </summary>
        /// <param name="Format"></param>
        private void chgMonitorTree(int Format)
        {
            // 0 checks device sort and 1 ID sort; setting IsChecked runs MonitorTree_Checked.
            switch (Format)
            {
                case 0:
                    rdMonDeviceSort.IsChecked = true;
                    break;
                case 1:
                    rdMonIDSort.IsChecked = true;
                    break;
            }
        }

        /// <summary>
        /// カメラツリーの表示方法を切替える
        /// </summary>
        /// <param name="Format"></param>
        private void chgCameraTree(int Format)
        {
            // 0 checks group sort, 1 ID sort and 2 title sort; setting IsChecked runs
            // CameraTree_Checked.
            switch (Format)
            {
                case 0:
                    rdCamGroupSort.IsChecked = true;
                    break;
                case 1:
                    rdCamIDSort.IsChecked = true;
                    break;
                case 2:
                    rdCamTitleSort.IsChecked = true;
                    break;
            }
        }

        /// <summary>
        /// ユーザーコントロールの表示状態変更時のイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            //　日付の表示方法格納用変数
            int lDayFormat = 0;
            //　時刻の表示方法格納用変数
            int lTimeFormat = 0;

            // These are the starting values before the registry reads. lMonitor 1 and lDownload 30
            // are the same numbers the opeChk methods fall back to.
            int lLanguage = 0;
            int lMonitor = 1;
            int lDownload = 30;
            int lMonitorTreeStyle = 0;
            int lCameraTreeStyle = 0;

            //　ユーザーコントロールが表示されたとき
            if (this.IsVisible)
            {
                //　日付の表示方法を取得
                lDayFormat = lRegAccess.getRegData(@"SOFTWARE\Lorvolin\CALRIVEX\System", "Day Format", 0, 0, 4);
                // The snapshot is set before the buttons are changed. That way the Checked handler
                // fired by chgDayFormat sees the new choice equal to the snapshot and leaves the
                // change flag false. Reversing these two steps would mark the setting as changed
                // every time the page is shown.
                ChgBeforeDayFormat = lDayFormat;
                //　日付の表示方法の表示を切替える
                chgDayFormat(lDayFormat);

                //　時刻の表示方法を取得
                lTimeFormat = lRegAccess.getRegData(@"SOFTWARE\Lorvolin\CALRIVEX\System", "Time Format", 0, 0, 1);
                // This uses the same order as the day format: snapshot first, then the buttons.
                ChgBeforeTimeFormat = lTimeFormat;
                //　時刻の表示方法を切替える
                chgTimeFormat(lTimeFormat);

                //　言語を取得
                lLanguage = lRegAccess.getRegData(@"SOFTWARE\Lorvolin\CALRIVEX\System", "Language", 0, 0, 3);

                //　日本語ダウンロードが必要な場合
                if (lLanguage == 3)
                {
                    // A stored 3 is shown as combo index 2 and reveals the download button.
                    // Setting SelectedIndex below also runs cmbLanguage_SelectionChanged, which
                    // sets the button's visibility again from the index.
                    lLanguage = 2;
                    //　日本語ダウンロードボタン表示
                    btnDownload.Visibility = Visibility.Visible;
                }
                // The snapshot is set before SelectedIndex, for the same reason as the day format,
                // so the handler leaves the language flag false.
                ChgBeforeLanguge = lLanguage;
                cmbLanguage.SelectedIndex = lLanguage;

                // A stored value with no matching item is replaced by 1 through
                // opeChkCmbLocalMonitorScreenItem before it becomes the snapshot.
                lMonitor = lRegAccess.getRegData(@"SOFTWARE\Lorvolin\CALRIVEX\System", "Monitor Enabled", 1, 0, 4);
                lMonitor = opeChkCmbLocalMonitorScreenItem(lMonitor);

                ChgBeforeMonitor = lMonitor;

                // Finds the first item whose text equals the value, and selects item 0 when none
                // does. Example: value 2 with items "1", "2" gives idx 1. Because the snapshot was
                // set first, the SelectionChanged handler sees no change.
                int idx = 0;
                for (var i = 0; i < cmbLocalMonitorScreen.Items.Count; i++)
                {
                    var Item = ((ComboBoxItem)cmbLocalMonitorScreen.Items[i]);
                    string lMonitor2 = Item.Content.ToString();
                    if (lMonitor2.Equals(lMonitor.ToString()))
                    {
                        idx = i;
                        break;
                    }
                }
                cmbLocalMonitorScreen.SelectedIndex = idx;


                // A stored value with no matching item falls back to 30 through
                // opeChkCmbDownloadItem before it becomes the snapshot.
                lDownload = lRegAccess.getRegData(@"SOFTWARE\Lorvolin\CALRIVEX\System", "Download", 30, 5, 30);
                lDownload = opeChkCmbDownloadItem(lDownload);

                ChgBeforeDownload = lDownload;
                // idx is reused from the monitor search, so it is reset to 0 as the fallback
                // selection.
                idx = 0;
                for (var i = 0; i < cmbDownload.Items.Count; i++)
                {
                    var Item = ((ComboBoxItem)cmbDownload.Items[i]);
                    string lDownload2 = Item.Content.ToString();
                    if (lDownload2.Equals(lDownload.ToString()))
                    {
                        idx = i;
                        break;
                    }
                }
                cmbDownload.SelectedIndex = idx;

                //FTP保存時間
                int ftpInterval = lRegAccess.getRegData(@"SOFTWARE\Lorvolin\CALRIVEX\System", "FtpInterval", 60, 10, 720);
                // A stored interval with no matching Tag falls back to 60 before it becomes the
                // snapshot.
                ftpInterval = opeChkCmbFtpIntervalItem(ftpInterval);
                ChgBeforeFtpInterval = ftpInterval;


                // Matching is done on Tag here, the same field cmbFtp_SelectionChanged and
                // opeRegFtpInterval use.
                idx = 0;
                for (var i = 0; i < cmbFtp.Items.Count; i++)
                {
                    var Item = ((ComboBoxItem)cmbFtp.Items[i]);
                    string lftp = Item.Tag.ToString();
                    if (lftp.Equals(ftpInterval.ToString()))
                    {
                        idx = i;
                        break;
                    }
                }
                cmbFtp.SelectedIndex = idx;



                // The snapshot is set before chgMonitorTree so MonitorTree_Checked computes the
                // flag as false.
                lMonitorTreeStyle = lRegAccess.getRegData(@"SOFTWARE\Lorvolin\CALRIVEX\System", "MonitorTree Style", 0, 0, 1);
                ChgBeforeMonitorTree = lMonitorTreeStyle;
                //　モニターツリーの表示方法を切替える
                chgMonitorTree(lMonitorTreeStyle);

                // The value name's spelling must match the one used in opeRegCameraTree; the
                // snapshot again comes before the buttons.
                lCameraTreeStyle = lRegAccess.getRegData(@"SOFTWARE\Lorvolin\CALRIVEX\System", "CamereTree Style", 0, 0, 2);
                ChgBeforeCameraTree = lCameraTreeStyle;
                //　カメラツリーの表示方法を切替える
                chgCameraTree(lCameraTreeStyle);

            }
        }

        /// <summary>
        /// サブミットボタンクリック処理
        /// </summary>
        public void SysSubmitClick()
        {
            
            // Submit goes only through opeRegData, so only settings whose flag is raised are
            // written and announced.
            opeRegData();

        }

        /// <summary>
        /// リセットボタンクリック処理
        /// </summary>
        public void SysResetClick()
        {
            // Restores each flagged setting from its snapshot. Setting a control raises its change
            // handler, which sees the snapshot value again; the explicit clear that follows makes
            // the flag false regardless.
            if (_blnChgDayFormatFlg)
            {
                chgDayFormat(ChgBeforeDayFormat);
                _blnChgDayFormatFlg = false;
            }
            if (_blnChgTimeFormatFlg)
            {
                chgTimeFormat(ChgBeforeTimeFormat);
                _blnChgTimeFormatFlg = false;
            }
            if (_blnChgLanguageFlg)
            {
                cmbLanguage.SelectedIndex = ChgBeforeLanguge;
                _blnChgLanguageFlg = false;
            }
            // The monitor and download flags are not cleared in this method. Moving SelectedIndex
            // back to the snapshot item makes their SelectionChanged handlers clear them when that
            // item's text equals the snapshot.
            if (_blnChgMonitorFlg)
            {

                int idx = 0;
                for (var i = 0; i < cmbLocalMonitorScreen.Items.Count; i++)
                {
                    var Item = ((ComboBoxItem)cmbLocalMonitorScreen.Items[i]);
                    string lMonitor = Item.Content.ToString();
                    if (lMonitor.Equals(ChgBeforeMonitor.ToString()))
                    {
                        idx = i;
                        break;
                    }
                }
                // If no item matches the snapshot, item 0 is selected instead.
                cmbLocalMonitorScreen.SelectedIndex = idx;
            }
            if (_blnChgDownloadFlg)
            {
                int idx = 0;
                for (var i = 0; i < cmbDownload.Items.Count; i++)
                {
                    var Item = ((ComboBoxItem)cmbDownload.Items[i]);
                    string lDownload = Item.Content.ToString();
                    if (lDownload.Equals(ChgBeforeDownload.ToString()))
                    {
                        idx = i;
                        break;
                    }
                }
                // This uses the same search as the monitor: match on item text, with item 0 as the
                // fallback.
                cmbDownload.SelectedIndex = idx;
            }
            if (_blnChgMonitorTreeFlg)
            {
                chgMonitorTree(ChgBeforeMonitorTree);
                _blnChgMonitorTreeFlg = false;
            }
            if (_blnChgCameraTreeFlg)
            {
                chgCameraTree(ChgBeforeCameraTree);
                _blnChgCameraTreeFlg = false;
            }

            // The FTP interval is matched on Tag, as when the page is shown.
            if (_blnChgFtpIntervalFlg)
            {
                int idx = 0;
                for (var i = 0; i < cmbFtp.Items.Count; i++)
                {
                    var Item = ((ComboBoxItem)cmbFtp.Items[i]);
                    string lftp = Item.Tag.ToString();
                    if (lftp.Equals(ChgBeforeFtpInterval.ToString()))
                    {
                        idx = i;
                        break;
                    }
                }
                cmbFtp.SelectedIndex = idx;
                _blnChgFtpIntervalFlg = false;

            }

        }

        /// <summary>
        /// 日付の表示方法のラジオボタン選択変更処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rdBtn_DayFormat_Checked(object sender, RoutedEventArgs e)
        {
            // Button 1 leaves nSelIndex at 0, and buttons 2 to 5 give 1 to 4, the numbering
            // opeRegDayFormat writes. The flag goes up when it was down and the choice differs
            // from the snapshot, and goes down when it was up and the choice equals it. Example:
            // snapshot 2, choose button 5 (4) and the flag turns true; choose button 3 (2) and it
            // turns false.
            int nSelIndex = 0;

            //　送信者を取得する
            RadioButton lBtn = sender as RadioButton;

            if (lBtn.Equals(rdBtn_DayFormat_2))
            {
                //　「1」を代入
                nSelIndex = 1;
            }
            else if (lBtn.Equals(rdBtn_DayFormat_3))
            {
                //　「2」を代入
                nSelIndex = 2;
            }
            else if (lBtn.Equals(rdBtn_DayFormat_4))
            {
                //　「3」を代入
                nSelIndex = 3;
            }
            else if (lBtn.Equals(rdBtn_DayFormat_5))
            {
                //　「4」を代入
                nSelIndex = 4;
            }

            //　フラグがfalseで選択したオブジェクトがTAblに記録されているオブジェクトと違う場合
            if (_blnChgDayFormatFlg == false &&
                ChgBeforeDayFormat != nSelIndex)
            {
                //　フラグをtrueにする
                _blnChgDayFormatFlg = true;
            }
            //　フラグがtrueで選択したオブジェクトがTAblに記録されているオブジェクトと一緒の場合
            else if (_blnChgDayFormatFlg == true &&
                ChgBeforeDayFormat == nSelIndex)
            {
                //　フラグをfalseにする
                _blnChgDayFormatFlg = false;
            }
        }

        /// <summary>
        /// 時刻の表示方法のラジオボタン選択変更処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rdBtn_TimeFormat_Checked(object sender, RoutedEventArgs e)
        {
            // 12-hour gives 1 and 24-hour stays 0. The flag follows the same up/down rule against
            // ChgBeforeTimeFormat as the day format.
            int nSelIndex = 0;

            //　送信者を取得する
            RadioButton lBtn = sender as RadioButton;

            //　選択したオブジェクトが「12h」の場合
            if (lBtn.Equals(rdBtn_TimeFormat_12h))
            {
                //　「1」を代入
                nSelIndex = 1;
            }

            //　フラグがfalseで選択したオブジェクトがTAblに記録されているオブジェクトと違う場合
            if (_blnChgTimeFormatFlg == false &&
                ChgBeforeTimeFormat != nSelIndex)
            {
                //　フラグをtrueにする
                _blnChgTimeFormatFlg = true;
            }
            //　フラグがtrueで選択したオブジェクトがTAblに記録されているオブジェクトと一緒の場合
            else if (_blnChgTimeFormatFlg == true &&
                ChgBeforeTimeFormat == nSelIndex)
            {
                //　フラグをfalseにする
                _blnChgTimeFormatFlg = false;
            }

        }

        /// <summary>
        /// 言語コンボボックス選択変更処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbLanguage_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            //　送信者を取得する
            ComboBox lCombo = sender as ComboBox;

            // Only a ComboBox sender is handled. The flag then follows SelectedIndex against the
            // snapshot index, using the same up/down rule as the radio buttons.
            if (lCombo == null)
            {
                return;
            }

            //　フラグがfalseで選択したオブジェクトがTAblに記録されているオブジェクトと違う場合
            if (_blnChgLanguageFlg == false &&
                ChgBeforeLanguge != lCombo.SelectedIndex)
            {
                //　フラグをtrueにする
                _blnChgLanguageFlg = true;
            }
            //　フラグがtrueで選択したオブジェクトがTAblに記録されているオブジェクトと一緒の場合
            else if (_blnChgLanguageFlg == true &&
                ChgBeforeLanguge == lCombo.SelectedIndex)
            {
                //　フラグをfalseにする
                _blnChgLanguageFlg = false;
            }

            // Index 2 is the entry written to the registry as 3. Selecting it shows the download
            // button, and any other index hides it, so the button appears only while that entry is
            // chosen.
            if (lCombo.SelectedIndex == 2)
            {
                //　日本語ダウンロードボタン表示
                btnDownload.Visibility = Visibility.Visible;
            }
            else
            {
                //　日本語ダウンロードボタン非表示
                btnDownload.Visibility = Visibility.Hidden;
            }

        }

        /// <summary>
        /// モニターコンボボックス選択変更処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbLocalMonitorScreen_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            //　送信者を取得する
            ComboBox lCombo = sender as ComboBox;

            if (lCombo == null)
            {
                return;
            }
            // The selected item's text is parsed as an integer and compared with the snapshot, the
            // same number opeRegMonitor would write. Example: snapshot 1, select "2" and the flag
            // turns true; select "1" again and it turns false.
            var lBoxItem = (ComboBoxItem)(lCombo.SelectedItem);
            String lMonitor = lBoxItem.Content.ToString();

            //　フラグがfalseで選択したオブジェクトがTAblに記録されているオブジェクトと違う場合
            if (_blnChgMonitorFlg == false &&
                ChgBeforeMonitor != int.Parse(lMonitor))
            {
                //　フラグをtrueにする
                _blnChgMonitorFlg = true;
            }
            //　フラグがtrueで選択したオブジェクトがTAblに記録されているオブジェクトと一緒の場合
            else if (_blnChgMonitorFlg == true &&
                ChgBeforeMonitor == int.Parse(lMonitor))
            {
                //　フラグをfalseにする
                _blnChgMonitorFlg = false;
            }
        }

        /// <summary>
        /// ダウンロードコンボボックス選択変更処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbDownload_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            //　送信者を取得する
            ComboBox lCombo = sender as ComboBox;

            if (lCombo == null)
            {
                return;
            }
            // This follows the same rule as the monitor combo, with the item text compared against
            // ChgBeforeDownload.
            var lBoxItem = (ComboBoxItem)(lCombo.SelectedItem);
            String lDownload = lBoxItem.Content.ToString();

            //　フラグがfalseで選択したオブジェクトがTAblに記録されているオブジェクトと違う場合
            if (_blnChgDownloadFlg == false &&
                ChgBeforeDownload != int.Parse(lDownload))
            {
                //　フラグをtrueにする
                _blnChgDownloadFlg = true;
            }
            //　フラグがtrueで選択したオブジェクトがTAblに記録されているオブジェクトと一緒の場合
            else if (_blnChgDownloadFlg == true &&
                ChgBeforeDownload == int.Parse(lDownload))
            {
                //　フラグをfalseにする
                _blnChgDownloadFlg = false;
            }
        }

        /// <summary>
        /// ftp保存時間コンボボックス選択変更処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbFtp_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            //　送信者を取得する
            ComboBox lCombo = sender as ComboBox;

            if (lCombo == null)
            {
                return;
            }
            // The Tag, not the visible text, is compared with the snapshot, matching what
            // opeRegFtpInterval writes.
            string ftpInterval = ((ComboBoxItem)lCombo.SelectedItem).Tag.ToString();

            //　フラグがfalseで選択したオブジェクトがTAblに記録されているオブジェクトと違う場合
            if (_blnChgFtpIntervalFlg == false &&
                ChgBeforeFtpInterval != int.Parse(ftpInterval))
            {
                //　フラグをtrueにする
                _blnChgFtpIntervalFlg = true;
            }
            //　フラグがtrueで選択したオブジェクトがTAblに記録されているオブジェクトと一緒の場合
            else if (_blnChgFtpIntervalFlg == true &&
                ChgBeforeFtpInterval == int.Parse(ftpInterval))
            {
                //　フラグをfalseにする
                _blnChgFtpIntervalFlg = false;
            }
        }


        /// <summary>
        /// モニターツリーのラジオボタン選択変更処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MonitorTree_Checked(object sender, RoutedEventArgs e)
        {
            // Here the flag is recomputed outright: it is true exactly when the checked button's
            // number differs from the snapshot. Device sort gives 0 and ID sort gives 1.
            int nSelIndex = 0;

            //　送信者を取得する
            RadioButton lBtn = sender as RadioButton;

            if (lBtn.Equals(rdMonIDSort))
            {
                nSelIndex = 1;
            }

            //　選択したオブジェクトがTAblに記録されているオブジェクトと違う場合
            if (ChgBeforeMonitorTree != nSelIndex)
            {
                //　フラグをtrueにする
                _blnChgMonitorTreeFlg = true;
            }
            else
            {
                //　フラグをfalseにする
                _blnChgMonitorTreeFlg = false;
            }
        }

        /// <summary>
        /// カメラツリーのラジオボタン選択変更処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CameraTree_Checked(object sender, RoutedEventArgs e)
        {
            // Group sort gives 0, ID sort 1 and title sort 2. The flag is true exactly when this
            // differs from ChgBeforeCameraTree.
            int nSelIndex = 0;

            //　送信者を取得する
            RadioButton lBtn = sender as RadioButton;

            if (lBtn.Equals(rdCamIDSort))
            {
                nSelIndex = 1;
            }
            else if (lBtn.Equals(rdCamTitleSort))
            {
                nSelIndex = 2;
            }

            //　選択したオブジェクトがTAblに記録されているオブジェクトと違う場合
            if (ChgBeforeCameraTree != nSelIndex)
            {
                //　フラグをtrueにする
                _blnChgCameraTreeFlg = true;
            }
            else
            {
                //　フラグをfalseにする
                _blnChgCameraTreeFlg = false;
            }
        }
        private void Startup_Checked(object sender, RoutedEventArgs e)
        { }
        /// <summary>
        /// ダウンロードの有無をチェック
        /// </summary>
        /// <param name="nDownload"></param>
        /// <returns></returns>
        private int opeChkCmbDownloadItem(int nDownload)
        {
            String lDownload;

            // Returns the value unchanged when some item's text equals it. Example: 30 with an
            // item "30" returns 30.
            for (int idx = 0; idx < cmbDownload.Items.Count; idx++)
            {
                var Item = ((ComboBoxItem)cmbDownload.Items[idx]);
                lDownload = Item.Content.ToString();
                if (lDownload.Equals(nDownload.ToString()))
                {
                    return nDownload;
                }
            }
            // When no item matches, 30 is written through setRegData under the key given here and
            // also returned, so the page shows and snapshots 30.
            lRegAccess.setRegData(@"\System", "Download", 30);
            return 30;
        }
        /// <summary>
        /// FTP保存時間の選択肢の有無をチェック
        /// </summary>
        /// <param name="ftpInterval"></param>
        /// <returns></returns>
        private int opeChkCmbFtpIntervalItem(int ftpInterval)
        {
            string lftp;

            // Matching is on Tag, the same as cmbFtp_SelectionChanged; an interval with no
            // matching Tag is replaced below.
            for (int idx = 0; idx < cmbFtp.Items.Count; idx++)
            {
                var Item = ((ComboBoxItem)cmbFtp.Items[idx]);
                lftp = Item.Tag.ToString();
                if (lftp.Equals(ftpInterval.ToString()))
                {
                    return ftpInterval;
                }
            }
            
            // With no match, 60 is written through setRegData and returned as the interval to
            // show.
            lRegAccess.setRegData(@"\System", "FtpInterval", 60);
            return 60;
        }


        /// <summary>
        /// モニター選択肢の有無をチェック
        /// </summary>
        /// <param name="nMonitor"></param>
        /// <returns></returns>
        private int opeChkCmbLocalMonitorScreenItem(int nMonitor)
        {
            string lMonitor;

            // The value is kept when some item's text equals it; otherwise 1 is written through
            // setRegData and returned.
            for (int idx = 0; idx < cmbLocalMonitorScreen.Items.Count; idx++)
            {
                var Item = ((ComboBoxItem)cmbLocalMonitorScreen.Items[idx]);
                lMonitor = Item.Content.ToString();
                if (lMonitor.Equals(nMonitor.ToString()))
                {
                    return nMonitor;
                }
            }
            lRegAccess.setRegData(@"\System", "Monitor Enabled", 1);
            return 1;
        }

        /// <summary>
        /// 日本語ファイルのダウンロード
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDownload_Click(object sender, RoutedEventArgs e)
        {
            // blnSwap becomes true just before the first rename, so the catch block rolls back
            // only once renaming has begun. A failure while deleting or downloading leaves the
            // live resource files as they were.
            bool blnSwap = false;   //ファイル入れ替え中
            // This is declared outside try so that finally can dispose it when a download throws.
            WebClient ws = null;

            try
            {
                // The server value becomes the host part of every FTP URL below.
                string svPath = lRegAccess.getRegIpData(@"SOFTWARE\Lorvolin\CALRIVEX\Server", "MainIPA");

                // For each resource, three paths are built: the live file under RESPATH, its .bak
                // copy and its .new download target. The paths are relative, so they resolve
                // against the process's current directory.
                string old_main = RESPATH + MAINRES;
                string old_main_bak = RESPATH + MAINRES + BAK;

                string new_main = RESPATH + MAINRES + NEW;

                string old_pb = RESPATH + PBRES;
                string old_pb_bak = RESPATH + PBRES + BAK;

                string new_pb = RESPATH + PBRES + NEW;

                string old_rp = RESPATH + RPRES;
                string old_rp_bak = RESPATH + RPRES + BAK;

                string new_rp = RESPATH + RPRES + NEW;

                string old_sp = RESPATH + SPRES;
                string old_sp_bak = RESPATH + SPRES + BAK;

                string new_sp = RESPATH + SPRES + NEW;

                string old_sr = RESPATH + SRRES;
                string old_sr_bak = RESPATH + SRRES + BAK;

                string new_sr = RESPATH + SRRES + NEW;

                string old_st = RESPATH + SETRES;
                string old_st_bak = RESPATH + SETRES + BAK;

                string new_st = RESPATH + SETRES + NEW;

                string old_mo = RESPATH + MONRES;
                string old_mo_bak = RESPATH + MONRES + BAK;

                string new_mo = RESPATH + MONRES + NEW;

                string old_ar = RESPATH + ARRES;
                string old_ar_bak = RESPATH + ARRES + BAK;

                string new_ar = RESPATH + ARRES + NEW;

                string old_cp = RESPATH + CPRES;
                string old_cp_bak = RESPATH + CPRES + BAK;

                string new_cp = RESPATH + CPRES + NEW;

                string old_ip = RESPATH + IPRES;
                string old_ip_bak = RESPATH + IPRES + BAK;

                string new_ip = RESPATH + IPRES + NEW;

                string old_lp = RESPATH + LPRES;
                string old_lp_bak = RESPATH + LPRES + BAK;

                string new_lp = RESPATH + LPRES + NEW;

                string old_img = RESPATH + IMGRES;
                string old_img_bak = RESPATH + IMGRES + BAK;

                string new_img = RESPATH + IMGRES + NEW;

                string old_fi = RESPATH + FIRERES;
                string old_fi_bak = RESPATH + FIRERES + BAK;

                string new_fi = RESPATH + FIRERES + NEW;

                string old_fa = RESPATH + FACERES;
                string old_fa_bak = RESPATH + FACERES + BAK;

                string new_fa = RESPATH + FACERES + NEW;

                string old_fr = RESPATH + FACEREGRES;
                string old_fr_bak = RESPATH + FACEREGRES + BAK;

                string new_fr = RESPATH + FACEREGRES + NEW;


                //新ファイルの削除
                if (File.Exists(new_main))
                {
                    // Removes any .new files already present, for example from an earlier attempt
                    // that failed while downloading.
                    File.Delete(new_main);
                }

                if (File.Exists(new_pb))
                {
                    File.Delete(new_pb);
                }
                if (File.Exists(new_rp))
                {
                    File.Delete(new_rp);
                }
                if (File.Exists(new_sp))
                {
                    File.Delete(new_sp);
                }
                if (File.Exists(new_sr))
                {
                    File.Delete(new_sr);
                }
                if (File.Exists(new_st))
                {
                    File.Delete(new_st);
                }
                if (File.Exists(new_mo))
                {
                    File.Delete(new_mo);
                }
                if (File.Exists(new_ar))
                {
                    File.Delete(new_ar);
                }
                if (File.Exists(new_cp))
                {
                    File.Delete(new_cp);
                }
                if (File.Exists(new_ip))
                {
                    File.Delete(new_ip);
                }
                if (File.Exists(new_lp))
                {
                    File.Delete(new_lp);
                }
                if (File.Exists(new_img))
                {
                    File.Delete(new_img);
                }
                if (File.Exists(new_fi))
                {
                    File.Delete(new_fi);
                }
                if (File.Exists(new_fa))
                {
                    File.Delete(new_fa);
                }
                if (File.Exists(new_fr))
                {
                    File.Delete(new_fr);
                }

                //バックアップファイルの削除
                if (File.Exists(old_main_bak))
                {
                    // Old .bak files are removed because File.Move throws when its destination
                    // already exists; a leftover .bak would stop the swap at the first rename.
                    File.Delete(old_main_bak);
                }
                if (File.Exists(old_pb_bak))
                {
                    File.Delete(old_pb_bak);
                }
                if (File.Exists(old_rp_bak))
                {
                    File.Delete(old_rp_bak);
                }
                if (File.Exists(old_sp_bak))
                {
                    File.Delete(old_sp_bak);
                }
                if (File.Exists(old_sr_bak))
                {
                    File.Delete(old_sr_bak);
                }
                if (File.Exists(old_st_bak))
                {
                    File.Delete(old_st_bak);
                }
                if (File.Exists(old_mo_bak))
                {
                    File.Delete(old_mo_bak);
                }
                if (File.Exists(old_ar_bak))
                {
                    File.Delete(old_ar_bak);
                }
                if (File.Exists(old_cp_bak))
                {
                    File.Delete(old_cp_bak);
                }
                if (File.Exists(old_ip_bak))
                {
                    File.Delete(old_ip_bak);
                }
                if (File.Exists(old_lp_bak))
                {
                    File.Delete(old_lp_bak);
                }
                if (File.Exists(old_img_bak))
                {
                    File.Delete(old_img_bak);
                }
                if (File.Exists(old_fi_bak))
                {
                    File.Delete(old_fi_bak);
                }
                if (File.Exists(old_fa_bak))
                {
                    File.Delete(old_fa_bak);
                }
                if (File.Exists(old_fr_bak))
                {
                    File.Delete(old_fr_bak);
                }

                // All fifteen files are downloaded into .new names before any live file is
                // touched. A failure on any download goes to catch with blnSwap still false,
                // leaving only some .new files behind.
                ws = new WebClient();
                ws.Credentials = new NetworkCredential("<ftp-user>", "<ftp-password>");

                // Each URL is FTP + server + FTPPATH + file name, and it is saved to the matching
                // .new path.
                string path = FTP + svPath + FTPPATH + MAINRES;
                ws.DownloadFile(path, new_main);

                path = FTP + svPath + FTPPATH + PBRES;
                ws.DownloadFile(path, new_pb);

                path = FTP + svPath + FTPPATH + RPRES;
                ws.DownloadFile(path, new_rp);

                path = FTP + svPath + FTPPATH + SPRES;
                ws.DownloadFile(path, new_sp);
                
                path = FTP + svPath + FTPPATH + SRRES;
                ws.DownloadFile(path, new_sr);

                path = FTP + svPath + FTPPATH + SETRES;
                ws.DownloadFile(path, new_st);

                path = FTP + svPath + FTPPATH + MONRES;
                ws.DownloadFile(path, new_mo);

                path = FTP + svPath + FTPPATH + ARRES;
                ws.DownloadFile(path, new_ar);

                path = FTP + svPath + FTPPATH + CPRES;
                ws.DownloadFile(path, new_cp);

                path = FTP + svPath + FTPPATH + IPRES;
                ws.DownloadFile(path, new_ip);

                path = FTP + svPath + FTPPATH + LPRES;
                ws.DownloadFile(path, new_lp);

                path = FTP + svPath + FTPPATH + IMGRES;
                ws.DownloadFile(path, new_img);

                path = FTP + svPath + FTPPATH + FIRERES;
                ws.DownloadFile(path, new_fi);

                path = FTP + svPath + FTPPATH + FACERES;
                ws.DownloadFile(path, new_fa);

                path = FTP + svPath + FTPPATH + FACEREGRES;
                ws.DownloadFile(path, new_fr);


                // The client is disposed and set to null here, so finally does not dispose it
                // again.
                ws.Dispose();
                ws = null;



                //ファイルの入れ替え
                //新しいファイルを旧ファイルにリネーム
                blnSwap = true;
                // For each pair, the live file is renamed to .bak first and then the .new file
                // takes the live name. The .bak has to exist before the second move so the
                // rollback can restore it. If the first move throws, for example because the live
                // file is missing, that pair is unchanged.
                File.Move(old_main, old_main_bak);
                File.Move(new_main, old_main);

                File.Move(old_pb, old_pb_bak);
                File.Move(new_pb, old_pb);

                File.Move(old_rp, old_rp_bak);
                File.Move(new_rp, old_rp);

                File.Move(old_sp, old_sp_bak);
                File.Move(new_sp, old_sp);


                File.Move(old_sr, old_sr_bak);
                File.Move(new_sr, old_sr);

                File.Move(old_st, old_st_bak);
                File.Move(new_st, old_st);

                File.Move(old_mo, old_mo_bak);
                File.Move(new_mo, old_mo);

                File.Move(old_ar, old_ar_bak);
                File.Move(new_ar, old_ar);

                File.Move(old_cp, old_cp_bak);
                File.Move(new_cp, old_cp);

                File.Move(old_ip, old_ip_bak);
                File.Move(new_ip, old_ip);

                File.Move(old_lp, old_lp_bak);
                File.Move(new_lp, old_lp);

                File.Move(old_img, old_img_bak);
                File.Move(new_img, old_img);

                File.Move(old_fi, old_fi_bak);
                File.Move(new_fi, old_fi);

                File.Move(old_fa, old_fa_bak);
                File.Move(new_fa, old_fa);

                File.Move(old_fr, old_fr_bak);
                File.Move(new_fr, old_fr);


                //ダウンロードラベルを表示する
                lblDownload.Visibility = Visibility.Visible;

            }
            catch
            {
                //入れ替え途中のファイルを元に戻す
                if (blnSwap)
                {
                    try
                    {
                        // Walks the same fifteen names. Wherever a .bak exists, the current file
                        // is deleted and the .bak is moved back, so completed pairs return to
                        // their old files. Pairs not yet reached have no .bak, since all were
                        // deleted earlier, and stay as they were.
                        foreach (string res in new string[] { MAINRES, PBRES, RPRES, SPRES, SRRES, SETRES, MONRES, ARRES, CPRES, IPRES, LPRES, IMGRES, FIRERES, FACERES, FACEREGRES })
                        {
                            if (File.Exists(RESPATH + res + BAK))
                            {
                                // Example: if PBRES failed between its two moves, only its .bak
                                // exists. File.Delete does nothing when the file is missing, and
                                // the .bak is moved back.
                                File.Delete(RESPATH + res);
                                File.Move(RESPATH + res + BAK, RESPATH + res);
                            }
                        }
                    }
                    catch
                    { }
                }

                //ダウンロード失敗を表示する
                lblDownload.Visibility = Visibility.Hidden;
                // Shows an error dialog owned by the window that contains this control. It is
                // shown for failures in both the download phase and the swap phase.
                msgDialog messageBox = new msgDialog(iconSelect.Error, null, btnDownload.Content.ToString(), null, Properties.Resources.msg3126);
                messageBox.Owner = Window.GetWindow(this);
                messageBox.ShowDialog();
            }
            finally
            {
                // ws is still non-null here only when an exception happened before the dispose
                // that follows the downloads.
                if (ws != null)
                {
                    ws.Dispose();
                }
            }
        }
    }
}
