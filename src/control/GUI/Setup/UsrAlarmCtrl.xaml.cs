/*
 * Edits the alarm settings kept under one registry key: buzzer mode and count, map use, popup
 * display and playback pre-time. When the control becomes visible, each value is read with a
 * default and a min/max range, copied into a ChgBefore* baseline and shown in its control. Change
 * handlers compare the on-screen value with that baseline to set or clear one dirty flag per
 * setting. AlmSubmitClick or opeRegData then writes each flagged value, moves its baseline to the
 * new value, clears the flag and raises MySetRegistMes; AlmResetClick puts the baselines back on
 * screen.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using CALRIVEX.Lib.OperationLog;
using CALRIVEX.Lib.RegistryAccess;
using CALRIVEX.Lib.Common;

namespace CALRIVEX.control.GUI.Setup
{
    /// -----------------------------------------------------------------------------
    /// Project	 : ASM970V4
    /// File     : UsrAlarmCtrl.xaml.cs
    /// 	 
    /// <summary>ALARM 設定コントロールクラス</summary>
    /// -----------------------------------------------------------------------------
    public partial class UsrAlarmCtrl : UserControl
    {
        /// <summary>
        /// Every read and write in this class uses this one key. The _RP_ constants below are the
        /// value names under it and are also the payload passed to MySetRegistMes.
        /// </summary>
        private const string _T_ALARM = "SOFTWARE\\Lorvolin\\CALRIVEX\\Alarm";   //レジストリキー
        private const string _RP_BuzzerTime = "BuzzerTime";
        private const string _RP_BuzzerMode = "BuzzerMode";
        private const string _RP_Map = "Map";
        private const string _RP_PopupDisp = "PopupDisp";
        private const string _RP_PlaybackPreTime = "PlaybackPreTime";

        /// <summary>
        /// Default and inclusive range passed to getRegData for the buzzer count;
        /// txttimes_TextChanged enforces the same 1 to 10 range on typed input.
        /// </summary>
        private const int _BUZZER_TIME_DEF = 3;
        private const int _BUZZER_TIME_MIN = 1;
        private const int _BUZZER_TIME_MAX = 10;

        /// <summary>
        /// Inclusive range for the playback pre-time, used both when reading the registry and when
        /// clamping typed or restored text; the read default of 5 is given inline in
        /// UserControl_IsVisibleChanged.
        /// </summary>
        private const int _PlaybackPreTimeMinValue = 0;
        private const int _PlaybackPreTimeMaxValue = 30;

        /// <summary>
        /// These numbers are what is stored in the BuzzerMode registry value, so renumbering them
        /// would change the meaning of saved data.
        /// </summary>
        private enum _BuzzerMode_SelectedIndex
        {
            OFF = 0,
            ON = 1,
            Forever = 2
        }

        private enum _Map_SelectedIndex
        {
            NotUse = 0,
            Use = 1
        }

        private enum _Popup_SelectedIndex
        {
            Hidden = 0,
            Shown = 1
        }

        /// <summary>
        /// Created in the constructor and used for every registry access in this control.
        /// </summary>
        private ClsRegAccess lRegAccess;                                        //iniファイルアクセス 

        /// <summary>
        /// Each _blnChg*Flg is true while its control differs from the matching ChgBefore*
        /// baseline. Handlers set it on a difference and clear it when the value is brought back,
        /// and a save clears it once the value is written.
        /// </summary>
        private bool _blnChgBuzzerModeFlg = false;
        public bool blnChgBuzzerModeFlg
        {
            get { return _blnChgBuzzerModeFlg; }
            set { _blnChgBuzzerModeFlg = value; }
        }

        private bool _blnChgBuzzerTimeFlg = false;
        public bool blnChgBuzzerTimeFlg
        {
            get { return _blnChgBuzzerTimeFlg; }
            set { _blnChgBuzzerTimeFlg = value; }
        }

        private bool _blnChgMapFlg = false;
        public bool blnChgMapFlg
        {
            get { return _blnChgMapFlg; }
            set { _blnChgMapFlg = value; }
        }

        private bool _blnChgPopupFlg = false;
        public bool blnChgPopupFlg
        {
            get { return _blnChgPopupFlg; }
            set { _blnChgPopupFlg = value; }
        }

        private bool _blnChgPlaybackPreTimeFlg = false;
        public bool blnChgPlaybackPreTimeFlg
        {
            get { return _blnChgPlaybackPreTimeFlg; }
            set { _blnChgPlaybackPreTimeFlg = value; }
        }

        /// <summary>
        /// True if any one setting is pending; assigning sets or clears all five flags at once
        /// without touching the baselines or the controls.
        /// </summary>
        public bool blnAllChgFlg
        {
            get
            {
                return _blnChgBuzzerModeFlg || _blnChgBuzzerTimeFlg || _blnChgMapFlg
                    || _blnChgPopupFlg || _blnChgPlaybackPreTimeFlg;
            }
            set
            {
                _blnChgBuzzerModeFlg = value;
                _blnChgBuzzerTimeFlg = value;
                _blnChgMapFlg = value;
                _blnChgPopupFlg = value;
                _blnChgPlaybackPreTimeFlg = value;
            }
        }
        public int UserID
        {
            get;
            set;
        }

        /// <summary>
        /// Last loaded or last saved value of each setting; the dirty flags compare against these,
        /// and AlmResetClick restores them.
        /// </summary>
        private int ChgBeforeBuzzerMode;
        private int ChgBeforeBuzzerTime;
        private int ChgBeforeMap;
        private int ChgBeforePopup;
        private int ChgBeforePlaybackPreTime;

        /// <summary>
        /// Raised once for each setting written during a save, with the registry value name inside
        /// RecvArg. A buzzer save raises it once, naming BuzzerMode if the mode was written and
        /// BuzzerTime otherwise.
        /// </summary>
        public event EventHandler<RecvArg> MySetRegistMes;

        /// -----------------------------------------------------------------------------
        /// <summary>コンストラクタ</summary> 
        public UsrAlarmCtrl()
        {
            InitializeComponent();
            // Must exist before the control is shown, because UserControl_IsVisibleChanged reads
            // through it as soon as IsVisible turns true.
            lRegAccess = new ClsRegAccess();        //ローカル変数new
        }

        /// -----------------------------------------------------------------------------
        /// <summary>MAP オペレーションレジスト(二重化)</summary> 
        private void opeRegMap()
        {
            int nMap = 0;

            // Nothing is written unless chkMap_Click has marked the map setting changed; an
            // unchecked or indeterminate box is stored as 0.
            if (_blnChgMapFlg)
            {
                if (chkMap.IsChecked == true)
                {
                    nMap = 1;
                }
                else
                {
                    nMap = 0;
                }

                lRegAccess.setRegData(_T_ALARM, _RP_Map, nMap);
                // Moving the baseline to the written value makes later clicks compare against what
                // is now saved.
                ChgBeforeMap = nMap;
                _blnChgMapFlg = false;

                // ｵﾍﾟﾚｰｼｮﾝﾛｸﾞ記録
                try
                {
                    // The empty catch keeps a logging exception from interrupting the save, which
                    // has already been written; the event below is still raised.
                    clsCtrlOpeLog.Setup.Alarm.Write(clsCtrlOpeLog.Setup.Alarm.OpeType.MapDispSet, false);
                }
                catch { }

                if (MySetRegistMes != null) MySetRegistMes(this, new RecvArg(new EventArgs(), _RP_Map));
            }
        }

        /// -----------------------------------------------------------------------------
        /// <summary>ポップアップ表示 オペレーションレジスト(二重化)</summary> 
        private void opeRegPopup()
        {
            // Shown is the starting value, so only an explicit false checkbox state stores Hidden
            // and a null state is saved as Shown.
            int nPopup = (int)_Popup_SelectedIndex.Shown;

            if (_blnChgPopupFlg)
            {
                if (chkPopup.IsChecked == false)
                {
                    nPopup = (int)_Popup_SelectedIndex.Hidden;
                }

                lRegAccess.setRegData(_T_ALARM, _RP_PopupDisp, nPopup);
                ChgBeforePopup = nPopup;
                _blnChgPopupFlg = false;

                if (MySetRegistMes != null) MySetRegistMes(this, new RecvArg(new EventArgs(), _RP_PopupDisp));
            }
        }

        /// -----------------------------------------------------------------------------
        /// <summary>再生プレタイム オペレーションレジスト(二重化)</summary> 
        private void opeRegPlaybackPreTime()
        {
            int nPlaybackPreTime = _PlaybackPreTimeMinValue;

            if (_blnChgPlaybackPreTimeFlg)
            {
                // Text that does not parse falls back to 0, the lower bound. Normally the text is
                // already a clamped number because txtPlaybackPreTime_TextChanged rewrites it.
                if (!int.TryParse(txtPlaybackPreTime.Text, out nPlaybackPreTime))
                {
                    nPlaybackPreTime = _PlaybackPreTimeMinValue;
                }

                lRegAccess.setRegData(_T_ALARM, _RP_PlaybackPreTime, nPlaybackPreTime);
                ChgBeforePlaybackPreTime = nPlaybackPreTime;
                _blnChgPlaybackPreTimeFlg = false;

                if (MySetRegistMes != null) MySetRegistMes(this, new RecvArg(new EventArgs(), _RP_PlaybackPreTime));
            }
        }

        /// -----------------------------------------------------------------------------
        /// <summary>ブザー回数設定状態変更処理</summary> 
        /// 
        /// <param name="Mode">設定回数</param>
        private void chgBuzzerMode(int Mode)
        {
            int BuzzerTime;

            switch (Mode)
            {
                case (int)_BuzzerMode_SelectedIndex.OFF:
                    rdBtn_off.IsChecked = true;
                    break;

                case (int)_BuzzerMode_SelectedIndex.ON:
                    // For ON, the count text is refilled from the registry rather than from
                    // ChgBeforeBuzzerTime. OFF and Forever leave txttimes untouched, and any other
                    // value checks no button.
                    rdBtn_times.IsChecked = true;

                    //ブザー回数は秒に依存する為、再描画
                    BuzzerTime = lRegAccess.getRegData(_T_ALARM, _RP_BuzzerTime,
                                                        _BUZZER_TIME_DEF,
                                                        _BUZZER_TIME_MIN, _BUZZER_TIME_MAX);
                    txttimes.Text = BuzzerTime.ToString();
                    break;

                case (int)_BuzzerMode_SelectedIndex.Forever:
                    rdBtn_eternity.IsChecked = true;
                    break;

                default:
                    break;
            }
        }

        /// -----------------------------------------------------------------------------
        /// <summary>マップ状態変更処理</summary> 
        /// 
        /// <param name="nMap">マップ使用設定</param>
        private void chgMap(int nMap)
        {
            // Only the value 1 checks the box; 0 and any other number leave it unchecked.
            if (nMap == (int)_Map_SelectedIndex.Use)
            {
                chkMap.IsChecked = true;
            }
            else
            {
                chkMap.IsChecked = false;
            }
        }

        /// -----------------------------------------------------------------------------
        /// <summary>ポップアップ表示状態変更処理</summary> 
        /// 
        /// <param name="value">ポップアップ表示設定</param>
        private void chgPopup(int value)
        {
            // Only 0 unchecks the box, and every other number shows it checked.
            if (value == (int)_Popup_SelectedIndex.Hidden)
            {
                chkPopup.IsChecked = false;
            }
            else
            {
                chkPopup.IsChecked = true;
            }
        }

        /// -----------------------------------------------------------------------------
        /// <summary>再生プレタイム再読み込み</summary> 
        /// 
        /// <param name="value">再生プレタイム</param>
        private void chgPlaybackPreTime(int value)
        {
            // Out-of-range values are clamped before display, so 45 shows as 30 and -3 as 0.
            // Assigning the text fires txtPlaybackPreTime_TextChanged, which compares the value
            // with the baseline.
            if (value < _PlaybackPreTimeMinValue)
            {
                txtPlaybackPreTime.Text = _PlaybackPreTimeMinValue.ToString();
            }
            else if (_PlaybackPreTimeMaxValue < value)
            {
                txtPlaybackPreTime.Text = _PlaybackPreTimeMaxValue.ToString();
            }
            else
            {
                txtPlaybackPreTime.Text = value.ToString();
            }
        }

        /// -----------------------------------------------------------------------------
        /// <summary>Visibility変更イベントハンドラ</summary> 
        /// 
        /// <param name="sender">なし</param>
        /// <param name="e">なし</param>
        private void UserControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            int BuzzerTime = 0;            //ブザー回数
            int BuzzerMode = (int)_BuzzerMode_SelectedIndex.ON;    //ブザー回数ラジオボタン
            int Map = (int)_Map_SelectedIndex.NotUse;  //使用しない
            int value = (int)_Popup_SelectedIndex.Shown;  //表示
            int nPtime = 0;

            // Loading happens only when the control becomes visible; hiding it neither saves nor
            // discards anything.
            if (this.IsVisible == true)
            {
                //ブザー回数
                BuzzerTime = lRegAccess.getRegData(_T_ALARM, _RP_BuzzerTime,
                                                    _BUZZER_TIME_DEF,
                                                    _BUZZER_TIME_MIN, _BUZZER_TIME_MAX);
                // The baseline is set before the text. The TextChanged handler fired by this
                // assignment therefore finds the value equal to its baseline and does not mark it
                // changed. Mode, map, popup and pre-time below follow the same order.
                ChgBeforeBuzzerTime = BuzzerTime;
                txttimes.Text = BuzzerTime.ToString();

                //ブザー
                BuzzerMode = lRegAccess.getRegData(_T_ALARM, _RP_BuzzerMode,
                                                    (int)_BuzzerMode_SelectedIndex.ON,
                                                    (int)_BuzzerMode_SelectedIndex.OFF, (int)_BuzzerMode_SelectedIndex.Forever);
                // For mode ON, chgBuzzerMode reads BuzzerTime again and writes the same number
                // into txttimes.
                ChgBeforeBuzzerMode = BuzzerMode;
                chgBuzzerMode(BuzzerMode);

                //Map
                Map = lRegAccess.getRegData(_T_ALARM, _RP_Map, (int)_Map_SelectedIndex.NotUse,
                                            (int)_Map_SelectedIndex.NotUse, (int)_Map_SelectedIndex.Use);
                ChgBeforeMap = Map;
                chgMap(Map);

                //PopupDisp
                value = lRegAccess.getRegData(_T_ALARM, _RP_PopupDisp, (int)_Popup_SelectedIndex.Shown,
                                              (int)_Popup_SelectedIndex.Hidden, (int)_Popup_SelectedIndex.Shown);
                ChgBeforePopup = value;
                chgPopup(value);

                //PlaybackPreTime
                nPtime = lRegAccess.getRegData(_T_ALARM, _RP_PlaybackPreTime, 5, _PlaybackPreTimeMinValue, _PlaybackPreTimeMaxValue);
                ChgBeforePlaybackPreTime = nPtime;
                chgPlaybackPreTime(nPtime);
            }
        }

        /// -----------------------------------------------------------------------------
        /// <summary>保存ボタンクリック</summary> 
        public void AlmSubmitClick()
        {
            //設定データ登録
            opeRegBuzzerTime();
            // Buzzer is saved first, then map, popup and pre-time. Each writer does nothing when
            // its flag is clear, so a save with no changes writes nothing and raises no events.
            opeRegMap();
            opeRegPopup();
            opeRegPlaybackPreTime();
        }

        /// -----------------------------------------------------------------------------
        /// <summary>設定値反映</summary> 
        public void opeRegData()
        {
            //設定データ登録
            opeRegBuzzerTime();
            // Same sequence as AlmSubmitClick, so a caller can apply pending edits without a
            // button click.
            opeRegMap();
            opeRegPopup();
            opeRegPlaybackPreTime();
        }

        /// -----------------------------------------------------------------------------
        /// <summary>ブザー鳴動時間 オペレーションレジスト(二重化)</summary> 
        private void opeRegBuzzerTime()
        {
            // The mode is read from the radio buttons in the order off, eternity, times; if none
            // is checked, the mode stays 0 (OFF).
            int BuzzerMode = 0;     //0:OFF 1:ON 2:Forever
            int nTime = 0;

            if (_blnChgBuzzerModeFlg)
            {
                if (rdBtn_off.IsChecked == true)
                {
                    BuzzerMode = (int)_BuzzerMode_SelectedIndex.OFF;
                }
                else if (rdBtn_eternity.IsChecked == true)
                {
                    BuzzerMode = (int)_BuzzerMode_SelectedIndex.Forever;
                }
                else if (rdBtn_times.IsChecked == true)
                {
                    BuzzerMode = (int)_BuzzerMode_SelectedIndex.ON;
                    // With ON selected, the count is written along with the mode and its flag is
                    // cleared, so the count-only branch below is skipped. With OFF or Forever, the
                    // count is not written and a pending count flag stays set.
                    nTime = int.Parse(txttimes.Text);
                    lRegAccess.setRegData(_T_ALARM, _RP_BuzzerTime, nTime);
                    ChgBeforeBuzzerTime = nTime;
                    _blnChgBuzzerTimeFlg = false;
                }

                // Baseline and registry mode are updated together; the event names BuzzerMode even
                // when the count was written as well.
                ChgBeforeBuzzerMode = BuzzerMode;
                lRegAccess.setRegData(_T_ALARM, _RP_BuzzerMode, BuzzerMode);
                _blnChgBuzzerModeFlg = false;

                // ｵﾍﾟﾚｰｼｮﾝﾛｸﾞ記録
                try
                {
                    clsCtrlOpeLog.Setup.Alarm.Write(clsCtrlOpeLog.Setup.Alarm.OpeType.BuzzerSet, false);
                }
                catch { }

                if (MySetRegistMes != null) MySetRegistMes(this, new RecvArg(new EventArgs(), _RP_BuzzerMode));

            }
            else if (_blnChgBuzzerTimeFlg == true)
            {
                // Reached only when the count changed and the mode did not; the count is written
                // under BuzzerTime, and the event names BuzzerTime.
                nTime = int.Parse(txttimes.Text);
                lRegAccess.setRegData(_T_ALARM, _RP_BuzzerTime, nTime);
                ChgBeforeBuzzerTime = nTime;
                _blnChgBuzzerTimeFlg = false;

                // ｵﾍﾟﾚｰｼｮﾝﾛｸﾞ記録
                try
                {
                    clsCtrlOpeLog.Setup.Alarm.Write(clsCtrlOpeLog.Setup.Alarm.OpeType.BuzzerSet, false);
                }
                catch { }

                if (MySetRegistMes != null) MySetRegistMes(this, new RecvArg(new EventArgs(), _RP_BuzzerTime));
            }
        }

        /// -----------------------------------------------------------------------------
        /// <summary>元に戻す ボタンクリック</summary> 
        public void AlmResetClick()
        {
            // Each control is restored from its baseline, and these assignments fire the same
            // change handlers as user input; the flags are then cleared explicitly. The buzzer
            // mode flag is not cleared here and keeps whatever state the radio handler leaves it
            // in.
            chgBuzzerMode(ChgBeforeBuzzerMode);
            _blnChgBuzzerTimeFlg = false;
            chgMap(ChgBeforeMap);
            _blnChgMapFlg = false;
            chgPopup(ChgBeforePopup);
            _blnChgPopupFlg = false;
            chgPlaybackPreTime(ChgBeforePlaybackPreTime);
            _blnChgPlaybackPreTimeFlg = false;
        }

        /// -----------------------------------------------------------------------------
        /// <summary>ブザー鳴動時間のテキストボックスの変更</summary> 
        private void txttimes_TextChanged(object sender, TextChangedEventArgs e)
        {
            // ch holds at most two characters, because the handler keeps the count to a single
            // digit or "10".
            int i = 0;
            string str;
            char[] ch = new char[2];

            str = txttimes.Text;
            int nCaret = txttimes.CaretIndex;
            for (i = 0; i < str.Length; i++)
            {
                ch[i] = str[i];
            }

            // Worked cases: "0" or "a" is cleared and "7" stays. With two characters, "37" becomes
            // "3", "12" becomes "1", "10" stays and "05" becomes "5". An empty box reaches the
            // last branch because ch[0] is still '\0'.
            if (str.Length == 1)
            {
                if (ch[0] < '1' || ch[0] > '9')
                {
                    txttimes.Text = String.Empty;
                }
            }
            else
            {
                if (ch[0] >= '2' && ch[0] <= '9')
                {
                    txttimes.Text = ch[0].ToString();
                }
                else if (ch[0] == '1')
                {
                    if (ch[1] != '0')
                    {
                        txttimes.Text = ch[0].ToString();
                    }
                }
                else if (ch[0] == '0')
                {
                    // A leading zero is dropped by keeping the second character. Each rewrite of
                    // Text runs this handler again, so "0a" becomes "a" and then empty.
                    ch[0] = ch[1];
                    txttimes.Text = ch[0].ToString();
                }
                else
                {
                    txttimes.Text = String.Empty;
                }
            }

            // The caret is put back at its old index so that rewriting the text does not move it
            // to the start.
            txttimes.CaretIndex = nCaret;

            // A number equal to ChgBeforeBuzzerTime clears the flag, while an empty box counts as
            // changed. An empty box with the flag already set leaves it set, and
            // txttimes_LostFocus later refills it with the baseline.
            if (_blnChgBuzzerTimeFlg == false)
            {
                if (!string.IsNullOrEmpty(txttimes.Text))
                {
                    if (int.Parse(txttimes.Text) != ChgBeforeBuzzerTime)
                    {
                        _blnChgBuzzerTimeFlg = true;
                    }
                }
                else
                {
                    _blnChgBuzzerTimeFlg = true;
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(txttimes.Text))
                {
                    if (int.Parse(txttimes.Text) == ChgBeforeBuzzerTime)
                    {
                        _blnChgBuzzerTimeFlg = false;
                    }
                }
            }


            ch = null;
        }

        /// -----------------------------------------------------------------------------
        /// <summary>ブザー鳴動時間　ラジオボタンのチェック時の変更</summary> 
        private void rdBtn_BuzzerMode_Checked(object sender, RoutedEventArgs e)
        {
            // Any sender other than the eternity or times buttons, such as the off button, counts
            // as OFF (0). The flag then follows the same rule as the other settings: it is set on
            // a difference and cleared on a return to the baseline.
            int BuzzerMode = 0;

            if (sender == rdBtn_eternity)
            {
                BuzzerMode = (int)_BuzzerMode_SelectedIndex.Forever;
            }
            else if (sender == rdBtn_times)
            {
                BuzzerMode = (int)_BuzzerMode_SelectedIndex.ON;
            }


            if (_blnChgBuzzerModeFlg == false)
            {
                if (ChgBeforeBuzzerMode != BuzzerMode)
                {
                    _blnChgBuzzerModeFlg = true;
                }
            }
            else
            {
                if (ChgBeforeBuzzerMode == BuzzerMode)
                {
                    _blnChgBuzzerModeFlg = false;
                }
            }
        }

        /// -----------------------------------------------------------------------------
        /// <summary>マップ　チェックボックスのチェック時の処理</summary> 
        private void chkMap_Click(object sender, RoutedEventArgs e)
        {
            // Checked maps to 1 and unchecked or indeterminate to 0, the same values opeRegMap
            // writes.
            int nMap = 0;

            if (chkMap.IsChecked == true)
            {
                nMap = 1;
            }

            if (_blnChgMapFlg == false)
            {
                if (ChgBeforeMap != nMap)
                {
                    _blnChgMapFlg = true;
                }
            }
            else
            {
                if (ChgBeforeMap == nMap)
                {
                    _blnChgMapFlg = false;
                }
            }
        }

        /// -----------------------------------------------------------------------------
        /// <summary>ブザー鳴動時間　テキストボックスからフォーカスが外れたとき時の処理</summary> 
        private void txttimes_LostFocus(object sender, RoutedEventArgs e)
        {
            // Leaving the box empty restores the last saved count. That fires
            // txttimes_TextChanged, which clears the flag the empty text had set.
            if (String.IsNullOrEmpty(txttimes.Text))
            {
                txttimes.Text = ChgBeforeBuzzerTime.ToString();
            }
        }

        /// -----------------------------------------------------------------------------
        /// <summary>ブザー鳴動時間　ラベルのクリック時の処理</summary> 
        private void Buzzertimes_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Clicking the count label selects the times button, which fires
            // rdBtn_BuzzerMode_Checked just as a direct selection would.
            if (rdBtn_times.IsChecked == false)
            {
                rdBtn_times.IsChecked = true;
            }
        }

        /// -----------------------------------------------------------------------------
        /// <summary>ポップアップ表示　チェックボックスのチェック時の処理</summary> 
        private void chkPopup_Click(object sender, RoutedEventArgs e)
        {
            // Hidden unless the box is explicitly checked; the flag is then compared with
            // ChgBeforePopup in the same way as the other settings.
            int nPopup = (int)_Popup_SelectedIndex.Hidden;

            if (chkPopup.IsChecked == true)
            {
                nPopup = (int)_Popup_SelectedIndex.Shown;
            }

            if (_blnChgPopupFlg == false)
            {
                if (ChgBeforePopup != nPopup)
                {
                    _blnChgPopupFlg = true;
                }
            }
            else
            {
                if (ChgBeforePopup == nPopup)
                {
                    _blnChgPopupFlg = false;
                }
            }
        }

        /// -----------------------------------------------------------------------------
        /// <summary>再生プレタイム　テキストボックスの変更</summary> 
        private void txtPlaybackPreTime_TextChanged(object sender, TextChangedEventArgs e)
        {
            string strValue = txtPlaybackPreTime.Text;
            string strNum = string.Empty;
            int nCaret = txtPlaybackPreTime.CaretIndex;
            int nPtime = 0;

            // 数字のみ抽出
            for (int n = 0; n < strValue.Length; n++)
            {
                // Non-digit characters are dropped, so "1a2" becomes "12"; a minus sign is dropped
                // too, so a typed value cannot go negative.
                if ('0' <= strValue[n] && strValue[n] <= '9')
                {
                    strNum += strValue[n].ToString();
                }
            }

            // int型へ変換
            if (int.TryParse(strNum, out nPtime))
            {
                // Clamping example: "45" becomes 30. Empty text, or a digit run too long for int,
                // fails TryParse and becomes 0, so this handler always leaves a number in the box.
                if (nPtime < _PlaybackPreTimeMinValue)
                {
                    nPtime = _PlaybackPreTimeMinValue;
                }
                else if (_PlaybackPreTimeMaxValue < nPtime)
                {
                    nPtime = _PlaybackPreTimeMaxValue;
                }
            }
            else
            {
                nPtime = _PlaybackPreTimeMinValue;
            }

            strNum = nPtime.ToString();

            // テキストボックスへ反映
            txtPlaybackPreTime.Text = strNum;
            // Writing the text fires this handler again, but the repeat pass produces the same
            // clamped string, so the cycle ends there.
            txtPlaybackPreTime.CaretIndex = nCaret;

            // 変更管理フラグ
            if (!string.IsNullOrEmpty(txtPlaybackPreTime.Text))
            {
                // The flag is compared using the clamped number, so typing 45 when 30 is saved
                // does not mark a change.
                if (_blnChgPlaybackPreTimeFlg == false)
                {
                    if (nPtime != ChgBeforePlaybackPreTime)
                    {
                        _blnChgPlaybackPreTimeFlg = true;
                    }
                }
                else
                {
                    if (nPtime == ChgBeforePlaybackPreTime)
                    {
                        _blnChgPlaybackPreTimeFlg = false;
                    }
                }
            }
            else
            {
                _blnChgPlaybackPreTimeFlg = false;
            }
        }

        /// -----------------------------------------------------------------------------
        /// <summary>再生プレタイム　テキストボックスからフォーカスが外れたとき時の処理</summary> 
        private void txtPlaybackPreTime_LostFocus(object sender, RoutedEventArgs e)
        {
            // Restores the saved pre-time if the box is empty. The TextChanged handler above
            // normally turns empty text into "0" before focus leaves.
            if (String.IsNullOrEmpty(txtPlaybackPreTime.Text))
            {
                txtPlaybackPreTime.Text = ChgBeforePlaybackPreTime.ToString();
            }
        }
    }
}
