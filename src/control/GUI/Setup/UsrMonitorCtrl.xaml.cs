/*
 * Monitor setup panel that mirrors a group of display and playback values kept under the registry
 * key SOFTWARE\Lorvolin\CALRIVEX\Monitor. Each time the control becomes visible,
 * UserControl_IsVisibleChanged reads every value, stores it in a ChgBefore baseline field and
 * shows it on the radio buttons, check boxes and combo boxes. The UI event handlers compare each
 * user edit with that baseline and keep one dirty flag per setting, and blnAllChgFlg combines all
 * the flags. opeRegData or MonSubmitClick then writes only the flagged settings through
 * ClsRegAccess, moves each baseline to the written value, clears the flag and raises
 * MySetRegistMes with the registry value name. MonResetClick instead puts the flagged controls
 * back to their baselines without writing anything.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using CALRIVEX.Lib.RegistryAccess;
using CALRIVEX.Lib.OperationLog;
using CALRIVEX.Lib.Common;

namespace CALRIVEX.control.GUI.Setup
{
    /// <summary>
    /// UsrMonitorCtrl.xaml の相互作用ロジック
    /// </summary>

    public partial class UsrMonitorCtrl : System.Windows.Controls.UserControl
    {

        /// <summary>
        /// Registry accessor created in the constructor and shared by every registry read and write
        /// in this control, including the read of SmoothFastPlaybackMax that decides the combo
        /// contents.
        /// </summary>
        CALRIVEX.Lib.RegistryAccess.ClsRegAccess lRegAccess;

        /// <summary>
        /// Dirty flags, one per setting. The UI handlers set a flag when a control moves away from
        /// its ChgBefore baseline and clear it when the control comes back to it. The opeReg
        /// methods clear a flag after writing its value, and MonResetClick clears it after
        /// restoring the control.
        /// </summary>
        private bool _blnChgImageSizeFlg = false;                 //変更確認判定フラグ(画像サイズ)
        private bool _blnChgBorderColorFlg = false;               //変更確認判定フラグ(メッセージ領域色)
        private bool m_blnChgFisheyeDisplayFlg;                   // 変更確認判定フラグ(VR)
        /// <summary>
        /// Baseline for the fisheye combo, held as a selected index rather than as item text. It is
        /// taken from FisheyeDisplay on load or from the last written index, and
        /// cmb_FisheyeDisplay_SelectionChanged compares SelectedIndex with it.
        /// </summary>
        private int m_intChgBeforeFisheyeDisplay;		//Ver.1.1.13.2
        private bool _blnChgH264ColorRangeModeFlg = false;//カラーモード変更確認判定フラグ 
        private bool _blnChgHalftoneFlg = false;//ハーフトーン変更確認判定フラグ

        /// <summary>
        /// Baselines: for each setting, the value last loaded from or written to the registry.
        /// Check-box settings keep a bool, and the others keep the stored integer. The handlers
        /// compare the controls with these fields, and MonResetClick puts them back on screen.
        /// </summary>
        private int ChgBeforeImageSize;                           //変換前判定用変数(画像サイズ)
        private int ChgBeforeBorderColor;                         //変換前判定用変数(メッセージ領域色)
        private bool ChgBeforeFitMode;                            //変換前判定用変数(Fitメニュー)
        private bool ChgBeforePrivacyMask;                        //変換前判定用変数(PrivacyMask)
        private bool ChgBeforeUseAsDecoder;                        //変換前判定用変数(UseAsDecoder   //Ver.1.1.11.0 次期対策
        private bool ChgBeforeTransIntervalMode;                  //変換前判定用変数(TransIntervalMode
        private int ChgBeforeSmoothFastPlayback;                  //変換前判定用変数(SmoothFastPlayback)
        /// <summary>
        /// Stays 0 until the control is first shown, when the registry value, normalised by
        /// opeChkASR500SmoothLiveItem with 9 as its fallback, replaces it.
        /// </summary>
        private int ChgBeforeASR500SmoothLive;                    //変換前判定用変数(ASR500SmoothLive)
        private int ChgBeforeDecBufferNum;                        //変換前判定用変数(DecBufferNum)
        private int ChgBeforeH264ColorRangeMode;                //変換前判定用変数(H264カラーモード)
        /// <summary>
        /// Holds the DigitalZoomMode value as 0 or 1, which chkHalftone_Click and MonResetClick
        /// compare with 1.
        /// </summary>
        private int ChgBeforeHalftone;//変換前判定用変数(Halftone)

        #region プロパティ定義
        /// <summary>
        /// 変更確認判定用プロパティ(画像サイズ)
        /// </summary>
        public bool blnChgImageSizeFlg
        {
            get { return this._blnChgImageSizeFlg; }
            set { this._blnChgImageSizeFlg = value; }
        }

        /// <summary>
        /// 変更確認判定用プロパティ(メッセージ領域色)
        /// </summary>
        public bool blnChgBorderColorFlg
        {
            get { return this._blnChgBorderColorFlg; }
            set { this._blnChgBorderColorFlg = value; }
        }

        /// <summary>
        /// Fitメニュー表示設定判定用プロパティ
        /// </summary>
        public bool blnFitModeFlg
        {
            // Auto-property used directly as the Fit menu dirty flag. It has no separate backing
            // field, so chkFitMode_Click, opeRegFitMode, MonResetClick and blnAllChgFlg all read
            // and write the property itself.
            get;
            set;
        }

        /// <summary>
        /// SmoothFastPlayback設定判定用プロパティ
        /// </summary>
        public bool blnSmoothFastPlayFlg
        {
            get;
            set;
        }

        /// <summary>
        /// ASR500 Smooth Live設定判定用プロパティ
        /// </summary>
        public bool blnSmoothLiveFlg
        {
            get;
            set;
        }

        /// <summary>
        /// 表示バッファ数設定判定用プロパティ
        /// </summary>
        public bool blnDecBufferNumFlg
        {
            get;
            set;
        }

        /// <summary>
        /// PrivacyMask設定判定用プロパティ
        /// </summary>
        public bool blnPrivacyMaskFlg
        {
            get;
            set;
        }

        /// <summary>
        /// UseAsDecoder設定判定用プロパティ   //Ver.1.1.11.0 次期対策
        /// </summary>
        public bool blnUseAsDecoderFlg
        {
            get;
            set;
        }

        /// <summary>
        /// TransIntervalMode設定判定用プロパティ
        /// </summary>
        public bool blnTransIntervalModeFlg
        {
            get;
            set;
        }

        /// <summary>
        /// User ID
        /// </summary>
        public int UserID
        {
            get;
            set;
        }

        /// <summary>
        /// 変更確認判定用プロパティ(Fisheye表示設定)。
        /// </summary>

        public bool ChgFisheyeDisplayFlg
        {
            get { return this.m_blnChgFisheyeDisplayFlg; }
            set { this.m_blnChgFisheyeDisplayFlg = value; }
        }

        /// <summary>
        /// すべての変更確認判定用プロパティ
        /// </summary>
        public bool blnAllChgFlg
        {
            get
            {
                // True when any of the twelve per-setting flags is set, so a caller can tell
                // whether there is anything to submit or reset. A new setting needs its flag added
                // both here and in the setter, or it would be left out of this check.
                return (this._blnChgImageSizeFlg || this._blnChgBorderColorFlg || blnFitModeFlg || blnPrivacyMaskFlg ||
                    blnSmoothFastPlayFlg || blnUseAsDecoderFlg || blnSmoothLiveFlg || blnTransIntervalModeFlg || blnDecBufferNumFlg || m_blnChgFisheyeDisplayFlg || this._blnChgH264ColorRangeModeFlg || this._blnChgHalftoneFlg);
            }
            set
            {
                // Assigning false clears every flag and leaves the baselines and controls
                // untouched. Assigning true marks all twelve settings, so the next opeRegData
                // writes every one of them from the current controls and raises one event per
                // setting.
                this._blnChgImageSizeFlg = value;
                this._blnChgBorderColorFlg = value;
                blnFitModeFlg = value;
                blnPrivacyMaskFlg = value;
                blnSmoothFastPlayFlg = value;
                blnUseAsDecoderFlg = value;
                blnSmoothLiveFlg = value;
                blnTransIntervalModeFlg = value;
                blnDecBufferNumFlg = value;
                m_blnChgFisheyeDisplayFlg = value;      // Ver.1.2.0.0
                this._blnChgH264ColorRangeModeFlg = value;
                this._blnChgHalftoneFlg = value;
            }
        }
        #endregion プロパティ定義
        /// <summary>
        /// 設定更新イベント
        /// </summary>
        public event EventHandler<RecvArg> MySetRegistMes;

        #region コンストラクタ定義
        /// <summary>
        /// 初期化処理
        /// </summary>
        public UsrMonitorCtrl()
        {
            // InitializeComponent has to run first so that cmb_SmoothFastPlay exists before items
            // are appended to it below.
            InitializeComponent();
            this.lRegAccess = new CALRIVEX.Lib.RegistryAccess.ClsRegAccess();

            // "Monitor"登録値数値が4列まで選択可能だったが、実装バージョンでノード数８列までに
            // 処理変更されているため、コンボボックスの詳細表示リストに
            // "7", "9", "10", "13", "16"のリスト追加処理
            try
            {
                // Reads the upper limit for fast playback, and only a value above 4 appends the
                // extra choices after the items the XAML already declares. Example: a stored 8
                // adds 7, 9, 10, 13 and 16, while a stored 4 leaves the list as declared. If the
                // read throws, the catch below leaves the list as declared.
                Int32 PlaybackMax = this.lRegAccess.getRegData("SOFTWARE\\Lorvolin\\CALRIVEX\\Monitor", "SmoothFastPlaybackMax", 0, 1, 16);
                if (PlaybackMax > 4)
                {
                    String[] str = { "7", "9", "10", "13", "16" };
                    for (Int32 i = 0; i < str.Length; i++)
                    {
                        ComboBoxItem contentItem = new ComboBoxItem();
                        contentItem.Content = str[i];
                        this.cmb_SmoothFastPlay.Items.Add(contentItem);

                        contentItem = null;
                    }
                }
            }
            catch(Exception ex)
            {
                // レジストリ取得に失敗した場合はリスト追加しない
            }
        }
        #endregion コンストラクタ定義

        /// <summary>
        /// 登録処理
        /// </summary>
        public void opeRegData()
        {
            // 各設定項目の状態確認とレジストリ変更
            opeRegImageSize();
            // Each call does nothing unless its own flag is set, so only edited settings are
            // written and only they raise MySetRegistMes. The order of the calls is the order in
            // which listeners receive those events; no call depends on another's result.
            opeRegBorderColor();
            opeRegFitMode();
            opeRegPrivacyMask();
            opeRegSmoothFastPlay();
            opeRegUseAsDecoder();   //Ver.1.1.11.0 次期対策
            opeRegASR500SmoothLive();
            opeRegTransIntervalMode();
            opeRegDecBufferNum();
            opeRegFisheyeDisplay();     // Ver.1.2.0.0
            opeRegH264ColorRangeMode();
            opeRegHalftone();
        }

        /// <summary>
        /// 画像サイズ変更用レジストリ登録処理
        /// </summary>
        private void opeRegImageSize()
        {
            // This method produces only two values: 2 when the 16:9 fixed button is checked and 0
            // for anything else. The value 1, which UserControl_IsVisibleChanged converts away on
            // load, is therefore never written here.
            if( this._blnChgImageSizeFlg )
            {
                Int32 imageSizeMode = 0;
                if( this.rdBtn_16_9fixed.IsChecked == true )
                {
                    imageSizeMode = 2;
                }
                //レジストリに書込みを行う。
                this.lRegAccess.setRegData( "SOFTWARE\\Lorvolin\\CALRIVEX\\Monitor", "ImageSize", imageSizeMode);
                // Moving the baseline to the written value makes later clicks compare with what is
                // now stored. Without this step, returning to the old choice would set the flag
                // again and resubmit it, while keeping the new choice would not count as a change.
                this.ChgBeforeImageSize = imageSizeMode;

                //フラグをリセットする。
                this._blnChgImageSizeFlg = false;

                // Log-OPLG-0001-006.claz
                try
                {
                    // The operation-log write is wrapped so that a logging failure cannot stop the
                    // notification that follows. The registry write and the flag reset have
                    // already happened by this point.
                    clsCtrlOpeLog.Setup.Monitor.Write(clsCtrlOpeLog.Setup.Monitor.OpeType.ImageSize,false);
                }
                catch { }
                // Log-OPLG-0001-006.claz
                // イベント通知
                if (this.MySetRegistMes != null)
                {
                    // Listeners receive the registry value name, here ImageSize, as the tag, so
                    // one handler can tell which setting changed.
                    this.MySetRegistMes(this, new RecvArg(new System.EventArgs(), "ImageSize"));
                }
            }
        }

        /// <summary>
        /// メッセージ領域色設定用レジストリ登録処理
        /// </summary>
        private void opeRegBorderColor()
        {
            Int32 intRegData = 0;
            if( this._blnChgBorderColorFlg )
            {
                // Gray, or no border button checked at all, leaves 0. Black gives 1 and White
                // gives 2, the same numbering chgBorderColor uses when loading.
                if( this.rdBtn_BorderColor_Black.IsChecked == true )
                {
                    intRegData = 1;
                }
                else if( this.rdBtn_BorderColor_White.IsChecked == true )
                {
                    intRegData = 2;
                }
                //レジストリに書込みを行う。
                this.lRegAccess.setRegData( "SOFTWARE\\Lorvolin\\CALRIVEX\\Monitor", "BorderColor", intRegData);
                // Keeps the border baseline in step with the stored value, so
                // rdBtn_BorderColor_Checked now measures changes against the newly saved colour.
                this.ChgBeforeBorderColor = intRegData;

                //フラグをリセットする。
                this._blnChgBorderColorFlg = false;

                // Log-OPLG-0001-006.claz
                try
                {
                    clsCtrlOpeLog.Setup.Monitor.Write(clsCtrlOpeLog.Setup.Monitor.OpeType.BorderColor, false);
                }
                catch { }
                // Log-OPLG-0001-006.claz

                // イベント通知
                if( this.MySetRegistMes != null )
                {
                    this.MySetRegistMes(this, new RecvArg(new System.EventArgs(), "BorderColor" ));
                }
            }
        }

        /// <summary>
        /// Fitメニュー表示設定用レジストリ登録処理
        /// </summary>
        private void opeRegFitMode()
        {
            Int32 intRegData = 0;

            if( this.blnFitModeFlg)
            {
                // IsChecked is a nullable bool, so comparing it with true turns both false and an
                // indeterminate null into 0.
                if( this.chkFitMode.IsChecked == true )
                {
                    intRegData = 1;
                }
                //レジストリに書込みを行う。
                this.lRegAccess.setRegData( "SOFTWARE\\Lorvolin\\CALRIVEX\\Monitor", "FitMode", intRegData );
                // The bool baseline is derived from the integer just written, with 1 meaning
                // checked.
                this.ChgBeforeFitMode = ( intRegData == 1 );

                //フラグをリセットする。
                this.blnFitModeFlg = false;

                // Log-OPLG-0001-006.claz
                try
                {
                    clsCtrlOpeLog.Setup.Monitor.Write(clsCtrlOpeLog.Setup.Monitor.OpeType.FitModeMenu, false);
                }
                catch { }
                // Log-OPLG-0001-006.claz

                // イベント通知
                if( this.MySetRegistMes != null )
                {
                    this.MySetRegistMes(this, new RecvArg(new System.EventArgs(), "FitMode" ));
                }
            }
        }

        /// <summary>
        /// PrivacyMask設定用レジストリ登録処理
        /// </summary>
        private void opeRegPrivacyMask()
        {
            Int32 intRegData = 0;

            if( this.blnPrivacyMaskFlg )
            {
                if( this.chkPrivacymask.IsChecked == true )
                {
                    intRegData = 1;
                }
                //レジストリに書込みを行う。
                this.lRegAccess.setRegData( "SOFTWARE\\Lorvolin\\CALRIVEX\\Monitor", "PrivacyMask", intRegData );
                // This baseline is read from the check box again instead of from intRegData. Both
                // give the same result, because intRegData is 1 exactly when the box is checked.
                this.ChgBeforePrivacyMask = ( this.chkPrivacymask.IsChecked == true ) ? true : false;

                //フラグをリセットする。
                this.blnPrivacyMaskFlg = false;

                // Log-OPLG-0001-006.claz
                try
                {
                    clsCtrlOpeLog.Setup.Monitor.Write(clsCtrlOpeLog.Setup.Monitor.OpeType.PrivacyMask, false);
                }
                catch { }
                // Log-OPLG-0001-006.claz

                // イベント通知
                if( this.MySetRegistMes != null )
                {
                    this.MySetRegistMes(this, new RecvArg(new System.EventArgs(), "PrivacyMask" ));
                }
            }
        }

        /// <summary>
        /// SmoothFastPlayback設定用レジストリ登録処理
        /// </summary>
        private void opeRegSmoothFastPlay()
        {
            Int32 intRegData = 0;

            if( this.blnSmoothFastPlayFlg )
            {
                try
                {
                    // Text is the shown item's content, such as "13". An empty or non-numeric text
                    // makes Parse throw, and the catch below writes 0 instead.
                    intRegData = Int32.Parse( this.cmb_SmoothFastPlay.Text );
                }
                catch (Exception ex)
                {
                    // エラー発生。
                    intRegData = 0;
                }
                //レジストリに書込みを行う。
                this.lRegAccess.setRegData( "SOFTWARE\\Lorvolin\\CALRIVEX\\Monitor", "SmoothFastPlayback", intRegData );
                // Example: choosing 13 writes 13 and makes 13 the baseline, so selecting 13 again
                // later leaves the flag clear.
                this.ChgBeforeSmoothFastPlayback = intRegData;

                //フラグをリセットする。
                this.blnSmoothFastPlayFlg = false;

                // Log-OPLG-0001-006.claz
                try
                {
                    clsCtrlOpeLog.Setup.Monitor.Write(clsCtrlOpeLog.Setup.Monitor.OpeType.SmoothFastPlayback, false);
                }
                catch { }
                // Log-OPLG-0001-006.claz

                // イベント通知
                if( this.MySetRegistMes != null )
                {
                    this.MySetRegistMes(this, new RecvArg(new System.EventArgs(), "SmoothFastPlayback" ));
                }
            }
        }

        /// <summary>
        /// ASR500 Smooth Live設定用レジストリ登録処理
        /// </summary>
        private void opeRegASR500SmoothLive()
        {
            Int32 intRegData = 0;

            if (this.blnSmoothLiveFlg)
            {
                try
                {
                    // Parsing works the same as for SmoothFastPlayback, and a failed parse writes
                    // 0. On the next load, opeChkASR500SmoothLiveItem keeps that 0 only if the
                    // combo lists a "0" item; otherwise it turns it into 9.
                    intRegData = Int32.Parse(this.cmb_SmoothLiveASR500.Text);
                }
                catch (Exception ex)
                {
                    // エラー発生。
                    intRegData = 0;
                }
                //レジストリに書込みを行う。
                this.lRegAccess.setRegData("SOFTWARE\\Lorvolin\\CALRIVEX\\Monitor", "ASR500SmoothLive", intRegData);
                this.ChgBeforeASR500SmoothLive = intRegData;

                //フラグをリセットする。
                this.blnSmoothLiveFlg = false;

                // イベント通知
                if (this.MySetRegistMes != null)
                {
                    // Unlike the image-size, border, Fit, PrivacyMask, SmoothFastPlayback and
                    // UseAsDecoder writes, this setting writes no operation-log entry before
                    // notifying.
                    this.MySetRegistMes(this, new RecvArg(new System.EventArgs(), "ASR500SmoothLive"));
                }
            }
        }

        /// <summary>
        /// DecBufferNum設定用レジストリ登録処理
        /// </summary>
        private void opeRegDecBufferNum()
        {
            Int32 intRegData = 0;

            if (this.blnDecBufferNumFlg)
            {
                try
                {
                    // The buffer count comes from the combo text, and an empty or non-numeric text
                    // writes 0.
                    intRegData = Int32.Parse(this.cmb_DecBufferNum.Text);
                }
                catch (Exception ex)
                {
                    // エラー発生。
                    intRegData = 0;
                }
                //レジストリに書込みを行う。
                this.lRegAccess.setRegData("SOFTWARE\\Lorvolin\\CALRIVEX\\Monitor", "DecBufferNum", intRegData);
                this.ChgBeforeDecBufferNum = intRegData;

                //フラグをリセットする。
                this.blnDecBufferNumFlg = false;

                // イベント通知
                if (this.MySetRegistMes != null)
                {
                    // Like ASR500SmoothLive, this setting notifies listeners without writing an
                    // operation-log entry.
                    this.MySetRegistMes(this, new RecvArg(new System.EventArgs(), "DecBufferNum"));
                }
            }
        }

	    /// <summary>
	    /// Fisheye表示設定用レジストリ登録処理。
	    /// </summary>
	    private void opeRegFisheyeDisplay()
		    {
		    Int32		intRegData = 0;

		    if (m_blnChgFisheyeDisplayFlg)
			    {
				// The fisheye value is the combo's position, not its text, so the stored number
				// follows the item order in the XAML. With nothing selected, SelectedIndex is -1,
				// and that value is written.
				intRegData = this.cmb_FisheyeDisplay.SelectedIndex;		// Ver.1.1.13.2

				//レジストリに書込みを行う。
				lRegAccess.setRegData("SOFTWARE\\Lorvolin\\CALRIVEX\\Monitor", "FisheyeDisplay", intRegData);
			    // The index baseline is what cmb_FisheyeDisplay_SelectionChanged compares with and
			    // what MonResetClick restores.
			    m_intChgBeforeFisheyeDisplay = intRegData;

				//フラグをリセットする。
				m_blnChgFisheyeDisplayFlg = false;

				// イベント通知
				if (MySetRegistMes != null)
				    {
					// No operation-log entry is written for the fisheye setting; only this
					// notification follows the write.
					MySetRegistMes(this, new RecvArg(new System.EventArgs(), "FisheyeDisplay"));
			        }
			    }
		    }

        /// <summary>
        /// UseAsDecoder設定用レジストリ登録処理   //Ver.1.1.11.0 次期対策
        /// </summary>
        private void opeRegUseAsDecoder()
        {
            Int32 intRegData = 0;

            if (this.blnUseAsDecoderFlg)
            {
                // Checked writes 1, and unchecked or indeterminate writes 0.
                if (this.chkUseAsDecoder.IsChecked == true)
                {
                    intRegData = 1;
                }
                //レジストリに書込みを行う。
                this.lRegAccess.setRegData("SOFTWARE\\Lorvolin\\CALRIVEX\\Monitor", "UseAsDecoder", intRegData);
                // The baseline is again taken from the check box, which agrees with intRegData for
                // the same reason as in opeRegPrivacyMask.
                this.ChgBeforeUseAsDecoder = (this.chkUseAsDecoder.IsChecked == true) ? true : false;

                //フラグをリセットする。
                this.blnUseAsDecoderFlg = false;

                // Log-OPLG-0001-006.claz
                try
                {
                    // This is the last of the six settings that write an operation-log entry; the
                    // settings handled after it only notify.
                    clsCtrlOpeLog.Setup.Monitor.Write(clsCtrlOpeLog.Setup.Monitor.OpeType.UseAsDecoder, false);
                }
                catch { }
                // Log-OPLG-0001-006.claz

                // イベント通知
                if (this.MySetRegistMes != null)
                {
                    this.MySetRegistMes(this, new RecvArg(new System.EventArgs(), "UseAsDecoder"));
                }
            }
        }

        /// <summary>
        /// TransIntervalMode設定用レジストリ登録処理
        /// </summary>
        private void opeRegTransIntervalMode()
        {
            Int32 intRegData = 0;

            if (this.blnTransIntervalModeFlg)
            {
                // TransIntervalMode is stored as 1 or 0 from the check box and writes no
                // operation-log entry.
                if (this.chkTransIntervalMode.IsChecked == true)
                {
                    intRegData = 1;
                }
                //レジストリに書込みを行う。
                this.lRegAccess.setRegData("SOFTWARE\\Lorvolin\\CALRIVEX\\Monitor", "TransIntervalMode", intRegData);
                this.ChgBeforeTransIntervalMode = (this.chkTransIntervalMode.IsChecked == true) ? true : false;

                //フラグをリセットする。
                this.blnTransIntervalModeFlg = false;

                // イベント通知
                if (this.MySetRegistMes != null)
                {
                    this.MySetRegistMes(this, new RecvArg(new System.EventArgs(), "TransIntervalMode"));
                }
            }
        }

        /// <summary>
        /// H.264カラーモード設定用レジストリ登録処理
        /// </summary>
        private void opeRegH264ColorRangeMode()
        {
            Int32 intRegData = 0;
            if (this._blnChgH264ColorRangeModeFlg)
            {
                // Checked means full range and writes 1; unchecked, including an indeterminate
                // state, writes 0.
                if (this.chkFullRangeCorloMode.IsChecked == true)
                {
                    intRegData = 1;//フルフォーマット
                }
                else
                {
                    intRegData = 0;//CCIR中間位置
                }

                //レジストリに書込みを行う。
                this.lRegAccess.setRegData("SOFTWARE\\Lorvolin\\CALRIVEX\\Monitor", "H264ColorRangeMode", intRegData);
                // The integer baseline is what chkFullRangeCorloMode_Click compares with 1.
                this.ChgBeforeH264ColorRangeMode = intRegData;

                //フラグをリセットする。
                this._blnChgH264ColorRangeModeFlg = false;

                // イベント通知
                if (this.MySetRegistMes != null)
                {
                    this.MySetRegistMes(this, new RecvArg(new System.EventArgs(), "H264ColorRangeMode"));
                }
            }
            return;
        }

        /// <summary>
        /// ハーフトーン設定用レジストリ登録処理
        /// </summary>
        private void opeRegHalftone()
        {
            Int32 intRegData = 0;
            if (this._blnChgHalftoneFlg)
            {
                // The halftone check box is stored under the value name DigitalZoomMode, and the
                // same name is sent as the notification tag.
                if (this.chkHalftone.IsChecked == true)
                {
                    intRegData = 1;//ハーフトーン
                }
                else
                {
                    intRegData = 0;
                }

                //レジストリに書込みを行う。
                this.lRegAccess.setRegData("SOFTWARE\\Lorvolin\\CALRIVEX\\Monitor", "DigitalZoomMode", intRegData);
                this.ChgBeforeHalftone = intRegData;

                //フラグをリセットする。
                this._blnChgHalftoneFlg = false;

                // イベント通知
                if (this.MySetRegistMes != null)
                {
                    this.MySetRegistMes(this, new RecvArg(new System.EventArgs(), "DigitalZoomMode"));
                }
            }
            return;
        }

        #region 初期化処理群
        /// <summary>
        /// 画像サイズの情報を変更する。
        /// </summary>
        /// <param name="Format">0:固定,1:Fit,2:16:9固定</param>
        private void chgImageSize(Int32 Format)
        {
            // Only 0 and 2 select a button; any other value, including 1, leaves the radio buttons
            // as they are. Setting IsChecked raises rdBtn_ImageSize_Checked, which compares with
            // ChgBeforeImageSize, so callers set that baseline before calling.
            switch (Format)
            {
                case 0:
                    this.rdBtn_fixed.IsChecked = true;
                    break;
                case 2:
                    this.rdBtn_16_9fixed.IsChecked = true;
                    break;
            }
        }

        /// <summary>
        /// JPG画像のメッセージ領域色情報を変更する。
        /// </summary>
        /// <param name="Format">0:グレー,1:黒,2:白</param>
        private void chgBorderColor(Int32 Format)
        {
            // Values outside 0 to 2 leave the buttons unchanged. Each assignment raises
            // rdBtn_BorderColor_Checked, which compares with ChgBeforeBorderColor.
            switch (Format)
            {
                case 0:
                    this.rdBtn_BorderColor_Gray.IsChecked = true;
                    break;
                case 1:
                    this.rdBtn_BorderColor_Black.IsChecked = true;
                    break;
                case 2:
                    this.rdBtn_BorderColor_White.IsChecked = true;
                    break;
            }
        }
        #endregion 初期化処理群

        #region イベント処理群
        /// <summary>
        /// ウィンドウ表示時に呼ばれるイベント制御
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Runs on every show and hide, but the work is done only when the control has become
            // visible. Each time the panel is shown, the baselines and controls are reloaded from
            // the registry, so whatever the controls displayed before is replaced by the stored
            // values.
            Int32 intValue = 0;    // 汎用変数
            Int32 intBorderColor = 0;
            Int32 intFitMode = 0;
            Int32 intPrivacyMask = 0;
            Int32 intSmoothFastPlayback = 0;
            // Starts at 9 to match the fallback this setting uses elsewhere; the registry read
            // below overwrites it.
            Int32 intASR500SmoothLive = 9;      // ASR500 デフォルトは中間
            Int32 intUseAsDecoder = 0;
            Int32 intTransIntervalMode = 0;
            Int32 intDecBufferNum = 0;
            Int32 intFisheyeDisplay = 0;
            Int32 intH264ColorRangeMode = 0;
            Int32 intHalftone = 0;

            // ウィンドウ表示が表示場合のみ
            if (this.IsVisible)
            {
                // 1.1.19.1
                // 画像サイズで起動時の方式に誤りがあるため、一時的に修正
                intValue = lRegAccess.getRegData("SOFTWARE\\Lorvolin\\CALRIVEX\\Monitor", "ImageSize",
                    0, 0, 2);

                // A stored 1 is turned into a fixed mode: 2 if the display width under
                // Monitor\Disp equals ClsRegAccess.Fix_16_9_Res_Width, otherwise 0. Example: a
                // stored 1 with that 16:9 width becomes 2, and the 16:9 button is selected.
                if (intValue == 1)
                {
                    // 強制的に固定サイズをレジストリに書き込む
                    Int32 intDispWidth = lRegAccess.getRegDataPos("SOFTWARE\\Lorvolin\\CALRIVEX\\Monitor\\Disp", "Width",
                        ClsRegAccess.Recommended_Res_Width);

                    if (intDispWidth == ClsRegAccess.Fix_16_9_Res_Width)
                    {
                        intValue = 2;
                    }
                    else
                    {
                        intValue = 0;
                    }

                    // Writing the converted value back means later reads see 0 or 2. The baseline
                    // is set just after this, before chgImageSize, so the Checked event raised by
                    // selecting the button finds no difference.
                    lRegAccess.setRegData("SOFTWARE\\Lorvolin\\CALRIVEX\\Monitor", "ImageSize", intValue);
                }

                // 後で判定用に変換前の情報として保持しておく。
                this.ChgBeforeImageSize = intValue;

                // 取得した情報を使用して、画像サイズ情報を変更する。
                chgImageSize(intValue);

                // 表示設定 JPGメッセージ領域用の場合
                intBorderColor = lRegAccess.getRegData("SOFTWARE\\Lorvolin\\CALRIVEX\\Monitor", "BorderColor",
                    0, 0, 2);
                // The baseline is set before chgBorderColor so that the Checked events raised by
                // loading match it and leave the border flag clear.
                this.ChgBeforeBorderColor = intBorderColor;

                // 取得した情報を使用して、色情報を変更まする。
                chgBorderColor(intBorderColor);

                // Fitメニュー
                intFitMode = lRegAccess.getRegData("SOFTWARE\\Lorvolin\\CALRIVEX\\Monitor", "FitMode",
                    0, 0, 1);
                // Any stored value other than 1 counts as unchecked. Setting IsChecked from code
                // raises no Click event, so this load does not touch the Fit flag.
                if (intFitMode == 1)
                {
                    this.ChgBeforeFitMode = true;
                }
                else
                {
                    this.ChgBeforeFitMode = false;
                }
                chkFitMode.IsChecked = this.ChgBeforeFitMode;


                // PrivacyMask
                intPrivacyMask = lRegAccess.getRegData("SOFTWARE\\Lorvolin\\CALRIVEX\\Monitor", "PrivacyMask",
                    0, 0, 1);
                if (intPrivacyMask == 1)
                {
                    this.ChgBeforePrivacyMask = true;
                }
                else
                {
                    this.ChgBeforePrivacyMask = false;
                }
                chkPrivacymask.IsChecked = this.ChgBeforePrivacyMask;

                // SmoothFastPlayback
                // 取得した情報を使用して、チェック情報を変更する。
                try
                {
                    // A read failure falls back to 0, and that value is then checked against the
                    // combo items like any other.
                    intSmoothFastPlayback = lRegAccess.getRegData("SOFTWARE\\Lorvolin\\CALRIVEX\\Monitor", "SmoothFastPlayback",
                        0, 1, 16);
                }
                catch (Exception ex)
                {
                    // エラー発生
                    intSmoothFastPlayback = 0;
                }

                // SmoothFastPlayback 表示リスト用データの中に含まれているか確認し、オプションを選択する。
                // 検索結果に一致しない場合は、初期値0を使用する。
                intSmoothFastPlayback = this.opeChkSmoothFastPlayItem(intSmoothFastPlayback);

                // The baseline is set after normalising, so it is either a value that one of the
                // items shows or the fallback 0. It is also set before SelectedIndex is assigned
                // further down, so the SelectionChanged handler compares with the new value.
                this.ChgBeforeSmoothFastPlayback = intSmoothFastPlayback;

                // ASR500 Smooth Live
                try
                {
                    // A failed read gives 0 here. opeChkASR500SmoothLiveItem keeps 0 only if the
                    // combo lists it and otherwise turns it into 9.
                    intASR500SmoothLive = lRegAccess.getRegData("SOFTWARE\\Lorvolin\\CALRIVEX\\Monitor", "ASR500SmoothLive",
                        9, 0, 16);
                }
                catch (Exception ex)
                {
                    // エラー発生
                    intASR500SmoothLive = 0;
                }

                // ASR500 Smooth Live 表示リスト用データの中に含まれているか確認し、オプションを選択する。
                // 検索結果に一致しない場合は、初期値9を使用する。
                intASR500SmoothLive = this.opeChkASR500SmoothLiveItem(intASR500SmoothLive);

                this.ChgBeforeASR500SmoothLive = intASR500SmoothLive;

                // DecBufferNum
                try
                {
                    // A failed read of the buffer count gives 0, which the next call keeps only if
                    // an item shows "0".
                    intDecBufferNum = lRegAccess.getRegData("SOFTWARE\\Lorvolin\\CALRIVEX\\Monitor", "DecBufferNum",
                        0, 0, 20);
                }
                catch (Exception ex)
                {
                    // エラー発生
                    intDecBufferNum = 0;
                }

                // DecBufferNum 表示リスト用データの中に含まれているか確認し、オプションを選択する。
                // 検索結果に一致しない場合は、初期値0を使用する。
                intDecBufferNum = this.opeChkDecBufferNumItem(intDecBufferNum);

                // Like the other combo baselines, this one is fixed before the combo selection
                // below raises cmb_DecBufferNum_SelectionChanged.
                this.ChgBeforeDecBufferNum = intDecBufferNum;

                // UseAsDecoder
                intUseAsDecoder = lRegAccess.getRegData("SOFTWARE\\Lorvolin\\CALRIVEX\\Monitor", "UseAsDecoder",
                    0, 0, 1);
                if (intUseAsDecoder == 1)
                {
                    this.ChgBeforeUseAsDecoder = true;
                }
                else
                {
                    this.ChgBeforeUseAsDecoder = false;
                }
                chkUseAsDecoder.IsChecked = this.ChgBeforeUseAsDecoder;

                // TransIntervalMode
                intTransIntervalMode = lRegAccess.getRegData("SOFTWARE\\Lorvolin\\CALRIVEX\\Monitor", "TransIntervalMode",
                    0, 0, 1);
                if (intTransIntervalMode == 1)
                {
                    this.ChgBeforeTransIntervalMode = true;
                }
                else
                {
                    this.ChgBeforeTransIntervalMode = false;
                }
                chkTransIntervalMode.IsChecked = this.ChgBeforeTransIntervalMode;

                // SmoothFastPlayback リスト選択
                intValue = 0;
                // Finds the position of the item whose text equals the normalised value; if none
                // matches, or an item cannot be read as a ComboBoxItem, index 0 is used. Example:
                // if the fifth item shows "13" and the value is 13, index 4 is selected. Assigning
                // SelectedIndex raises cmb_SmoothFastPlay_SelectionChanged, which sees the
                // baseline value.
                try
                {
                    // コンボボックスからリストを取得
                    for (Int32 i = 0; i < this.cmb_SmoothFastPlay.Items.Count; i++)
                    {
                        String str = ((ComboBoxItem)this.cmb_SmoothFastPlay.Items[i]).Content.ToString();

                        // 同じ場合は作成したリストのインデックスを設定する
                        if (str.Equals(intSmoothFastPlayback.ToString()))
                        {
                            intValue = i;
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // コンボボックスからのデータ取得不良時は起動時チェックの読込処理を行わない
                    intValue = 0;
                }

                // リストから該当の番号を設定する。
                this.cmb_SmoothFastPlay.SelectedIndex = intValue;

                // ASR500 Smooth Live リスト選択
                intValue = 0;
                // Same lookup for ASR500 Smooth Live: the value is matched as text, and index 0 is
                // used when nothing matches.
                try
                {
                    // コンボボックスからリストを取得
                    for (Int32 i = 0; i < this.cmb_SmoothLiveASR500.Items.Count; i++)
                    {
                        String str = ((ComboBoxItem)this.cmb_SmoothLiveASR500.Items[i]).Content.ToString();

                        // 同じ場合は作成したリストのインデックスを設定する
                        if (str.Equals(intASR500SmoothLive.ToString()))
                        {
                            intValue = i;
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // コンボボックスからのデータ取得不良時は起動時チェックの読込処理を行わない
                    intValue = 0;
                }

                // リストから該当の番号を設定する。
                this.cmb_SmoothLiveASR500.SelectedIndex = intValue;

                // DecBufferNum リスト選択
                intValue = 0;
                // Same lookup for the buffer count, with index 0 as the fallback selection.
                try
                {
                    // コンボボックスからリストを取得
                    for (Int32 i = 0; i < this.cmb_DecBufferNum.Items.Count; i++)
                    {
                        String str = ((ComboBoxItem)this.cmb_DecBufferNum.Items[i]).Content.ToString();

                        // 同じ場合は作成したリストのインデックスを設定する
                        if (str.Equals(intDecBufferNum.ToString()))
                        {
                            intValue = i;
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // コンボボックスからのデータ取得不良時は起動時チェックの読込処理を行わない
                    intValue = 0;
                }

                // リストから該当の番号を設定する。
                this.cmb_DecBufferNum.SelectedIndex = intValue;

                // Fisheye表示
                intFisheyeDisplay = lRegAccess.getRegData(
                    	"SOFTWARE\\Lorvolin\\CALRIVEX\\Monitor", "FisheyeDisplay", 0, 0, 2);
                // 変換前判定用に確認した情報を保持しておく。
                m_intChgBeforeFisheyeDisplay = intFisheyeDisplay;
                
                // The stored number is used directly as the combo index, and any exception from
                // assigning it is caught and ignored. The baseline was set just before, so the
                // SelectionChanged handler compares with the loaded index.
                try
                {
                    cmb_FisheyeDisplay.SelectedIndex = m_intChgBeforeFisheyeDisplay;
                }
                catch { }

                // H264カラーモード
                intH264ColorRangeMode = lRegAccess.getRegData(
                    "SOFTWARE\\Lorvolin\\CALRIVEX\\Monitor", "H264ColorRangeMode", 0, 0, 1);
                // 変換前判定用に確認した情報を保持しておく。
                this.ChgBeforeH264ColorRangeMode = intH264ColorRangeMode;

                // Only 1 checks the full-range box. Any failure is swallowed so that the halftone
                // value below is still loaded.
                try
                {
                    if (intH264ColorRangeMode == 1)
                        this.chkFullRangeCorloMode.IsChecked = true;
                    else
                        this.chkFullRangeCorloMode.IsChecked = false;
                }
                catch { }


                // Halftone is read from DigitalZoomMode, the same value name opeRegHalftone
                // writes.
                intHalftone = lRegAccess.getRegData(
                    "SOFTWARE\\Lorvolin\\CALRIVEX\\Monitor", "DigitalZoomMode", 0, 0, 1);
                // 変換前判定用に確認した情報を保持しておく。
                this.ChgBeforeHalftone = intHalftone;

                try
                {
                    // Only 1 checks the halftone box, and setting IsChecked from code raises no
                    // Click, so the halftone flag is left as it was.
                    if (intHalftone == 1)
                    {
                        this.chkHalftone.IsChecked = true;

                    }
                    else
                    {
                        this.chkHalftone.IsChecked = false;
                    }

                }
                catch { }
            }
        }

        /// <summary>
        /// SmoothFastPlayback オプション選択方法 比較処理
        /// </summary>
        /// <param name="nSmoothFastPlay">読込まれた値</param>
        /// <returns>比較チェック後の値</returns>
        private Int32 opeChkSmoothFastPlayItem(Int32 nSmoothFastPlay)
        {
            // Returns the value unchanged when some item's text equals its decimal form, otherwise
            // 0, and also passes that fallback to setRegData. Example: a value of 9 with no "9"
            // item returns 0. An item that is not a ComboBoxItem makes the cast throw, and the
            // catch returns 0 without the setRegData call.
            try
            {
                String str;
                for (Int32 i = 0; i < this.cmb_SmoothFastPlay.Items.Count; i++)
                {
                    str = ((ComboBoxItem)this.cmb_SmoothFastPlay.Items[i]).Content.ToString();
                    if (str.Equals(nSmoothFastPlay.ToString()))
                    {
                        // 等しい場合は取得した値を設定する
                        return nSmoothFastPlay;
                    }
                }
                
                // 存在しない場合は初期値の0
                this.lRegAccess.setRegData("\\Monitor", "SmoothFastPlayback", 0);
                return 0;

            } catch (Exception e)
            {
                // エラー発生
                return 0;
            }
        }

        /// <summary>
        /// ASR500 Smooth Live オプション選択方法 比較処理
        /// </summary>
        /// <param name="nSmoothLive">読込まれた値</param>
        /// <returns>比較チェック後の値</returns>
        private Int32 opeChkASR500SmoothLiveItem(Int32 nSmoothLive)
        {
            // Same check for ASR500 Smooth Live, but the fallback is 9. Example: a stored 0 with
            // no "0" item returns 9 and passes 9 to setRegData, and an exception also yields 9.
            try
            {
                String str;
                for (int i = 0; i < this.cmb_SmoothLiveASR500.Items.Count; i++)
                {
                    str = ((ComboBoxItem)this.cmb_SmoothLiveASR500.Items[i]).Content.ToString();
                    if (str.Equals(nSmoothLive.ToString()))
                    {
                        // 等しい場合は取得した値を設定する
                        return nSmoothLive;
                    }
                }

                // 存在しない場合は初期値の9
                this.lRegAccess.setRegData("\\Monitor", "ASR500SmoothLive", 9);
                return 9;

            }
            catch (Exception e)
            {
                // エラー発生
                return 9;
            }
        }

        /// <summary>
        /// DecBufferNum オプション選択方法 比較処理
        /// </summary>
        /// <param name="nDecBufferNum">読込まれた値</param>
        /// <returns>比較チェック後の値</returns>
        private Int32 opeChkDecBufferNumItem(Int32 nDecBufferNum)
        {
            // Same check for the buffer count with fallback 0. Example: a stored 20 with no "20"
            // item returns 0.
            try
            {
                String str;
                for (Int32 i = 0; i < this.cmb_DecBufferNum.Items.Count; i++)
                {
                    str = ((ComboBoxItem)this.cmb_DecBufferNum.Items[i]).Content.ToString();
                    if (str.Equals(nDecBufferNum.ToString()))
                    {
                        // 等しい場合は取得した値を設定する
                        return nDecBufferNum;
                    }
                }

                // 存在しない場合は初期値の0
                this.lRegAccess.setRegData("\\Monitor", "DecBufferNum", 0);
                return 0;

            }
            catch (Exception e)
            {
                // エラー発生
                return 0;
            }
        }

       /// <summary>
       /// submitボタン押下時の処理
       /// </summary>
        public void MonSubmitClick()
        {
            // 各設定項目の状態確認とレジストリ変更
            opeRegImageSize();
            // Same sequence of flag-gated writes as opeRegData. Calling one right after the other
            // writes nothing more, because each write clears its own flag.
            opeRegBorderColor();
            opeRegFitMode();
            opeRegPrivacyMask();
            opeRegSmoothFastPlay();
            opeRegUseAsDecoder();   //Ver.1.1.11.0 次期対策
            opeRegASR500SmoothLive();
            opeRegTransIntervalMode();
            opeRegDecBufferNum();
            opeRegFisheyeDisplay();     // Ver.1.2.0.0
            opeRegH264ColorRangeMode();
            opeRegHalftone();
        }

        /// <summary>
        /// resetボタン押下時の処理
        /// </summary>
        public void MonResetClick()
        {
            // 情報を戻す。
            // 画像サイズ
            if (this._blnChgImageSizeFlg)
            {
                // Re-selecting the baseline button raises rdBtn_ImageSize_Checked, which already
                // clears the flag on a match. The explicit reset covers baseline values for which
                // chgImageSize selects no button.
                this.chgImageSize(this.ChgBeforeImageSize);
                this._blnChgImageSizeFlg = false;
            }

            // メッセージ領域色
            if (this._blnChgBorderColorFlg)
            {
                // Restoring the border colour works the same way, and the flag is cleared here
                // even if no button matched the baseline.
                this.chgBorderColor(this.ChgBeforeBorderColor);
                this._blnChgBorderColorFlg = false;
            }

            // Fitメニュー
            if (this.blnFitModeFlg)
            {
                // Assigning IsChecked from code raises no Click event, so the flag has to be
                // cleared by hand here. Reset never writes to the registry.
                this.chkFitMode.IsChecked = this.ChgBeforeFitMode;
                this.blnFitModeFlg = false;
            }

            // PrivacyMask
            if (this.blnPrivacyMaskFlg)
            {
                // The PrivacyMask box returns to its baseline, and the flag is cleared by hand for
                // the same reason.
                this.chkPrivacymask.IsChecked = this.ChgBeforePrivacyMask;
                this.blnPrivacyMaskFlg = false;
            }

            // UseAsDecoder
            // Ver.1.1.11.0 次期対策
            if (this.blnUseAsDecoderFlg)
            {
                // The UseAsDecoder box returns to its baseline, and the flag is cleared by hand.
                this.chkUseAsDecoder.IsChecked = this.ChgBeforeUseAsDecoder;
                this.blnUseAsDecoderFlg = false;
            }

            // TransIntervalMode
            if (this.blnTransIntervalModeFlg)
            {
                // The TransIntervalMode box returns to its baseline, and the flag is cleared by
                // hand.
                this.chkTransIntervalMode.IsChecked = this.ChgBeforeTransIntervalMode;
                this.blnTransIntervalModeFlg = false;
            }

            // SmoothFastPlayback
            if (this.blnSmoothFastPlayFlg)
            {
                try
                {
                    // Looks up the item that shows the baseline and selects it, defaulting to
                    // index 0. The SelectionChanged handler then sees the baseline value and also
                    // clears the flag.
                    Int32 chgIndex = 0;

                    // コンボボックスからリストを取得
                    for (Int32 i = 0; i < this.cmb_SmoothFastPlay.Items.Count; i++)
                    {
                        String str = ((System.Windows.Controls.ComboBoxItem)this.cmb_SmoothFastPlay.Items[i]).Content.ToString();

                        // 同じ場合は作成したリストのインデックスを設定する
                        if (str.Equals(this.ChgBeforeSmoothFastPlayback.ToString()))
                        {
                            chgIndex = i;
                            break;
                        }
                    }

                    // 戻す
                    this.cmb_SmoothFastPlay.SelectedIndex = chgIndex;
                    this.blnSmoothFastPlayFlg = false;
                }
                catch (Exception ex)
                {
                    // 後のデータ作成不良により、コンボボックスからのデータ取得不良
                    this.cmb_SmoothFastPlay.SelectedIndex = 0;
                    // If an item cannot be read as a ComboBoxItem, the first item is shown and the
                    // flag is still cleared.
                    this.blnSmoothFastPlayFlg = false;
                }
            }

            // ASR500 Smooth Live
            if (this.blnSmoothLiveFlg)
            {
                try
                {
                    // Same restore for ASR500 Smooth Live, matched by item text, with index 0 when
                    // nothing matches.
                    Int32 chgIndex = 0;

                    // コンボボックスからリストを取得
                    for (Int32 i = 0; i < this.cmb_SmoothLiveASR500.Items.Count; i++)
                    {
                        String str = ((ComboBoxItem)this.cmb_SmoothLiveASR500.Items[i]).Content.ToString();

                        // 同じ場合は作成したリストのインデックスを設定する
                        if (str.Equals(this.ChgBeforeASR500SmoothLive.ToString()))
                        {
                            chgIndex = i;
                            break;
                        }
                    }

                    // 戻す
                    this.cmb_SmoothLiveASR500.SelectedIndex = chgIndex;
                    this.blnSmoothLiveFlg = false;
                }
                catch (Exception ex)
                {
                    // 後のデータ作成不良により、コンボボックスからのデータ取得不良
                    this.cmb_SmoothLiveASR500.SelectedIndex = 0;
                    // On failure the first ASR500 item is shown and the flag is cleared.
                    this.blnSmoothLiveFlg = false;
                }
            }

            // DecBufferNum
            if (this.blnDecBufferNumFlg)
            {
                try
                {
                    // Same restore for the buffer count, matched by item text.
                    Int32 chgIndex = 0;

                    // コンボボックスからリストを取得
                    for (Int32 i = 0; i < this.cmb_DecBufferNum.Items.Count; i++)
                    {
                        String str = ((ComboBoxItem)this.cmb_DecBufferNum.Items[i]).Content.ToString();

                        // 同じ場合は作成したリストのインデックスを設定する
                        if (str.Equals(this.ChgBeforeDecBufferNum.ToString()))
                        {
                            chgIndex = i;
                            break;
                        }
                    }

                    // 戻す
                    this.cmb_DecBufferNum.SelectedIndex = chgIndex;
                    this.blnDecBufferNumFlg = false;
                }
                catch (Exception ex)
                {
                    // 後のデータ作成不良により、コンボボックスからのデータ取得不良
                    this.cmb_DecBufferNum.SelectedIndex = 0;
                    // On failure the first buffer-count item is shown and the flag is cleared.
                    this.blnDecBufferNumFlg = false;
                }
            }

            // Fisheye表示
            if (m_blnChgFisheyeDisplayFlg)
            {
		    try
		    {
		        // Fisheye is restored by index rather than by text, and any exception while
		        // selecting is ignored.
		        cmb_FisheyeDisplay.SelectedIndex = m_intChgBeforeFisheyeDisplay;
		    }
		    catch { }
            }
            // This flag is cleared whether or not it was set, and also when restoring the
            // selection failed.
            m_blnChgFisheyeDisplayFlg = false;

            //H264カラーモード
            if (this._blnChgH264ColorRangeModeFlg)
            {
                try
                {
                    // Only a baseline of 1 re-checks the full-range box.
                    if (this.ChgBeforeH264ColorRangeMode == 1)
                        this.chkFullRangeCorloMode.IsChecked = true;
                    else
                        this.chkFullRangeCorloMode.IsChecked = false;
                    // Here the flag is cleared inside the try, so an exception while restoring the
                    // check box leaves it set.
                    this._blnChgH264ColorRangeModeFlg = false;
                }
                catch { }
            }

            //ハーフトーン
            if (this._blnChgHalftoneFlg)
            {
                try
                {
                    if (this.ChgBeforeHalftone == 1)
                        this.chkHalftone.IsChecked = true;
                    else
                        this.chkHalftone.IsChecked = false;
                    // As with the colour mode, the halftone flag is cleared only after the check
                    // box has been restored without an exception.
                    this._blnChgHalftoneFlg = false;
                }
                catch { }
            }

        }
        #endregion イベント処理群

        #region 画面項目イベント処理群
        /// <summary>
        /// 画像サイズ変更確認処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rdBtn_ImageSize_Checked(object sender, RoutedEventArgs e)
        {
            // Shared Checked handler for the image-size radio buttons. The 16:9 fixed button maps
            // to 2 and any other sender maps to 0, which matches what opeRegImageSize writes. A
            // sender that is not a RadioButton is ignored.
            Int32 setStatus = 0;
            RadioButton ra = sender as RadioButton;
            if( ra != null )
            {
                if( ra.Equals( this.rdBtn_16_9fixed ) )
                {
                    setStatus = 2;
                }

                // 変更処理
                if( this._blnChgImageSizeFlg == false && this.ChgBeforeImageSize != setStatus )
                {
                    // The flag turns on only when the choice leaves the baseline and turns off
                    // only when it returns to it. Example: with baseline 0, picking 16:9 gives 2
                    // and sets the flag, and picking fixed again gives 0 and clears it.
                    this._blnChgImageSizeFlg = true;
                }
                else if( this._blnChgImageSizeFlg == true && this.ChgBeforeImageSize == setStatus )
                {
                    this._blnChgImageSizeFlg = false;
                }
            }
        }


        /// <summary>
        /// メッセージ領域色変更確認処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rdBtn_BorderColor_Checked(object sender, RoutedEventArgs e)
        {
            // Gray and any other sender map to 0, Black to 1 and White to 2, the numbering
            // opeRegBorderColor writes. Example: with baseline 1, picking White sets the flag, and
            // picking Black again clears it.
            Int32 setStatus = 0;

            RadioButton ra = sender as RadioButton;
            if( ra.Equals( this.rdBtn_BorderColor_Black ) )
            {
                setStatus = 1;
            }else if( ra.Equals( this.rdBtn_BorderColor_White ) )
            {
                setStatus = 2;
            }

            // 変更処理
            if( this._blnChgBorderColorFlg == false && this.ChgBeforeBorderColor != setStatus )
            {
                this._blnChgBorderColorFlg = true;
            }
            else if( this._blnChgBorderColorFlg == true && this.ChgBeforeBorderColor == setStatus )
            {
                this._blnChgBorderColorFlg = false;
            }
        }

        /// <summary>
        /// Fitメニュー 変更確認処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkFitMode_Click(object sender, RoutedEventArgs e)
        {
            // 変更したケース
            if( this.chkFitMode.IsChecked == true )
            {
                // かつリソースにすでに保存されているFitモード情報と差分がある場合
                if( this.ChgBeforeFitMode == false )
                {
                    // Taken together, the branches leave the flag true exactly when the box's new
                    // state differs from ChgBeforeFitMode. Example: if the stored value is 1,
                    // unticking sets the flag and ticking again clears it.
                    this.blnFitModeFlg = true;
                }
                else
                {
                    if( this.blnFitModeFlg == true )
                    {
                        this.blnFitModeFlg = false;
                    }
                }
            }
            else
            {
                if( this.ChgBeforeFitMode == true )
                {
                    this.blnFitModeFlg = true;
                }
                else
                {
                    if( this.blnFitModeFlg == true )
                    {
                        this.blnFitModeFlg = false;
                    }
                }
            }
        }

        /// <summary>
        /// PrivacyMask 変更確認処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkPrivacymask_Click(object sender, RoutedEventArgs e)
        {
            // 変更したケース
            if( this.chkPrivacymask.IsChecked == true )
            {
                // かつリソースにすでに保存されているPrivacyMask情報と差分がある場合
                if( this.ChgBeforePrivacyMask == false )
                {
                    // Same rule for PrivacyMask: the flag is true exactly when the new state
                    // differs from ChgBeforePrivacyMask.
                    this.blnPrivacyMaskFlg = true;
                }
                else
                {
                    if( this.blnPrivacyMaskFlg == true )
                    {
                        this.blnPrivacyMaskFlg = false;
                    }
                }
            }
            else
            {
                if( this.ChgBeforePrivacyMask == true )
                {
                    this.blnPrivacyMaskFlg = true;
                }
                else
                {
                    if( this.blnPrivacyMaskFlg == true )
                    {
                        this.blnPrivacyMaskFlg = false;
                    }
                }
            }
        }

        /// <summary>
        /// SmoothFastPlayback 変更確認処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmb_SmoothFastPlay_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // 選択ボックス
            ComboBox CmbObj = sender as ComboBox;
            // SelectionChanged also fires when SelectedIndex is set from code, as in
            // UserControl_IsVisibleChanged and MonResetClick, where the value matches the baseline
            // and the flag ends up clear. A null SelectedItem or a non-numeric item throws inside
            // the try, and the catch clears the flag.
            if( CmbObj == null )
            {
                return;
            }

            try
            {
                // SmoothFastPlayback オプションの現在値
                String str = ((ComboBoxItem)CmbObj.SelectedItem).Content.ToString();

                // 判定用データと異なる判定
                if (this.blnSmoothFastPlayFlg == false &&
                    this.ChgBeforeSmoothFastPlayback != Int32.Parse(str))
                {
                    // Example: with baseline 0, picking "9" sets the flag because 9 differs, and
                    // picking "0" again matches and clears it.
                    this.blnSmoothFastPlayFlg = true;
                }
                else if (this.blnSmoothFastPlayFlg == true &&
                    this.ChgBeforeSmoothFastPlayback == Int32.Parse(str))
                {
                    this.blnSmoothFastPlayFlg = false;
                }
            }
            catch (Exception ex)
            {
                this.blnSmoothFastPlayFlg = false;
                return;
            }
        }

        /// <summary>
        /// UseAsDecoder変更確認処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkUseAsDecoder_Click(object sender, RoutedEventArgs e)
        {
            // 変更したケース
            if (this.chkUseAsDecoder.IsChecked == true)
            {
                // かつリソースにすでに保存されているUseAsDecoderモード情報と差分がある場合
                if (this.ChgBeforeUseAsDecoder == false)
                {
                    // Same rule for UseAsDecoder: after a click, the flag is true exactly when the
                    // box differs from ChgBeforeUseAsDecoder.
                    this.blnUseAsDecoderFlg = true;
                }
                else
                {
                    if (this.blnUseAsDecoderFlg == true)
                    {
                        this.blnUseAsDecoderFlg = false;
                    }
                }
            }
            else
            {
                if (this.ChgBeforeUseAsDecoder == true)
                {
                    this.blnUseAsDecoderFlg = true;
                }
                else
                {
                    if (this.blnUseAsDecoderFlg == true)
                    {
                        this.blnUseAsDecoderFlg = false;
                    }
                }
            }
        }

        /// <summary>
        /// TransIntervalMode変更確認処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkTransIntervalMode_Click(object sender, RoutedEventArgs e)
        {
            // 変更したケース
            if (this.chkTransIntervalMode.IsChecked == true)
            {
                // かつリソースにすでに保存されているTransIntervalModeモード情報と差分がある場合
                if (this.ChgBeforeTransIntervalMode == false)
                {
                    // Same rule for TransIntervalMode, compared with ChgBeforeTransIntervalMode.
                    this.blnTransIntervalModeFlg = true;
                }
                else
                {
                    if (this.blnTransIntervalModeFlg == true)
                    {
                        this.blnTransIntervalModeFlg = false;
                    }
                }
            }
            else
            {
                if (this.ChgBeforeTransIntervalMode == true)
                {
                    this.blnTransIntervalModeFlg = true;
                }
                else
                {
                    if (this.blnTransIntervalModeFlg == true)
                    {
                        this.blnTransIntervalModeFlg = false;
                    }
                }
            }
        }

        /// <summary>
        /// ASR500 Smooth Live 変更確認処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmb_SmoothLiveASR500_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // 選択ボックス
            ComboBox CmbObj = sender as ComboBox;
            if (CmbObj == null)
            {
                return;
            }

            try
            {
                // ASR500 Smooth Live オプションの現在値
                String str = ((ComboBoxItem)CmbObj.SelectedItem).Content.ToString();

                // 判定用データと異なる判定
                if (this.blnSmoothLiveFlg == false &&
                    this.ChgBeforeASR500SmoothLive != Int32.Parse(str))
                {
                    // Same comparison as cmb_SmoothFastPlay_SelectionChanged, using
                    // ChgBeforeASR500SmoothLive. Example: with baseline 9, picking "12" sets the
                    // flag.
                    this.blnSmoothLiveFlg = true;
                }
                else if (this.blnSmoothLiveFlg == true &&
                    this.ChgBeforeASR500SmoothLive == Int32.Parse(str))
                {
                    this.blnSmoothLiveFlg = false;
                }
            }
            catch (Exception ex)
            {
                this.blnSmoothLiveFlg = false;
                return;
            }
        }

        /// <summary>
        /// DecBufferNum 変更確認処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmb_DecBufferNum_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // 選択ボックス
            ComboBox CmbObj = sender as ComboBox;
            if (CmbObj == null)
            {
                return;
            }

            try
            {
                // DecBufferNum オプションの現在値
                String str = ((ComboBoxItem)CmbObj.SelectedItem).Content.ToString();

                // 判定用データと異なる判定
                if (this.blnDecBufferNumFlg == false &&
                    this.ChgBeforeDecBufferNum != Int32.Parse(str))
                {
                    // Same comparison for the buffer count, using ChgBeforeDecBufferNum; a failure
                    // clears the flag.
                    this.blnDecBufferNumFlg = true;
                }
                else if (this.blnDecBufferNumFlg == true &&
                    this.ChgBeforeDecBufferNum == Int32.Parse(str))
                {
                    this.blnDecBufferNumFlg = false;
                }
            }
            catch (Exception ex)
            {
                this.blnDecBufferNumFlg = false;
                return;
            }
        }

	    /// <summary>
	    /// Fisheye表示 変更確認処理。
	    /// </summary>
	    private void cmb_FisheyeDisplay_SelectionChanged(object sender, SelectionChangedEventArgs e)
		    {
		    // Compares positions, not item text, because FisheyeDisplay is stored as the selected
		    // index.
		    ComboBox	cmb;

		    cmb = sender as ComboBox;
		    if (cmb == null)
			    {
				return;
			    }
		    // かつリソースにすでに保存されているFisheye表示状態と差分がある場合
		    if (m_blnChgFisheyeDisplayFlg == false && m_intChgBeforeFisheyeDisplay != cmb.SelectedIndex)
			    {
				// Example: with baseline index 0, picking the second item (index 1) sets the flag,
				// and going back to the first clears it.
				m_blnChgFisheyeDisplayFlg = true;
			    }
			    else if (m_blnChgFisheyeDisplayFlg == true && m_intChgBeforeFisheyeDisplay == cmb.SelectedIndex)
				    {
					m_blnChgFisheyeDisplayFlg = false;
                }
        }

        /// <summary>
        /// H.264カラーモード変更確認処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkFullRangeCorloMode_Click(object sender, RoutedEventArgs e)
        {
            // The flag is recomputed on every click: true when the checked state, counted as 1 or
            // 0, differs from ChgBeforeH264ColorRangeMode. Example: with a stored 0, ticking sets
            // the flag and unticking clears it.
            CheckBox chk = (CheckBox)sender;
            if (chk == null)
            {
                return;
            }

            // 変更したケース
            if (chk.IsChecked == true)
            {
                // かつリソースにすでに保存されているカラーモード情報と差分がある場合
                if (this.ChgBeforeH264ColorRangeMode != 1)
                {
                    this._blnChgH264ColorRangeModeFlg = true;
                }
                else
                {
                    this._blnChgH264ColorRangeModeFlg = false;
                }
            }
            else
            {
                if (this.ChgBeforeH264ColorRangeMode == 1)
                {
                    this._blnChgH264ColorRangeModeFlg = true;
                }
                else
                {
                    this._blnChgH264ColorRangeModeFlg = false;
                }
            }
        }

        /// <summary>
        /// ハーフトーン変更確認処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkHalftone_Click(object sender, RoutedEventArgs e)
        {
            // Same rule for halftone against ChgBeforeHalftone, which holds the DigitalZoomMode
            // value. Example: with a stored 1, unticking sets the flag and ticking again clears
            // it.
            CheckBox chk = (CheckBox)sender;
            if (chk == null)
            {
                return;
            }

            // 変更したケース
            if (chk.IsChecked == true)
            {
                if (this.ChgBeforeHalftone != 1)
                {
                    this._blnChgHalftoneFlg = true;
                }
                else
                {
                    this._blnChgHalftoneFlg = false;
                }
            }
            else
            {
                if (this.ChgBeforeHalftone == 1)
                {
                    this._blnChgHalftoneFlg = true;
                }
                else
                {
                    this._blnChgHalftoneFlg = false;
                }
            }
        }
        #endregion 画面項目イベント処理群
    }
}
