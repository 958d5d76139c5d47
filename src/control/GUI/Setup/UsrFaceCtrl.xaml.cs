/*
 * Hosts the face-matching display settings and a license list in one WPF user control. Six
 * settings share one cycle: UserControl_IsVisibleChanged reads each from the registry into a
 * before-value and sets the control. The click or selection handlers raise a per-setting change
 * flag while the control differs from that value. OpeRegData or FaceSubmitClick writes only
 * flagged settings and raises MySetRegistMes, and FaceResetClick puts the before-values back.
 * Separately, the constructor's InitializeFromRegKeys decrypts a stored license text, parses its
 * numbered lines, validates them through LicenceKeyManage and fills licTable for the grid;
 * btnRegist_Click later rebuilds that text from the table, encrypts it and writes it back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Effects;
using System.Windows.Interop;
using System.Windows.Resources;
using CALRIVEX.Lib.RegistryAccess;
using System.Windows.Media.Animation;
using System.Data;
using System.Diagnostics;

using CALRIVEX.control.GUI.Setup.Properties;
using CALRIVEX.Lib.Common;

namespace CALRIVEX.control.GUI.Setup
{
    public partial class UsrFaceCtrl : UserControl
    {
        private const string LIC_REMOTE_FILE_PATH = @"/opt/cctv/load/";
        private const string LIC_LOCAL_FILE_PATH = "./";
        private const string LIC_REMOTE_FILE_NAME = "iproasc";
        private const string LIC_LOCAL_FILE_NAME = "asclic.txt";
        private const string VER_REMOTE_FILE_PATH = @"/opt/cctv/";
        private const string VER_LOCAL_FILE_PATH = "./";
        private const string VER_FILE_NAME = "version";
        /// <summary>
        /// Joined as a relative path by MakeRebootFile, so the file is written into the process's
        /// current directory rather than an absolute location.
        /// </summary>
        private const string REBOOT_REMOTE_FILE_PATH = @"/opt/cctv/";
        private const string REBOOT_LOCAL_FILE_PATH = "./";
        private const string REBOOT_FILE_NAME = "mpurboot";
        /// <summary>
        /// Compared with _asc970ver; InitializeFromRegKeys sets _asc970ver to one above this value,
        /// so the greater-than branches here, in btnAdd_Click and in RegistLicense are the ones
        /// taken.
        /// </summary>
        private const int ALLCHECK_VERSION = 1288;
        private const string ASC_VERUP_LICENSE = "1111111111111111";
        private const string ASC_VERUP_LICENSE_SEPARATE = "1111-1111-1111-1111";
        private const string ASM_VERUP_LICENSE = "2222222222222222";
        private const string ASM_VERUP_LICENSE_SEPARATE = "2222-2222-2222-2222";
        /// <summary>
        /// DispHelp looks these up relative to the current directory and switches to the second
        /// name only when its language value is 1.
        /// </summary>
        private const string strEngHelpFileName = "ASC970LicenseManager.chm";
        private const string strCHHelpFileName = "ASC970LicenseManagerCH.chm";
        /// <summary>
        /// Destination code put into the fallback license text when no stored value is found;
        /// InitializeFromRegKeys later requires the destination code to be exactly two characters,
        /// which this value satisfies.
        /// </summary>
        public const string REGKEY_REGION = "06";

        /// <summary>
        /// 共通レジストリアクセスクラス
        /// </summary>
        private ClsRegAccess m_clsRegAccess;

        /// <summary>
        /// チェックボックス自動表示の状態変化フラグ
        /// </summary>
        private bool m_blnChgAutoDispFlg;
        /// <summary>
        /// チェックボックス自動表示の変更前状態
        /// </summary>
        private int m_intChgBeforeAutoDisp;

        /// <summary>
        /// チェックボックス類似表示の状態変化フラグ
        /// </summary>
        private bool m_blnChgSimFlg;
        /// <summary>
        /// チェックボックス類似表示の変更前状態
        /// </summary>
        private int m_intChgBeforeSimDisp;

        /// <summary>
        /// レポート画面表示の状態変化フラグ
        /// </summary>
        private bool m_blnChgReportFlg;
        /// <summary>
        /// レポート画面表示の変更前状態
        /// </summary>
        private int m_intChgBeforeReportDisp;

        /// <summary>
        /// 起動時表示モニタの状態変化フラグ
        /// </summary>
        private bool m_blnChgStartMonitorFlg;
        /// <summary>
        /// 起動時表示モニタの変更前状態
        /// </summary>
        private int m_intChgBeforeStartMonitor;

        /// <summary>
        /// アラーム取得タブの状態変化フラグ
        /// </summary>
        private bool m_blnChgGetLatestAlarmFlg;
        /// <summary>
        /// アラーム取得タブの変更前状態
        /// </summary>
        private int m_intChgBeforeGetLatestAlarm;

        /// <summary>
        /// チェックボックスアラーム確認の削除状態変化フラグ
        /// </summary>
        private bool m_blnChgConfirmAlmDelFlg;
        /// <summary>
        /// チェックボックスアラーム確認の削除変更前状態
        /// </summary>
        private int m_intChgBeforeConfirmAlmDel;

        /// <summary>
        /// Raised once for each setting an OpeReg method actually writes, carrying the registry
        /// value name in RecvArg, so a listener can react to just that setting; nothing is raised
        /// for unchanged settings.
        /// </summary>
        public event EventHandler<RecvArg> MySetRegistMes;
        /// <summary>
        /// Raised with null sender and null arguments only after btnRegist_Click has saved and
        /// activated the license rows.
        /// </summary>
        public event EventHandler onForceLogout;

        /// <summary>
        /// ライセンス一覧のデータテーブル
        /// </summary>
        private DataTable licTable;
        /// <summary>
        /// Read by btnAdd_Click and RegistLicense after InitializeFromRegKeys has set it; it
        /// decides whether the main-product lines are written and which mode the add dialog opens
        /// in.
        /// </summary>
        private int _asc970ver;

        public int UserID { get; set; }

        // 変更フラグ
        public bool ChgAutoDispFlg
        {
            // Each Chg...Flg property exposes one change flag directly; setting one true without
            // touching the control makes the matching OpeReg method write the control's current
            // state on the next save.
            get { return m_blnChgAutoDispFlg; }
            set { m_blnChgAutoDispFlg = value; }
        }
        public bool ChgSimilarityFlg
        {
            get { return m_blnChgSimFlg; }
            set { m_blnChgSimFlg = value; }
        }
        public bool ChgReportFlg
        {
            get { return m_blnChgReportFlg; }
            set { m_blnChgReportFlg = value; }
        }
        public bool ChgStartMonitorFlg
        {
            get { return m_blnChgStartMonitorFlg; }
            set { m_blnChgStartMonitorFlg = value; }
        }
        public bool ChgGetLatestAlarmFlg
        {
            get { return m_blnChgGetLatestAlarmFlg; }
            set { m_blnChgGetLatestAlarmFlg = value; }
        }
        public bool ChgConfirmAlmDelFlg
        {
            get { return m_blnChgConfirmAlmDelFlg; }
            set { m_blnChgConfirmAlmDelFlg = value; }
        }

        /// <summary>
        /// 何か変化したかのフラグ。
        /// </summary>
        public bool AllChgFlg
        {
            // True while at least one of the six settings differs from its before-value; each
            // OpeReg method clears its own flag as it writes, so this turns false after a full
            // save.
            get { return m_blnChgSimFlg || m_blnChgAutoDispFlg || m_blnChgReportFlg || m_blnChgStartMonitorFlg || m_blnChgGetLatestAlarmFlg || m_blnChgConfirmAlmDelFlg; }
            // Setting false discards pending changes without restoring the controls, unlike
            // FaceResetClick; setting true forces all six settings to be written, and all six
            // events raised, on the next save.
            set{
                m_blnChgSimFlg = value;
                m_blnChgAutoDispFlg = value;
                m_blnChgReportFlg = value;
                m_blnChgStartMonitorFlg = value;
                m_blnChgGetLatestAlarmFlg = value;
                m_blnChgConfirmAlmDelFlg = value;
            }
        }

        // ASE-15
        public byte[] secretKey = Encoding.UTF8.GetBytes("CHANGEME");
        /// <summary>
        /// The key fields below are filled by GetInformationFromLicInfo from the decrypted license
        /// text; InitializeFromRegKeys then replaces the option keys it validates with a
        /// dash-formatted key, or null when validation fails.
        /// </summary>
        private string asc970RegKey = string.Empty;
        private string asm970RegKey = string.Empty;
        private string fireOptionRegKey = string.Empty;
        private string fmOptionRegKey = string.Empty;
        private string fisheyeOptionRegKey = string.Empty;
        private string fourMonitorOptionRegKey = string.Empty;
        /// <summary>
        /// MAC address from the "0=" line; it must be exactly 12 characters, and CheckRegistInfo or
        /// the add dialog may replace it, after which the MPR ID is rebuilt from it.
        /// </summary>
        private string macAddr = string.Empty;
        /// <summary>
        /// Destination code from the "1=" line; it must be exactly 2 characters and is passed with
        /// macAddr to CreateMPRIDInfo and written back by RegistLicense.
        /// </summary>
        private string destCode = string.Empty;

        /// <summary>
        /// The license data is read here at construction time, while the display settings are only
        /// loaded later, each time the control becomes visible.
        /// </summary>
        public UsrFaceCtrl()
        {
            InitializeComponent();
            // Must be created before anything reads the registry, including the visibility handler
            // that fires when the control is first shown.
            m_clsRegAccess = new ClsRegAccess();

            // Can show warning boxes during construction when the stored license data fails its
            // checks.
            LicenseInitialize();
            m_blnChgStartMonitorFlg = false;       // 毎回初期化処理が実行されてしまうための暫定対応。
        }

        /// <summary>
        /// 登録ボタンが押下された場合の処理
        /// </summary>
        public void FaceSubmitClick()
        {
            // 自動表示登録
            OpeRegAutoDisp();

            // 類似表示登録
            OpeRegSimilarityDisp();

            // レポート画面表示登録
            OpeRegReportDisp();

            // 起動時表示モニタの登録
            OpeRegStartMonitor();

            // アラーム取得タブの登録
            OpeRegGetLatestAlarm();

            // アラーム確認時の削除
            OpeRegConfirmAlmDel();
        }

        /// <summary>
        /// 変更された設定をレジストリに登録する
        /// </summary>
        public void OpeRegData()
        {
            // Same order and effect as FaceSubmitClick; each call writes only when its flag is
            // set, so calling this with nothing changed writes no registry value and raises no
            // event.
            OpeRegAutoDisp();
            OpeRegSimilarityDisp();
            OpeRegReportDisp();
            OpeRegStartMonitor();
            OpeRegGetLatestAlarm();
            OpeRegConfirmAlmDel();
        }

        /// <summary>
        /// 戻るボタン押下時イベント
        /// </summary>
        public void FaceResetClick()
        {
            // 自動表示（背景部分）変更元に戻す
            this.ChgAutoDisp(this.m_intChgBeforeAutoDisp);
            // Setting IsChecked from code does not raise the check box's Click event, so the
            // change flag is not recomputed by the handler and must be cleared here.
            this.m_blnChgAutoDispFlg = false;

            // 類似表示（背景部分）変更元に戻す
            this.ChgSimilarity(this.m_intChgBeforeSimDisp);
            this.m_blnChgSimFlg = false;

            // レポート表示（背景部分）変更元に戻す
            this.ChgReportDisp(this.m_intChgBeforeReportDisp);
            this.m_blnChgReportFlg = false;

            // 起動時表示モニタ（背景部分）変更元に戻す
            this.ChgStartMonitor(this.m_intChgBeforeStartMonitor);
            // Setting SelectedIndex does raise SelectionChanged, which already clears the flag
            // when the index matches the before-value; this line clears it regardless, including
            // when ChgStartMonitor could not apply the stored index.
            this.m_blnChgStartMonitorFlg = false;

            // アラーム取得タブ（背景部分）変更元に戻す
            this.ChgGetLatestAlarm(this.m_intChgBeforeGetLatestAlarm);
            this.m_blnChgGetLatestAlarmFlg = false;

            // アラーム確認時の削除（背景部分）変更元に戻す
            this.ChgConfirmAlmDel(this.m_intChgBeforeConfirmAlmDel);
            this.m_blnChgConfirmAlmDelFlg = false;
        }

        /// <summary>
        /// メニュー露出時処理
        /// レジストリから情報を取得し、画面上に反映させる。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The values start at 0 but are only used when the control is becoming visible; the
            // hide transition reads nothing.
            int iAutoDisp = 0;
            int iSimilarityDisp = 0;
            int iReportDisp = 0;
            int iStartMonitor = 0;
            int iGetLatestAlarm = 0;
            int iConfirmAlmDel = 0;


            // Every time the panel is shown, controls and before-values are reloaded from the
            // registry, so unsaved control changes from an earlier visit are replaced by the
            // stored state.
            if (this.IsVisible)
            {
                // 自動表示
                iAutoDisp = m_clsRegAccess.getRegData(
                    @"SOFTWARE\Lorvolin\CALRIVEX\FaceMatching", "AutoDisp",
                    0, 0, 1);
                // Stored before ChgAutoDisp updates the check box, so later click comparisons are
                // made against the registry value read on this showing.
                this.m_intChgBeforeAutoDisp = iAutoDisp;     // 変更比較用保験
                // 画面表示
                this.ChgAutoDisp(iAutoDisp);

                // 類似表示
                iSimilarityDisp = m_clsRegAccess.getRegData(
                    @"SOFTWARE\Lorvolin\CALRIVEX\FaceMatching", "SimilarityDisp",
                    0, 0, 1);
                this.m_intChgBeforeSimDisp = iSimilarityDisp;     // 変更比較用保験
                // 画面表示
                this.ChgSimilarity(iSimilarityDisp);

                // レポート画面表示
                iReportDisp = m_clsRegAccess.getRegData(
                    @"SOFTWARE\Lorvolin\CALRIVEX\FaceMatching", "ReportDisp",
                    0, 0, 1);
                this.m_intChgBeforeReportDisp = iReportDisp;     // 変更比較用保験
                // 画面表示
                this.ChgReportDisp(iReportDisp);

                // 起動時表示モニタ
                iStartMonitor = m_clsRegAccess.getRegData(
                    @"SOFTWARE\Lorvolin\CALRIVEX\FaceMatching", "StartMonitor",
                    2, 0, 4);
                // Stored before ChgStartMonitor because setting SelectedIndex raises
                // cmb_Starttab_SelectionChanged, which compares against this field; in the reverse
                // order, loading alone could raise the change flag. This value is a combo-box
                // index, not a 0/1 flag.
                this.m_intChgBeforeStartMonitor = iStartMonitor;     // 変更比較用保験
                // 画面表示
                this.ChgStartMonitor(iStartMonitor);

                // アラーム取得タブ
                iGetLatestAlarm = m_clsRegAccess.getRegData(
                    @"SOFTWARE\Lorvolin\CALRIVEX\FaceMatching", "GetLatestAlarm",
                    1, 0, 1);
                this.m_intChgBeforeGetLatestAlarm = iGetLatestAlarm;     // 変更比較用保験
                // 画面表示
                this.ChgGetLatestAlarm(iGetLatestAlarm);

                // アラーム確認時の削除
                iConfirmAlmDel = m_clsRegAccess.getRegData(
                     @"SOFTWARE\Lorvolin\CALRIVEX\FaceMatching", "ConfirmAlmDel",
                     1, 0, 1);
                this.m_intChgBeforeConfirmAlmDel = iConfirmAlmDel;     // 変更比較用保験
                // 画面表示
                this.ChgConfirmAlmDel(iConfirmAlmDel);
            }
        }

        /// <summary>
        /// 自動表示チェックボックスのクリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkAutoDisp_Click(object sender, RoutedEventArgs e)
        {
            // Maps the check box to the 0/1 form stored in the registry; an unchecked or
            // indeterminate (null) state counts as 0.
            int iValue = 0;

            if (chkAutoDisp.IsChecked == true)
            {
                iValue = 1;
            }

            // 比較
            if ((!m_blnChgAutoDispFlg) && (m_intChgBeforeAutoDisp != iValue))
            {
                // The flag tracks difference from the loaded value rather than counting clicks:
                // loaded 0, checking gives 1 and sets the flag, unchecking again gives 0 and
                // clears it, so two clicks leave nothing to save.
                m_blnChgAutoDispFlg = true;
            }

            // 状態変化しているけど、フラグを変更する場合はフラグを倒す
            else if ((m_blnChgAutoDispFlg) && (m_intChgBeforeAutoDisp == iValue))
            {
                // Reached only when the control is back at its loaded value while flagged.
                m_blnChgAutoDispFlg = false;
            }
        }

        /// <summary>
        /// 類似表示チェックボックスのクリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkSimilarity_Click(object sender, RoutedEventArgs e)
        {
            // Same 0/1 mapping as chkAutoDisp_Click; null counts as unchecked.
            int iValue = 0;

            if (chkSimilarity.IsChecked == true)
            {
                iValue = 1;
            }

            // 比較
            if ((!m_blnChgSimFlg) && (m_intChgBeforeSimDisp != iValue))
            {
                // Set only on the first difference from the loaded similarity value; further
                // clicks that keep a difference leave it set.
                m_blnChgSimFlg = true;
            }

            // 状態変化しているけど、フラグを変更する場合はフラグを倒す
            else if ((m_blnChgSimFlg) && (m_intChgBeforeSimDisp == iValue))
            {
                // Cleared when the check box returns to the loaded value, so a toggle there and
                // back writes nothing.
                m_blnChgSimFlg = false;
            }
        }

        /// <summary>
        /// レポート表示チェックボックスのクリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkReportDisp_Click(object sender, RoutedEventArgs e)
        {
            // Same 0/1 mapping; only an explicit true becomes 1.
            int iValue = 0;

            if (chkReportDisp.IsChecked == true)
            {
                iValue = 1;
            }

            // 比較
            if ((!m_blnChgReportFlg) && (m_intChgBeforeReportDisp != iValue))
            {
                // Flag raised when the report check box first differs from the value read on
                // showing.
                m_blnChgReportFlg = true;
            }

            // 状態変化しているけど、フラグを変更する場合はフラグを倒す
            else if ((m_blnChgReportFlg) && (m_intChgBeforeReportDisp == iValue))
            {
                // Cleared again once the check box matches the loaded report value.
                m_blnChgReportFlg = false;
            }
        }

        /// <summary>
        /// 起動時表示モニタ変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmb_Starttab_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The sender is cast to read the new index; a sender of another type ends the handler
            // with the flag unchanged.
            ComboBox cmb = sender as ComboBox;
            if (cmb == null)
            {
                return;
            }

            // 比較
            if ((!m_blnChgStartMonitorFlg) && (m_intChgBeforeStartMonitor != cmb.SelectedIndex))
            {
                // Compares indexes: loaded 2, choosing 3 sets the flag and choosing 2 again clears
                // it. This also runs when ChgStartMonitor sets the index from code, which is why
                // the before-value is stored first on load.
                m_blnChgStartMonitorFlg = true;
            }

            // 状態変化しているけど、フラグを変更する場合はフラグを倒す
            else if ((m_blnChgStartMonitorFlg) && (m_intChgBeforeStartMonitor == cmb.SelectedIndex))
            {
                m_blnChgStartMonitorFlg = false;
            }
        }

        /// <summary>
        /// アラーム取得チェックボックスのクリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkGetLatestAlarm_Click(object sender, RoutedEventArgs e)
        {
            // Same 0/1 mapping for the latest-alarm check box.
            int iValue = 0;

            if (chkGetLatestAlarm.IsChecked == true)
            {
                iValue = 1;
            }

            // 比較
            if ((!m_blnChgGetLatestAlarmFlg) && (m_intChgBeforeGetLatestAlarm != iValue))
            {
                // Raised on the first difference from the loaded value; GetLatestAlarm is read
                // with different numbers than AutoDisp on load, but the comparison here is still
                // plain 0/1.
                m_blnChgGetLatestAlarmFlg = true;
            }

            // 状態変化しているけど、フラグを変更する場合はフラグを倒す
            else if ((m_blnChgGetLatestAlarmFlg) && (m_intChgBeforeGetLatestAlarm == iValue))
            {
                // Returning to the loaded state clears the pending change.
                m_blnChgGetLatestAlarmFlg = false;
            }
        }

        /// <summary>
        /// アラーム確認時削除チェックボックスのクリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkConfirmAlmDel_Click(object sender, RoutedEventArgs e)
        {
            // Same 0/1 mapping for the confirm-delete check box.
            int iValue = 0;

            if (chkConfirmAlmDel.IsChecked == true)
            {
                iValue = 1;
            }

            // 比較
            if ((!m_blnChgConfirmAlmDelFlg) && (m_intChgBeforeConfirmAlmDel != iValue))
            {
                // Set on the first difference from the loaded confirm-delete value.
                m_blnChgConfirmAlmDelFlg = true;
            }

            // 状態変化しているけど、フラグを変更する場合はフラグを倒す
            else if ((m_blnChgConfirmAlmDelFlg) && (m_intChgBeforeConfirmAlmDel == iValue))
            {
                // Cleared when the check box matches the loaded value again.
                m_blnChgConfirmAlmDelFlg = false;
            }
        }

        /// <summary>
        /// 変更している項目の場合のみ、レジストリに書き込む。
        /// </summary>
        private void OpeRegAutoDisp()
        {
            // Writes only when flagged; afterwards the written value becomes the new before-value
            // and the flag is cleared, so a second save without further clicks writes nothing.
            int iValue = 0;
            if (m_blnChgAutoDispFlg)
            {
                if (chkAutoDisp.IsChecked == true)
                {
                    iValue = 1;
                }

                // レジストリに書き込む
                m_clsRegAccess.setRegData(@"SOFTWARE\Lorvolin\CALRIVEX\FaceMatching", "AutoDisp", iValue);
                // Updating the before-value keeps a later FaceResetClick from restoring the value
                // that was replaced.
                this.m_intChgBeforeAutoDisp = iValue;     // レジストリ値保存
                m_blnChgAutoDispFlg = false;
                // The event fires after the write and after the flag is cleared, so a handler
                // reading ChgAutoDispFlg already sees false.
                if (MySetRegistMes != null)
                {
                    MySetRegistMes(this, new RecvArg(new EventArgs(), "AutoDisp"));
                }
            }
        }

        /// <summary>
        /// 変更している項目の場合のみ、レジストリに書き込む。
        /// </summary>
        private void OpeRegSimilarityDisp()
        {
            // Same write-once-per-change pattern as OpeRegAutoDisp, for the similarity setting.
            int iValue = 0;
            if (m_blnChgSimFlg)
            {
                if (chkSimilarity.IsChecked == true)
                {
                    iValue = 1;
                }

                // レジストリに書き込む
                m_clsRegAccess.setRegData(@"SOFTWARE\Lorvolin\CALRIVEX\FaceMatching", "SimilarityDisp", iValue);
                // Written value becomes the comparison base for later clicks and for
                // FaceResetClick.
                this.m_intChgBeforeSimDisp = iValue;     // レジストリ値保存
                m_blnChgSimFlg = false;
                if (MySetRegistMes != null)
                {
                    MySetRegistMes(this, new RecvArg(new EventArgs(), "SimilarityDisp"));
                }
            }
        }

        /// <summary>
        /// 変更している項目の場合のみ、レジストリに書き込む
        /// </summary>
        private void OpeRegReportDisp()
        {
            // Same pattern for the report display setting.
            int iValue = 0;

            if (m_blnChgReportFlg)
            {
                // チェックを確認して値を設定
                if (chkReportDisp.IsChecked == true)
                {
                    iValue = 1;
                }

                // レジストリに書き込む
                m_clsRegAccess.setRegData(@"SOFTWARE\Lorvolin\CALRIVEX\FaceMatching", "ReportDisp", iValue);

                // After saving, a click back to the old state now counts as a new change.
                this.m_intChgBeforeReportDisp = iValue;     // 変更比較用保持
                m_blnChgReportFlg = false;
                if (MySetRegistMes != null)
                {
                    MySetRegistMes(this, new RecvArg(new EventArgs(), "ReportDisp"));
                }
            }
        }

        /// <summary>
        /// 変更している項目の場合のみ、レジストリに書き込む
        /// </summary>
        private void OpeRegStartMonitor()
        {
            // Same pattern, but the value is the combo-box index instead of a check state.
            int iValue = 0;

            if (m_blnChgStartMonitorFlg)
            {
                // SelectedIndex is written as is; with no selection WPF reports -1, which would be
                // stored.
                iValue = cmb_Starttab.SelectedIndex;

                // レジストリに書き込む
                m_clsRegAccess.setRegData(@"SOFTWARE\Lorvolin\CALRIVEX\FaceMatching", "StartMonitor", iValue);

                // Written index becomes the new base for cmb_Starttab_SelectionChanged
                // comparisons.
                this.m_intChgBeforeStartMonitor = iValue;     // レジストリ値保存
                m_blnChgStartMonitorFlg = false;
                if (MySetRegistMes != null)
                {
                    MySetRegistMes(this, new RecvArg(new EventArgs(), "StartMonitor"));
                }
            }
        }

        /// <summary>
        /// 変更している項目の場合のみ、レジストリに書き込む
        /// </summary>
        private void OpeRegGetLatestAlarm()
        {
            // Same pattern for the latest-alarm setting.
            int iValue = 0;
            if (m_blnChgGetLatestAlarmFlg)
            {
                // チェックを確認して値を設定
                if (chkGetLatestAlarm.IsChecked == true)
                {
                    iValue = 1;
                }

                // レジストリに書き込む
                m_clsRegAccess.setRegData(@"SOFTWARE\Lorvolin\CALRIVEX\FaceMatching", "GetLatestAlarm", iValue);
                // New comparison base after the write; without it the next click would compare
                // against the stale loaded value.
                this.m_intChgBeforeGetLatestAlarm = iValue;
                m_blnChgGetLatestAlarmFlg = false;
                if (MySetRegistMes != null)
                {
                    MySetRegistMes(this, new RecvArg(new EventArgs(), "GetLatestAlarm"));
                }
            }
        }
        
        /// <summary>
        /// 変更している項目の場合のみ、レジストリに書き込む
        /// </summary>
        private void OpeRegConfirmAlmDel()
        {
            // Same pattern for the confirm-delete setting.
            int iValue = 0;
            if (m_blnChgConfirmAlmDelFlg)
            {
                // チェックを確認して値を設定
                if (chkConfirmAlmDel.IsChecked == true)
                {
                    iValue = 1;
                }

                // レジストリに書き込む
                m_clsRegAccess.setRegData(@"SOFTWARE\Lorvolin\CALRIVEX\FaceMatching", "ConfirmAlmDel", iValue);

                // Saved value becomes the state FaceResetClick restores.
                this.m_intChgBeforeConfirmAlmDel = iValue;  
                m_blnChgConfirmAlmDelFlg = false;
                if (this.MySetRegistMes != null)
                {
                    MySetRegistMes(this, new RecvArg(new EventArgs(), "ConfirmAlmDel"));
                }
            }
        }

        /// <summary>
        /// チェック状態を反映する。
        /// </summary>
        /// <param name="num"></param>
        private void ChgAutoDisp(int num)
        {
            // Only 1 checks the box; any other stored value, such as 2 or -1, shows unchecked, and
            // a later save would then write 0 for it.
            if (num == 1)
            {
                chkAutoDisp.IsChecked = true;
            }
            else
            {
                chkAutoDisp.IsChecked = false;
            }
        }

        /// <summary>
        /// チェック状態を反映する。
        /// </summary>
        /// <param name="num"></param>
        private void ChgSimilarity(int num)
        {
            // Only exactly 1 shows the similarity box checked; everything else unchecks it.
            if (num == 1)
            {
                chkSimilarity.IsChecked = true;
            }
            else
            {
                chkSimilarity.IsChecked = false;
            }
        }

        /// <summary>
        /// チェック状態を反映する。
        /// </summary>
        /// <param name="num"></param>
        private void ChgReportDisp(int num)
        {
            // Any stored value other than 1 displays as unchecked.
            if (num == 1)
            {
                chkReportDisp.IsChecked = true;
            }
            else
            {
                chkReportDisp.IsChecked = false;
            }
        }

        /// <summary>
        /// 起動時表示モニタの状態を反映する。
        /// </summary>
        /// <param name="num"></param>
        private void ChgStartMonitor(int num)
        {
            try
            {
                // Setting the index raises SelectionChanged, so this call also runs
                // cmb_Starttab_SelectionChanged; an exception from an index the combo box refuses
                // is swallowed.
                cmb_Starttab.SelectedIndex = num;
            }
            catch
            {
                // 無視
            }       
        }

        /// <summary>
        /// チェック状態を反映する。
        /// </summary>
        /// <param name="num"></param>
        private void ChgGetLatestAlarm(int num)
        {
            // A stored value other than 1 displays as unchecked, even though this setting is read
            // with 1 as its first number on load.
            if (num == 1)
            {
                chkGetLatestAlarm.IsChecked = true;
            }
            else
            {
                chkGetLatestAlarm.IsChecked = false;
            }
        }

        /// <summary>
        /// チェック状態を反映する
        /// </summary>
        /// <param name="num"></param>
        private void ChgConfirmAlmDel(int num)
        {
            // Only exactly 1 checks the confirm-delete box.
            if (num == 1)
            {
                chkConfirmAlmDel.IsChecked = true;
            }
            else
            {
                chkConfirmAlmDel.IsChecked = false;
            }
        }
        
        #region ASE-15

        private void LicenseInitialize()
        {
            // Starts with the license panel closed and every editing button disabled;
            // InitializeFromRegKeys re-enables Add, and Register when needed, only if the stored
            // data passes its checks.
            CloseLicense();
            grid1.IsReadOnly = true;
            btnModify.IsEnabled = false;
            btnDelete.IsEnabled = false;
            btnAdd.IsEnabled = false;
            btnRegister.IsEnabled = false;

            // ActFlag true marks an already activated row; grid1_MouseLeftButtonUp,
            // btnDelete_Click, SetupRegisterButton and AllStsActivated all decide by it. RegNum is
            // the value RegistLicense writes into the stored text.
            licTable = new DataTable(); //ライセンスを示すデータテーブルを生成
            licTable.Columns.Add("RegKey", typeof(string));
            licTable.Columns.Add("ModelName", typeof(string));
            licTable.Columns.Add("ActSts", typeof(string));
            licTable.Columns.Add("RegNum", typeof(string));
            licTable.Columns.Add("ActFlag", typeof(bool));

            //データテーブルをDataGridに追加
            grid1.DataContext = licTable;
            btnRegister.IsEnabled = false;

            // Can show a warning and return early, in which case the table stays empty and Add
            // stays disabled.
            InitializeFromRegKeys();
        }

        private int GetAscVersion(string srcFilePath)
        {
            // Returns -1 unless a line containing "Version" splits on '.' into at least five parts
            // with a positive major and minor number.
            int ver = -1;
            StreamReader sr = null;
            try
            {
                sr = new StreamReader(srcFilePath, System.Text.Encoding.UTF8);
                while (sr.Peek() >= 0)
                {
                    string fileLine = sr.ReadLine();
                    if ((fileLine != null) && fileLine.Contains("Version"))
                    {
                        string[] retArray = fileLine.Split('.');
                        // Any line containing "Version" ends the scan, so a malformed first match
                        // returns -1 even if a later line is well formed.
                        if (retArray.Count() < 5)
                        {
                            // バージョンフォーマットNG
                            break;
                        }
                        int mainVer = 0;
                        int subVer = 0;

                        // The major number is the text after the first lowercase 'v' in the part
                        // before the first dot, e.g. "Version v5.9.0.0.1" gives "Version v5", then
                        // "5"; a 'v' at index 0 is not accepted and leaves the major at 0.
                        int num1 = retArray[0].IndexOf('v');
                        if (0 < num1)
                        {
                            string newStr = retArray[0].Substring(num1 + 1);
                            Int32.TryParse(newStr, out mainVer);
                        }

                        // The minor number is the second dot-separated part; text that does not
                        // parse leaves it 0, which fails the check below.
                        Int32.TryParse(retArray[1], out subVer);

                        if (mainVer <= 0 || subVer <= 0)
                        {
                            // バージョンフォーマットNG
                            break;
                        }
                        // Major in the high byte, minor added: 5 and 9 give 5 * 256 + 9 = 1289, a
                        // number comparable with ALLCHECK_VERSION.
                        ver = (mainVer << 8) + subVer;
                        break;
                    }
                }
                sr.Close();
            }
            catch
            {
                // Any read error is swallowed, the reader is closed, and -1 is returned.
                if (sr != null)
                {
                    sr.Close();
                }
            }
            return ver;
        }

        /// <summary>
        /// Parses "key=value" lines by prefix; lines with unknown keys are ignored, and when a key
        /// repeats, the last line wins.
        /// </summary>
        private void GetInformationFromLicInfo(string srcLicInfo)
        {
            // 情報を抜き出す
            try
            {
                // These six fields are cleared first so that a key missing from this text cannot
                // keep a value from an earlier call.
                asc970RegKey = string.Empty;
                asm970RegKey = string.Empty;
                fireOptionRegKey = string.Empty;
                fmOptionRegKey = string.Empty;
                macAddr = string.Empty;
                destCode = string.Empty;

                // Splits on Environment.NewLine, the separator RegistLicense and the fallback text
                // in InitializeFromRegKeys both use; e.g. "0=..", "1=..", "904=.." on separate
                // lines give three items.
                var items = srcLicInfo.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
                foreach (var item in items)
                {
                    if (item != null)
                    {
                        // Substring offsets equal the prefix lengths: 2 for "0=" and "1=", 4 for
                        // the three-digit keys.
                        if (item.StartsWith("0="))
                        {
                            //0=MACアドレス
                            macAddr = item.Substring(2);
                        }
                        else if (item.StartsWith("1="))
                        {
                            // 1=宛先コード
                            destCode = item.Substring(2);
                        }
                        else if (item.StartsWith("901="))
                        {
                            // 901=ASC970 RegKey
                            asc970RegKey = item.Substring(4);
                        }
                        else if (item.StartsWith("902="))
                        {
                            //902=CALRIVEX RegKey
                            asm970RegKey = item.Substring(4);
                        }
                        else if (item.StartsWith("903="))
                        {
                            //903=火災検知RegKey
                            fireOptionRegKey = item.Substring(4);
                        }
                        else if (item.StartsWith("904="))
                        {
                            //904=Facematching RegKey
                            fmOptionRegKey = item.Substring(4);
                        }

                        else if (item.StartsWith("999="))
                        {
                            //999=360-degree camera RegKey
                            fisheyeOptionRegKey = item.Substring(4);
                        }
                        else if (item.StartsWith("905="))
                        {
                            //905=WV-4Monitor RegKey
                            fourMonitorOptionRegKey = item.Substring(4);
                        }

                    }
                }
            }
            catch
            {
                // Any exception leaves every parsed field empty, which InitializeFromRegKeys then
                // reports as an invalid MAC address.
                asc970RegKey = string.Empty;
                asm970RegKey = string.Empty;
                fireOptionRegKey = string.Empty;
                fmOptionRegKey = string.Empty;
                fisheyeOptionRegKey = string.Empty;
                fourMonitorOptionRegKey = string.Empty;
                macAddr = string.Empty;
                destCode = string.Empty;
            }
        }

        private void btnLicense_Click(object sender, RoutedEventArgs e)
        {
            // The button text doubles as the open/closed state: showing msg6220 means closed, so
            // this opens the panel; any other text closes it. CloseLicense sets the same closed
            // state.
            if ((string)btnLicense.Content == Properties.Resources.msg6220)
            {
                btnLicense.Content = Properties.Resources.msg6221;
                sp_License.Visibility = Visibility.Visible;
            }
            else
            {
                btnLicense.Content = Properties.Resources.msg6220;
                sp_License.Visibility = Visibility.Hidden; 
            }
        }

        private void cellChanged(object sender, EventArgs e)
        {}

        private void loadingRow(object sender, DataGridRowEventArgs e)
        {}

        /// <summary>
        /// Enables Modify and Delete only for a selected row whose ActFlag is false; selecting an
        /// activated row disables both.
        /// </summary>
        private void grid1_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            //選択したセルのデータを取得
            DataRowView rows = (DataRowView)grid1.SelectedItem; //選択したセル（単セル、複数セルに対応）取得
            // With nothing selected the buttons keep whatever state they had.
            if (rows == null)
            {
                return;
            }
            // The cast expects a non-null bool; each row added in this class sets ActFlag
            // explicitly.
            bool actFlag = (bool)(rows.Row["ActFlag"]);
            if (!actFlag)
            {
                //有効になっていないライセンスの場合のみ
                btnModify.IsEnabled = true;
                btnDelete.IsEnabled = true;
            }
            else
            {
                //登録済みのライセンスの場合。
                btnModify.IsEnabled = false;
                btnDelete.IsEnabled = false;
            }
        }

        /// <summary>
        /// Rebuilds licTable from the stored license: takes the first non-empty value among three
        /// registry entries, decrypts and parses it, checks MAC address and destination code,
        /// builds the MPR ID, then adds one activated row per option key that validates.
        /// </summary>
        private void InitializeFromRegKeys()
        {
            // 登録ボタンを使用不可にする。
            btnAdd.IsEnabled = false;
            btnDelete.IsEnabled = false;
            btnModify.IsEnabled = false;
            btnRegister.IsEnabled = false;

            // Cleared first so an early return below leaves no ID from a previous run on screen.
            txtMPRID.Text = "";

            // 一旦リストをクリアしておかないといつまでたってもライセンスが増えていく
            if (licTable != null)
            {
                DataRow[] myRowData;
                try
                {
                    // Rows are removed through the array Select() returns, not while enumerating
                    // licTable.Rows itself, which would throw once the collection changes.
                    myRowData = licTable.Select();

                    Array.ForEach(myRowData, row => licTable.Rows.Remove(row));
                }
                catch (Exception)
                {

                }
                myRowData = null;
            }

            // Always one above ALLCHECK_VERSION, so the option-key block below runs and
            // btnAdd_Click and RegistLicense take their greater-than paths.
            _asc970ver = ALLCHECK_VERSION + 1;

            string regStr = string.Empty;

            // Tried in order face-matching, fisheye, four-monitor; btnRegist_Click writes the same
            // encrypted text to each of these values it updates, so any one of them carries the
            // whole license text.
            regStr = GetRegFaceMatch();

            if (string.IsNullOrEmpty(regStr))
            {
                regStr = GetRegFisheye();
            }
            if (string.IsNullOrEmpty(regStr))
            {
                regStr = GetRegFourMonitor();
            }
            // Null or empty input is left unchanged; text that cannot be decoded or decrypted
            // becomes an empty string.
            fromDESStr(ref regStr, secretKey);
            // Only null gets the default text below; an empty string, including one produced by a
            // failed decryption, skips it and stops at the MAC-address warning.
            if (regStr == null)
            {
                var TMPMACAddr = LicenceKeyManage.Instance.GetMyPCMACAddress("");
                // Appending to null is allowed in C# and yields just the appended text, so the
                // result is a "0=" MAC line and a "1=" REGKEY_REGION line in the same layout
                // RegistLicense writes.
                regStr = regStr + "0=" + TMPMACAddr;
                regStr += Environment.NewLine;
                regStr += "1=" + REGKEY_REGION;
                regStr += Environment.NewLine;
            }

            // 情報を抜き出す
            GetInformationFromLicInfo(regStr);
            // An empty MAC address, which also follows any parse failure, stops loading with a
            // warning and leaves Add disabled.
            if (string.IsNullOrEmpty(macAddr))
            {
                //MACアドレス不正
                MessageBox.Show(Properties.Resources.msg6201, Properties.Resources.msg6214, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            // The MAC address must be exactly 12 characters; any other length gets the same
            // warning.
            if (macAddr.Length != 12)
            {
                //MACアドレス不正
                MessageBox.Show(Properties.Resources.msg6201, Properties.Resources.msg6214, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            if (string.IsNullOrEmpty(destCode))
            {
                //宛先不正
                MessageBox.Show(Properties.Resources.msg6202, Properties.Resources.msg6214, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            // The destination code must be exactly 2 characters.
            if (destCode.Length != 2)
            {
                //宛先不正
                MessageBox.Show(Properties.Resources.msg6202, Properties.Resources.msg6214, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            //情報を保持する
            var retWriteFlag = LicenceKeyManage.Instance.CreateMPRIDInfo(
                   macAddr, destCode);
            // On success the ID built from macAddr and destCode is shown; on failure the table
            // stays empty and Add stays disabled.
            if (retWriteFlag)
            {
                txtMPRID.Text = LicenceKeyManage.Instance.MPRIDInfo;
            }
            else
            {
                //アクティベーションキー生成失敗メッセージ
                MessageBox.Show(Properties.Resources.msg6209, Properties.Resources.msg6214, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            // Each of the three blocks below repeats one pattern: turn the stored value into a
            // 16-character key, confirm with CheckRegistInfo that it carries the expected model,
            // dash-format it, and add it as an activated row. Only the face-matching, fisheye and
            // four-monitor keys produce rows here.
            if (_asc970ver > ALLCHECK_VERSION)
            {
                //*** ASE231用 ***
                if (!string.IsNullOrEmpty(fmOptionRegKey))
                {
                    string retRegStr = string.Empty;
                    // GetRegistKeyFromRegistrationNo fills retRegStr from the stored value; only a
                    // true result with exactly 16 characters goes on to the model check.
                    bool retRslt = LicenceKeyManage.Instance.GetRegistKeyFromRegistrationNo(fmOptionRegKey, ref retRegStr);
                    if (retRslt && retRegStr != null && retRegStr.Length == 16)
                    {
                        try
                        {
                            var modelTxt = string.Empty;
                            modelTxt = "WV-ASE231";
                            // CheckRegistInfo can also replace macAddr and txtMPRID as a side
                            // effect when the key carries a host MAC address.
                            if (CheckRegistInfo(retRegStr, modelTxt))
                            {
                                // e.g. "ABCD1234EFGH5678" becomes "ABCD-1234-EFGH-5678", the same
                                // form btnAdd_Click builds from the dialog fields and
                                // btnModify_Click splits on '-'.
                                fmOptionRegKey = retRegStr.Substring(0, 4) + "-"
                                    + retRegStr.Substring(4, 4) + "-"
                                    + retRegStr.Substring(8, 4) + "-"
                                    + retRegStr.Substring(12, 4);
                            }
                            else
                            {
                                // null marks the key as rejected, so the IsNullOrEmpty test below
                                // adds no row for it.
                                fmOptionRegKey = null;
                            }
                        }
                        catch
                        {
                            // A Substring failure, or an exception inside CheckRegistInfo, rejects
                            // the key the same way.
                            fmOptionRegKey = null;
                        }
                    }
                    else
                    {
                        fmOptionRegKey = null;
                    }

                    if (!string.IsNullOrEmpty(fmOptionRegKey))
                    {
                        string retActFlg = "";
                        string retActSts = "";
                        string retModelName = "";
                        string retMACAddr = "";
                        // Called again with the undashed key to get the value kept in RegNum; a
                        // false result drops the key even though CheckRegistInfo accepted it.
                        if (LicenceKeyManage.Instance.GetCheckRegistKeyInfo(retRegStr,
                            ref retActFlg, ref retActSts, ref retModelName, ref retMACAddr))
                        {
                            //テーブルに格納する
                            var newRow = licTable.NewRow();
                            newRow["RegKey"] = fmOptionRegKey;
                            newRow["ModelName"] = "WV-ASE231";
                            newRow["ActSts"] = "Activated";
                            // RegistLicense writes RegNum, not RegKey, after "904=", so the value
                            // stored here is what the next load reads back from that line.
                            newRow["RegNum"] = retActFlg;
                            newRow["ActFlag"] = true;
                            licTable.Rows.Add(newRow);
                        }
                    }
                }

                //*** WV-ASE999用（Fisheye camera対応） ***
                if (!string.IsNullOrEmpty(fisheyeOptionRegKey))
                {
                    // Same steps for the fisheye key; its RegNum is written back after "999=" by
                    // RegistLicense.
                    string retRegStr = string.Empty;
                    bool retRslt = LicenceKeyManage.Instance.GetRegistKeyFromRegistrationNo(fisheyeOptionRegKey, ref retRegStr);
                    if (retRslt && retRegStr != null && retRegStr.Length == 16)
                    {
                        try
                        {
                            var modelTxt = string.Empty;
                            modelTxt = "360-degree camera";
                            if (CheckRegistInfo(retRegStr, modelTxt))
                            {
                                fisheyeOptionRegKey = retRegStr.Substring(0, 4) + "-"
                                    + retRegStr.Substring(4, 4) + "-"
                                    + retRegStr.Substring(8, 4) + "-"
                                    + retRegStr.Substring(12, 4);
                            }
                            else
                            {
                                // Rejected fisheye keys become null and get no row.
                                fisheyeOptionRegKey = null;
                            }
                        }
                        catch
                        {
                            fisheyeOptionRegKey = null;
                        }
                    }
                    else
                    {
                        fisheyeOptionRegKey = null;
                    }

                    if (!string.IsNullOrEmpty(fisheyeOptionRegKey))
                    {
                        string retActFlg = "";
                        string retActSts = "";
                        string retModelName = "";
                        string retMACAddr = "";
                        if (LicenceKeyManage.Instance.GetCheckRegistKeyInfo(retRegStr,
                            ref retActFlg, ref retActSts, ref retModelName, ref retMACAddr))
                        {
                            //テーブルに格納する
                            var newRow = licTable.NewRow();
                            // The model text stored here must match the prefix btnRegist_Click and
                            // RegistLicense test, or a re-registration would drop this line.
                            newRow["RegKey"] = fisheyeOptionRegKey;
                            newRow["ModelName"] = "360-degree camera";
                            newRow["ActSts"] = "Activated";
                            newRow["RegNum"] = retActFlg;
                            newRow["ActFlag"] = true;
                            licTable.Rows.Add(newRow);
                        }
                    }
                }

                //*** WV-ASE902用（4モニター対応） ***
                if (!string.IsNullOrEmpty(fourMonitorOptionRegKey))
                {
                    // Same steps for the four-monitor key; its RegNum is written back after
                    // "905=".
                    string retRegStr = string.Empty;
                    bool retRslt = LicenceKeyManage.Instance.GetRegistKeyFromRegistrationNo(fourMonitorOptionRegKey, ref retRegStr);
                    if (retRslt && retRegStr != null && retRegStr.Length == 16)
                    {
                        try
                        {
                            var modelTxt = string.Empty;
                            modelTxt = "WV-ASE902";
                            if (CheckRegistInfo(retRegStr, modelTxt))
                            {
                                fourMonitorOptionRegKey = retRegStr.Substring(0, 4) + "-"
                                    + retRegStr.Substring(4, 4) + "-"
                                    + retRegStr.Substring(8, 4) + "-"
                                    + retRegStr.Substring(12, 4);
                            }
                            else
                            {
                                // Rejected four-monitor keys become null and get no row.
                                fourMonitorOptionRegKey = null;
                            }
                        }
                        catch
                        {
                            fourMonitorOptionRegKey = null;
                        }
                    }
                    else
                    {
                        fourMonitorOptionRegKey = null;
                    }

                    if (!string.IsNullOrEmpty(fourMonitorOptionRegKey))
                    {
                        string retActFlg = "";
                        string retActSts = "";
                        string retModelName = "";
                        string retMACAddr = "";
                        if (LicenceKeyManage.Instance.GetCheckRegistKeyInfo(retRegStr,
                            ref retActFlg, ref retActSts, ref retModelName, ref retMACAddr))
                        {
                            //テーブルに格納する
                            var newRow = licTable.NewRow();
                            newRow["RegKey"] = fourMonitorOptionRegKey;
                            newRow["ModelName"] = "WV-ASE902";
                            newRow["ActSts"] = "Activated";
                            newRow["RegNum"] = retActFlg;
                            newRow["ActFlag"] = true;
                            licTable.Rows.Add(newRow);
                        }
                    }
                }
            }
            // 条件によって押せなくする必要があるかチェックする
            btnAdd.IsEnabled = true;
            // Reached only when every check above passed; right after loading every row is
            // activated, so SetupRegisterButton leaves Register disabled.
            SetupRegisterButton();
        }

        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            // Stays empty, so the dialog opens without a key filled in.
            var newActCode = string.Empty;

            var curtime = DateTime.Now;
            var dlgResult = new MiddleItemReleaseKey(newActCode, curtime.ToString());
            dlgResult.Owner = System.Windows.Window.GetWindow(this);
            // The dialog receives the current MAC address and may return a different one, which
            // then replaces macAddr and the MPR ID.
            dlgResult.MACAddress = macAddr;
            // Since InitializeFromRegKeys always sets _asc970ver above the threshold, the dialog
            // opens with _onlyFireAlarm false.
            if (_asc970ver > ALLCHECK_VERSION)
            {
                dlgResult._onlyFireAlarm = false;
            }
            else
            {
                dlgResult._onlyFireAlarm = true;

            }
            dlgResult.ShowDialog();

            // When the dialog leaves _chkRegistKey false, the table and the MAC address stay
            // unchanged.
            if (!dlgResult._chkRegistKey)
            {
                return;
            }
            // A MAC address changed in the dialog is adopted before the key fields are checked, so
            // it stays even if the fields are empty and no row is added.
            if (macAddr != dlgResult.MACAddress)
            {
                macAddr = dlgResult.MACAddress;
                LicenceKeyManage.Instance.CreateMPRIDInfo(
                   macAddr, destCode);
                txtMPRID.Text = LicenceKeyManage.Instance.MPRIDInfo;
            }
            // All four key groups must be non-empty; the row key is then "g1-g2-g3-g4".
            if (string.IsNullOrEmpty(dlgResult.txtRegistrationKey1.Text)
                || string.IsNullOrEmpty(dlgResult.txtRegistrationKey2.Text)
                || string.IsNullOrEmpty(dlgResult.txtRegistrationKey3.Text)
                || string.IsNullOrEmpty(dlgResult.txtRegistrationKey4.Text))
            {
                return;
            }

            var newRow = licTable.NewRow();
            newRow["RegKey"] = dlgResult.txtRegistrationKey1.Text
                + "-" + dlgResult.txtRegistrationKey2.Text
                + "-" + dlgResult.txtRegistrationKey3.Text
                + "-" + dlgResult.txtRegistrationKey4.Text;
            newRow["ModelName"] = dlgResult.ModelName;
            // New rows are inactive with an empty status, which lets Modify and Delete act on them
            // and makes SetupRegisterButton enable Register.
            newRow["ActSts"] = "";
            newRow["ActFlag"] = false;
            newRow["RegNum"] = dlgResult._RegistrationNo;
            licTable.Rows.Add(newRow);
            
            // 条件によって押せなくする必要があるかチェックする
            SetupRegisterButton();
        }

        private void btnModify_Click(object sender, RoutedEventArgs e)
        {
            // Opens the dialog prefilled with the selected row's four key groups, then writes the
            // edited key, model name and registration number back into that same row.
            MiddleItemReleaseKey dlgResult = null;
            try
            {
                // With no selection the cast yields null and .Row throws, and a key with fewer
                // than four '-' groups throws on indexing; either way the catch returns without
                // opening the dialog.
                var rows = ((DataRowView)grid1.SelectedItem).Row;
                //選択した行の文字列を取得
                string curActCode = (string)rows["RegKey"];
                string[] arrTxt = curActCode.Split('-');
                string actCode1 = arrTxt[0];
                string actCode2 = arrTxt[1];
                string actCode3 = arrTxt[2];
                string actCode4 = arrTxt[3];
                // The undashed key, e.g. "ABCD1234EFGH5678", is what the dialog constructor
                // receives.
                curActCode = actCode1 + actCode2 + actCode3 + actCode4;
                var curtime = DateTime.Now;
                dlgResult = new MiddleItemReleaseKey(curActCode, curtime.ToString());
                dlgResult.txtRegistrationKey1.Text = actCode1;
                dlgResult.txtRegistrationKey2.Text = actCode2;
                dlgResult.txtRegistrationKey3.Text = actCode3;
                dlgResult.txtRegistrationKey4.Text = actCode4;
                dlgResult.Owner = System.Windows.Window.GetWindow(this);
                dlgResult.ShowDialog();
            }
            catch
            {
                return;
            }
            // A dialog closed without _chkRegistKey set leaves the row unchanged.
            if (!dlgResult._chkRegistKey)
            {
                return;
            }
            try
            {
                // The selection is read again after the modal dialog closes; ActFlag and ActSts
                // are left as they were.
                var rows = ((DataRowView)grid1.SelectedItem).Row;
                rows["RegKey"] = dlgResult.txtRegistrationKey1.Text
                    + "-" + dlgResult.txtRegistrationKey2.Text
                    + "-" + dlgResult.txtRegistrationKey3.Text
                    + "-" + dlgResult.txtRegistrationKey4.Text;
                rows["ModelName"] = dlgResult.ModelName;
                rows["RegNum"] = dlgResult._RegistrationNo;
            }
            catch
            {
                return;
            }
        }

        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            DataRowView rows = (DataRowView)grid1.SelectedItem; //選択したセル（単セル、複数セルに対応）取得
            if (rows == null)
            {
                return;
            }
            // Activated rows are never removed here, even if the button is enabled; removing an
            // inactive row also disables Modify and Delete until another row is clicked.
            bool actFlag = (bool)(rows.Row["ActFlag"]);
            if (!actFlag)
            {
                //有効になっていないライセンスの場合のみ
                licTable.Rows.Remove(rows.Row);
                btnModify.IsEnabled = false;
                btnDelete.IsEnabled = false;
            }
            rows = null;
            // 条件によって押せなくする必要があるかチェックする
            SetupRegisterButton();
        }

        /// <summary>
        /// Returns true only when the key's info can be read, CheckRegistKeyIntegrity passes, the
        /// reported model name starts with modelname, and, when retDestFlag is set, a MAC address
        /// is found for this PC.
        /// </summary>
        private bool CheckRegistInfo(string regKey, string modelname)
        {
            var rslt = false;
            var regstr = regKey;
            var flg = false;
            var num = 0;
            var retActFlg = string.Empty;
            var retActSts = string.Empty;
            var retModelName = string.Empty;
            var retMACAddr = string.Empty;
            if (LicenceKeyManage.Instance.GetCheckRegistKeyInfo(regstr,
                ref retActFlg, ref retActSts, ref retModelName, ref retMACAddr))
            {
                string retModelName2 = string.Empty;
                bool retDestFlag = false;

                //登録キーのチェックを行う
                if (LicenceKeyManage.Instance.CheckRegistKeyIntegrity(retActSts, retMACAddr,
                    ref flg, ref num, ref retModelName2, ref retDestFlag))
                {
                    // A prefix match, so the text passed in must be the start of the model name
                    // the key reports.
                    if (retModelName2.StartsWith(modelname))
                    {
                        // With retDestFlag true, GetMyPCMACAddress is asked with the key's MAC
                        // address; a non-empty result replaces macAddr and rebuilds txtMPRID,
                        // while an empty result rejects the key.
                        if (retDestFlag)
                        {
                            //ホストIDがターゲット
                            var tmpMACAddr = LicenceKeyManage.Instance.
                                GetMyPCMACAddress(retMACAddr);

                            if (!string.IsNullOrEmpty(tmpMACAddr))
                            {
                                macAddr = tmpMACAddr;
                                LicenceKeyManage.Instance.CreateMPRIDInfo(
                                    macAddr, destCode);
                                txtMPRID.Text = LicenceKeyManage.Instance.MPRIDInfo;
                                rslt = true;
                            }
                        }
                        else
                        {
                            //ホストIDがターゲットでない場合、正常
                            rslt = true;
                        }
                    }
                }
            }
            // Stays false on every failed step; no exception is caught here, so callers wrap this
            // in try/catch.
            return rslt;
        }

        private void SetupRegisterButton()
        {
            try
            {
                // "ActFlag = false" is a DataTable filter expression; Register is enabled exactly
                // when at least one row is not yet activated, and any filter error disables it.
                var rows = licTable.Select(@"ActFlag = false");
                //アクティブ化されていないライセンスが存在するなら、
                if (rows.Length > 0)
                {
                    //登録ボタンにアクティブ化されていない＝新規登録したライセンスがあることを示す。
                    btnRegister.IsEnabled = true;
                }
                else
                {
                    btnRegister.IsEnabled = false;
                }
            }
            catch
            {
                btnRegister.IsEnabled = false;
            }
        }

        private void btnRegist_Click(object sender, RoutedEventArgs e)
        {
            //確認ダイアログの表示
            var dlgResult = MessageBox.Show(Properties.Resources.msg6211 + Environment.NewLine
                + Properties.Resources.msg6212 + Environment.NewLine
                + Properties.Resources.msg6215 + Environment.NewLine
                + Properties.Resources.msg6216, Properties.Resources.msg6210, MessageBoxButton.OKCancel,
                MessageBoxImage.Information, MessageBoxResult.OK);
            // Any result other than OK, including closing the box, cancels with nothing written.
            if (dlgResult != MessageBoxResult.OK)
            {
                return;
            }
            // Starts at 0, and the loop below sets only -5, -7 or -8, one per duplicated option
            // model; the last duplicate found decides which message is shown.
            int errFlag = 0;
            string Fisheye_CameraRegistKey = string.Empty;
            string FourMonitorRegistKey = string.Empty;
            string FaceMatchRegistKey = string.Empty;

            if (errFlag == 0)
            {
                //登録情報の整合性を確認する
                foreach (DataRow row in licTable.Rows)
                {
                    string modelName = (string)(row["ModelName"]);//モデル名取得
                    // A second row whose model starts with the same text is a duplicate; e.g. two
                    // face-matching rows set errFlag to -5 and nothing is written.
                    if ((modelName != null) && modelName.StartsWith("WV-ASE231"))
                    {
                        if (!string.IsNullOrEmpty(FaceMatchRegistKey))
                        {
                            //重複して登録されている
                            errFlag = -5;
                        }
                        else
                        {
                            FaceMatchRegistKey = (string)(row["RegKey"]);
                        }

                    }
                    if ((modelName != null) && modelName.StartsWith("360-degree camera"))
                    {
                        if (!string.IsNullOrEmpty(Fisheye_CameraRegistKey))
                        {
                            //重複して登録されている
                            errFlag = -7;
                        }
                        else
                        {
                            Fisheye_CameraRegistKey = (string)(row["RegKey"]);
                        }

                    }
                    if ((modelName != null) && modelName.StartsWith("WV-ASE902"))
                    {
                        if (!string.IsNullOrEmpty(FourMonitorRegistKey))
                        {
                            //重複して登録されている
                            errFlag = -8;
                        }
                        else
                        {
                            FourMonitorRegistKey = (string)(row["RegKey"]);
                        }

                    }
                }
            }

            // True only when the text was built and the attempted registry writes succeeded; it
            // triggers closing the panel and the forced logout at the end.
            bool okFlag = false;

            if (errFlag == -1)
            {
                MessageBox.Show(Properties.Resources.msg6204, Properties.Resources.msg6214,
                    MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            else if (errFlag == -2)
            {
                MessageBox.Show(Properties.Resources.msg6205, Properties.Resources.msg6214,
                    MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            else if (errFlag == -3)
            {
                MessageBox.Show(Properties.Resources.msg6206, Properties.Resources.msg6214,
                    MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            else if (errFlag == -4)
            {
                MessageBox.Show(Properties.Resources.msg6207, Properties.Resources.msg6214,
                    MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            else if (errFlag == -5)
            {
                MessageBox.Show(Properties.Resources.msg6218, Properties.Resources.msg6214,
                    MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            else if (errFlag == -6)
            {
                MessageBox.Show(Properties.Resources.msg6219, Properties.Resources.msg6214,
                    MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            else if (errFlag == -7)
            {
                MessageBox.Show(Properties.Resources.msg6223, Properties.Resources.msg6214,
                    MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            else if (errFlag == -8)
            {
                MessageBox.Show(Properties.Resources.msg6224, Properties.Resources.msg6214,
                    MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            else
            {
                //書き込む文字列を作る
                string savStr = string.Empty;
                // Builds the numbered plain text from every row, activated ones included; a
                // duplicate it finds shows its own warning and returns false, so the message below
                // follows it.
                bool rslt = RegistLicense(out savStr);
                if (rslt)
                {
                    // ASE-15
                    toDESStr(ref savStr, secretKey);

                    bool retflg = true;
                    // Each registry value is written only when the table holds a row for that
                    // option; values for options without rows are left as they were.
                    if (!string.IsNullOrEmpty(FaceMatchRegistKey))
                     {
                    retflg = SetRegFaceMatch(savStr);
                    }

                    bool retflg2 = true;
                        if (!string.IsNullOrEmpty(Fisheye_CameraRegistKey))
                        {
                            retflg2 = SetReg360DegreeCamera(savStr);
                        }
                        if (!string.IsNullOrEmpty(FourMonitorRegistKey))
                        {
                            SetRegFourMonitor(savStr);
                        }

                        // Success requires both the face-matching and the fisheye results to be
                        // true; each stays true when its write was not attempted.
                        if (retflg && retflg2 != false)
                    {
                        // Marks every inactive row as activated in the table only; the registry is
                        // not read again here.
                        AllStsActivated();
                        okFlag = true;
                    }
                    else
                    {
                        MessageBox.Show(Properties.Resources.msg6208, Properties.Resources.msg6214,
                            MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }
                else
                {
                    //ローカルディスク書こうに失敗したので、エラーとする
                    MessageBox.Show(Properties.Resources.msg6208, Properties.Resources.msg6214,
                        MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }

            // Runs after both success and failure: Modify and Delete end disabled, Register is
            // recomputed and the selection is cleared, so the user must click a row again.
            if (btnModify.IsEnabled)
            {
                //変更ボタンが押せるようになっている場合。
                //ボタンを押せなくする。
                btnModify.IsEnabled = false;
            }
            if (btnDelete.IsEnabled)
            {
                //削除ボタンが押せるようになっている場合。
                //ボタンを押せなくする。
                btnDelete.IsEnabled = false;
            }
            // 条件によって押せなくする必要があるかチェックする
            SetupRegisterButton();
            grid1.SelectedIndex = -1;
            // btnLicense_Click toggles, so calling it with null arguments closes the panel when it
            // is open; onForceLogout is raised after that.
            if (okFlag)
            {
                //ライセンス状態が変化している場合はライセンスを閉じる
                btnLicense_Click(null, null);
                if (this.onForceLogout != null)
                {
                    this.onForceLogout(null, null);
                }
            }
            return;
        }

        private void AllStsActivated()
        {
            try
            {
                // Only rows with ActFlag false change; each gets status "Activated" and stops
                // being editable. An error is swallowed and leaves the remaining rows as they
                // were.
                var rows = licTable.Select(@"ActFlag = false");
                //アクティブ化されていないライセンスが存在するなら、アクティブ化済みにする
                if (rows.Length > 0)
                {
                    foreach (DataRow row in rows)
                    {
                        row["ActSts"] = "Activated";
                        row["ActFlag"] = true;
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Writes a three-byte file named REBOOT_FILE_NAME into the current directory, replacing
        /// any existing one; any write error returns false instead of throwing.
        /// </summary>
        private bool MakeRebootFile()
        {
            //mpurebootファイル生成
            byte[] buf = new byte[3];
            buf[0] = 0x1b;
            buf[1] = 0x0d;
            buf[2] = 0x0a;

            try
            {
                File.WriteAllBytes(REBOOT_LOCAL_FILE_PATH + REBOOT_FILE_NAME, buf);
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Exceptions from File.Delete reach the caller; a missing file in an existing directory
        /// does not throw.
        /// </summary>
        private void DeleteFile(string fileFullPath)
        {
            File.Delete(fileFullPath);
        }

        /// <summary>
        /// ライセンス一覧から登録情報の文字列を作成する
        /// </summary>
        private bool RegistLicense(out string strLicInfo)
        {
            // strLicInfo stays empty on every false return; only a complete pass over the table
            // assigns the built text.
            strLicInfo = "";
            var sbAllLic = new StringBuilder();

            // Layout matches what GetInformationFromLicInfo parses: "0=" MAC, "1=" destination,
            // then one "NNN=" line per option carrying the row's RegNum, each ending in
            // Environment.NewLine; one face-matching row gives three lines.
            sbAllLic.Append("0=");
            sbAllLic.Append(macAddr);
            sbAllLic.Append(Environment.NewLine);
            sbAllLic.Append("1=");
            sbAllLic.Append(destCode);
            sbAllLic.Append(Environment.NewLine);

            bool bAscLicAdd = false;
            bool bAsmLicAdd = false;
            bool bFireOption = false;
            bool bFMOption = false;
            bool bFisheye_CameraOption = false;
            bool bFourMonitorOption = false;

            // Rows are taken in table order, activated ones included, so the text holds every
            // listed license with a known model prefix; rows matching none of the prefixes add
            // nothing.
            foreach (DataRow row in licTable.Rows)
            {

                var regKey = (string)(row["RegKey"]);//登録キー取得
                var modelName = (string)(row["ModelName"]);//モデル名取得
                var regNum = (string)(row["RegNum"]);

                if ((modelName != null) && modelName.StartsWith("WV-ASC970"))
                {
                    // The two main-product lines are written only above ALLCHECK_VERSION; the
                    // option lines below have no such condition.
                    if (_asc970ver > ALLCHECK_VERSION)
                    {
                        // A second row with the same model prefix shows a warning and abandons the
                        // whole text, so nothing is saved.
                        if (bAscLicAdd)
                        {
                            //重複して登録されている
                            MessageBox.Show(Properties.Resources.msg6204, Properties.Resources.msg6214,
                                MessageBoxButton.OK, MessageBoxImage.Warning);
                            return false;
                        }
                        else
                        {
                            //登録情報を取得する
                            sbAllLic.Append("901=");
                            sbAllLic.Append(regNum);
                            sbAllLic.Append(Environment.NewLine);
                            bAscLicAdd = true;
                        }
                    }
                }
                else if ((modelName != null) && modelName.StartsWith("WV-CALRIVEX"))
                {
                    if (_asc970ver > ALLCHECK_VERSION)
                    {
                        if (bAsmLicAdd)
                        {
                            //重複して登録されている
                            MessageBox.Show(Properties.Resources.msg6205, Properties.Resources.msg6214,
                                MessageBoxButton.OK, MessageBoxImage.Warning);
                            return false;
                        }
                        else
                        {
                            //登録情報を取得する
                            sbAllLic.Append("902=");
                            sbAllLic.Append(regNum);
                            sbAllLic.Append(Environment.NewLine);
                            bAsmLicAdd = true;
                        }
                    }
                }
                else if ((modelName != null) && modelName.StartsWith("WV-ASE901"))
                {
                    // Same duplicate rule for the "903=" line.
                    if (bFireOption)
                    {
                        //重複して登録されている
                        MessageBox.Show(Properties.Resources.msg6206, Properties.Resources.msg6214,
                            MessageBoxButton.OK, MessageBoxImage.Warning);
                        return false;
                    }
                    else
                    {
                        //登録情報を取得する
                        sbAllLic.Append("903=");
                        sbAllLic.Append(regNum);
                        sbAllLic.Append(Environment.NewLine);
                        bFireOption = true;
                    }
                }
                else if ((modelName != null) && modelName.StartsWith("WV-ASE231"))
                {
                    // Duplicate face-matching rows abort with the message btnRegist_Click uses for
                    // errFlag -5, though that loop already catches this case first.
                    if (bFMOption)
                    {
                        //重複して登録されている
                        MessageBox.Show(Properties.Resources.msg6218, Properties.Resources.msg6214,
                            MessageBoxButton.OK, MessageBoxImage.Warning);
                        return false;
                    }
                    else
                    {
                        //登録情報を取得する
                        sbAllLic.Append("904=");
                        sbAllLic.Append(regNum);
                        sbAllLic.Append(Environment.NewLine);
                        bFMOption = true;
                    }
                }
                else if ((modelName != null) && modelName.StartsWith("360-degree camera"))
                {
                    // Same duplicate rule for the "999=" line.
                    if (bFisheye_CameraOption)
                    {
                        //重複して登録されている
                        MessageBox.Show(Properties.Resources.msg6223, Properties.Resources.msg6214,
                            MessageBoxButton.OK, MessageBoxImage.Warning);
                        return false;
                    }
                    else
                    {
                        //登録情報を取得する
                        sbAllLic.Append("999=");
                        sbAllLic.Append(regNum);
                        sbAllLic.Append(Environment.NewLine);
                        bFisheye_CameraOption = true;
                    }
                }
                else if ((modelName != null) && modelName.StartsWith("WV-ASE902"))
                {
                    // Same duplicate rule for the "905=" line.
                    if (bFourMonitorOption)
                    {
                        //重複して登録されている
                        MessageBox.Show(Properties.Resources.msg6224, Properties.Resources.msg6214,
                            MessageBoxButton.OK, MessageBoxImage.Warning);
                        return false;
                    }
                    else
                    {
                        //登録情報を取得する
                        sbAllLic.Append("905=");
                        sbAllLic.Append(regNum);
                        sbAllLic.Append(Environment.NewLine);
                        bFourMonitorOption = true;
                    }
                }
            }
            // Reached only when no duplicate was found; the caller encrypts this text before
            // saving it.
            strLicInfo = sbAllLic.ToString();
            return true;
        }

        /// <summary>
        /// ヘルプ表示ボタンのクリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnHelp_click(object sender, RoutedEventArgs e)
        {
            DispHelp();
        }

        /// <summary>
        /// HELPを表示する
        /// </summary>
        private void DispHelp()
        {
            string strShellPath = strEngHelpFileName;
            // nLang is a local fixed at 0, so strEngHelpFileName is the file opened.
            int nLang = 0;
            if (nLang == 1)
            {
                strShellPath = strCHHelpFileName;
            }

            // Checked relative to the current directory; a missing file shows msg6217 instead of
            // failing in ShowHelp.
            if (File.Exists(strShellPath))
            {
                // HELP 表示
                System.Windows.Forms.Help.ShowHelp(null, strShellPath);
            }
            else
            {
                // ファイルがないとき

                MessageBox.Show(Properties.Resources.msg6217, Properties.Resources.msg6214,
                        MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// ヘルプコマンド実行時処理
        /// </summary>
        private void HelpExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Handler for the routed Help command, so the key binding and the help button open the
            // same file.
            DispHelp();
        }

        /// <summary>
        /// ヘルプコマンドは常に実行可能
        /// </summary>
        private void CanHelpExecuted(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }


        // ASE-15

        private string GetRegFaceMatch()
        {
            // Uses a fresh ClsRegAccess; an exception is traced and becomes null, which
            // InitializeFromRegKeys treats as a reason to try the next value.
            string regVal = null;
            try
            {
                ClsRegAccess instRegAces = new ClsRegAccess();
                instRegAces.getRegist(@"SOFTWARE\Lorvolin\CALRIVEX\FaceMatching", "ASE231", out regVal);
            }
            catch (Exception e)
            {
                Trace.WriteLine("GetRegFaceMatch Error:" + e.Message);
                regVal = null;
            }
            return regVal;
        }

        private string GetRegFisheye()
        {
            // Second value tried on load, only when the face-matching value is null or empty.
            string regVal = null;
            try
            {
                ClsRegAccess instRegAces = new ClsRegAccess();
                instRegAces.getRegist(@"SOFTWARE\Lorvolin\CALRIVEX\FaceMatching", "ASE999", out regVal);
            }
            catch (Exception e)
            {
                Trace.WriteLine("GetRegFisheye Error:" + e.Message);
                regVal = null;
            }
            return regVal;
        }

        private string GetRegFourMonitor()
        {
            // Last value tried on load; a null result here leads to the default license text.
            string regVal = null;
            try
            {
                ClsRegAccess instRegAces = new ClsRegAccess();
                instRegAces.getRegist(@"SOFTWARE\Lorvolin\CALRIVEX\FaceMatching", "ASE902", out regVal);
            }
            catch (Exception e)
            {
                Trace.WriteLine("GetRegFourMonitor Error:" + e.Message);
                regVal = null;
            }
            return regVal;
        }

        private bool SetRegFaceMatch(string regkey)
        {
            // Returns false without writing for null or empty input, which is what toDESStr leaves
            // on failure; a write exception is traced and also gives false.
            bool rslt = false;
            try
            {
                if (!string.IsNullOrEmpty(regkey))
                {
                    ClsRegAccess instRegAces = new ClsRegAccess();
                    instRegAces.setRegData(@"SOFTWARE\Lorvolin\CALRIVEX\FaceMatching", "ASE231", regkey);
                    rslt = true;
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine("SetRegFaceMatch Error:" + e.Message);
                rslt = false;
            }
            return rslt;
        }

        private bool SetReg360DegreeCamera(string regkey)
        {
            // Same rules as SetRegFaceMatch, for the fisheye value that GetRegFisheye reads.
            bool rslt = false;
            try
            {
                if (!string.IsNullOrEmpty(regkey))
                {
                    ClsRegAccess instRegAces = new ClsRegAccess();
                    instRegAces.setRegData(@"SOFTWARE\Lorvolin\CALRIVEX\FaceMatching", "ASE999", regkey);
                    rslt = true;
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine("SetRegFisheye Error:" + e.Message);
                rslt = false;
            }
            return rslt;
        }

        private bool SetRegFourMonitor(string regkey)
        {
            // Same rules as SetRegFaceMatch, for the four-monitor value; btnRegist_Click does not
            // check its result.
            bool rslt = false;
            try
            {
                if (!string.IsNullOrEmpty(regkey))
                {
                    ClsRegAccess instRegAces = new ClsRegAccess();
                    instRegAces.setRegData(@"SOFTWARE\Lorvolin\CALRIVEX\FaceMatching", "ASE902", regkey);
                    rslt = true;
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine("SetRegFourMonitor Error:" + e.Message);
                rslt = false;
            }
            return rslt;
        }

        // ASE-15 データ復号メソッド
        /// <summary>
        /// 指定したKeyで、Base64文字列のデータを復号する。（DES共通鍵方式)
        /// </summary>
        /// <param name="strOrigin">変換する文字列。復号結果、失敗時は空文字が入る</param>
        /// <param name="Key">変換Key 8byte</param>
        public void fromDESStr(ref string strOrigin, byte[] Key)
        {
            //暗号化文字列が引数に入っているので 復号する。
            if (!String.IsNullOrEmpty(strOrigin))
            { 
                // Base64-decodes, then DES-decrypts with Key used as both key and IV;
                // DESCryptoServiceProvider defaults to CBC mode and PKCS7 padding, the same
                // settings toDESStr uses, so the two round-trip.
                try
                {
                    byte[] buf = Convert.FromBase64String(strOrigin);

                    DESCryptoServiceProvider des = new DESCryptoServiceProvider();   
                    // The DES key must be 8 bytes; any other length makes this setter throw and
                    // the catch empties the string.
                    des.Key = Key;
                    des.IV = Key;
                    ICryptoTransform decryptor = des.CreateDecryptor();   //復号方法をするためのインスタンスの作成
                    // Invalid Base64, a wrong key or bad padding all throw and end in the catch,
                    // which leaves an empty string rather than the encrypted text.
                    byte[] decrypted = decryptor.TransformFinalBlock(buf, 0, buf.Length);   //文字列を復号化
                    decryptor.Dispose();  

                    //文字列に変換
                    strOrigin = Encoding.UTF8.GetString(decrypted);
                }
                catch
                {
                    strOrigin = string.Empty;
                }

            }
        }

        /// <summary>
        /// Encrypts the UTF-8 bytes and stores the result as Base64; null stays null, while an
        /// empty string still encrypts to one padded 8-byte block and so comes back non-empty.
        /// </summary>
        public void toDESStr(ref string strOrigin, byte[] Key)
        {
            //平文が引数に入っているので 暗号化する。
            if (strOrigin != null)
            {
                try
                {
                    DESCryptoServiceProvider des = new DESCryptoServiceProvider();

                    // Key and IV are the same bytes, matching fromDESStr; a key that is not 8
                    // bytes throws here and the result becomes an empty string.
                    des.Key = Key;
                    des.IV = Key;

                    byte[] buf = System.Text.Encoding.UTF8.GetBytes(strOrigin);      
                    ICryptoTransform encryptor = des.CreateEncryptor();   //暗号化方法をするためのインスタンスの作成
                    byte[] encrypted = encryptor.TransformFinalBlock(buf, 0, buf.Length);   //文字列を暗号化
                    encryptor.Dispose();

                    strOrigin= Convert.ToBase64String(encrypted);
                }
                catch
                {
                    strOrigin = string.Empty;
                }
            }
        }

        #endregion //ASE-15

        /// <summary>
        /// ライセンス画面を閉じる
        /// </summary>
        public void CloseLicense()
        {
            // The same closed state btnLicense_Click tests for; LicenseInitialize calls this first
            // so the panel starts closed and the first button click opens it.
            btnLicense.Content = Properties.Resources.msg6220;
            sp_License.Visibility = Visibility.Hidden;
        }
    }
}
