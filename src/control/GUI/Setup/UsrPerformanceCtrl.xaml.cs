/*
 * Backs a setup panel that shows video performance settings in combo boxes and saves them to the
 * registry. When the control becomes visible, UserControl_IsVisibleChanged reads each value and
 * writes back some values it rejects. It keeps each value in a ChgBefore field and selects the
 * matching combo item. Each SelectionChanged handler compares the new selection with its ChgBefore
 * value and raises or clears one of eighteen change flags. PerfSubmitClick writes only flagged
 * fields, records operation-log entries and notifies MySetRegistMes subscribers, while
 * PerfResetClick returns flagged combos to their ChgBefore values.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using CALRIVEX.Lib.Alarm;
using CALRIVEX.Lib.Common;
using CALRIVEX.Lib.RegistryAccess;
using CALRIVEX.Lib.OperationLog;

///#UserScreenASM1100 此クラスは新規にて作成
namespace CALRIVEX.control.GUI.Setup
{
    public partial class UsrPerformanceCtrl : UserControl
    {
        /// <summary>
        /// Registry reader and writer used by every load, repair and save step below. It is
        /// assigned in the constructor right after InitializeComponent, and the SelectionChanged
        /// handlers never touch it, so nothing uses it before it exists.
        /// </summary>
        ClsRegAccess lRegAccess;
       
        #region 定義

        /// <summary>
        /// True while the rate combo shows a number different from ChgBeforeJPEGDeliveryRate.
        /// cmbRate_SelectionChanged raises and clears it, opeRegJPEGDeliveryRate writes only when
        /// it is set, and both submit and reset clear it afterwards.
        /// </summary>
        private bool _blnChgJPEGDeliveryRateFlg = false;

        /// <summary>
        /// Exposes the raw flag to code outside the class. Forcing it to true makes the next
        /// opeRegData write whatever number cmbRate shows, even if it equals the saved rate, and
        /// adds a rate-change log entry.
        /// </summary>
        public bool blnChgJPEGDeliveryRateFlg
        {
            get
            {
                return _blnChgJPEGDeliveryRateFlg;
            }
            set
            {
                _blnChgJPEGDeliveryRateFlg = value;
            }
        }

        /// <summary>
        /// One flag per combo, for the JPEG, MPEG4 and H.264 resolution selectors, the H.264 stream
        /// selectors and the display mode selector. The four of each kind match the split_1,
        /// split_4, split_9 and split_16 value names. Each follows the rate flag's rule: raised and
        /// cleared by its SelectionChanged handler, cleared again on submit or reset.
        /// </summary>
        private bool _blnChgJPEGResSplit1Flg = false;
        private bool _blnChgJPEGResSplit4Flg = false;
        private bool _blnChgJPEGResSplit9Flg = false;
        private bool _blnChgJPEGResSplit16Flg = false;
        private bool _blnChgMPEG4ResSplit1Flg = false;
        private bool _blnChgMPEG4ResSplit4Flg = false;
        private bool _blnChgMPEG4ResSplit9Flg = false;
        private bool _blnChgMPEG4ResSplit16Flg = false;
        private bool _blnChgH264ResSplit1Flg = false;
        private bool _blnChgH264ResSplit4Flg = false;
        private bool _blnChgH264ResSplit9Flg = false;
        private bool _blnChgH264ResSplit16Flg = false;
        private bool _blnChgH264StreamSplit1Flg = false;
        private bool _blnChgH264StreamSplit4Flg = false;
        private bool _blnChgH264StreamSplit9Flg = false;
        private bool _blnChgH264StreamSplit16Flg = false;
        private bool _blnChgDispModeFlg = false;

        /// <summary>
        /// Last value loaded from or written to the registry for each field, used as the baseline
        /// by change detection and reset. JPEG, MPEG4, stream and display mode fields hold a combo
        /// index. H.264 resolution fields hold a value taken from ClsRegAccess.SupposedResolutions,
        /// and the rate field holds the rate number itself.
        /// </summary>
        private int ChgBeforeJPEGDeliveryRate;
        private int ChgBeforeJPEGResSplit1;
        private int ChgBeforeJPEGResSplit4;
        private int ChgBeforeJPEGResSplit9;
        private int ChgBeforeJPEGResSplit16;
        private int ChgBeforeMPEG4ResSplit1;
        private int ChgBeforeMPEG4ResSplit4;
        private int ChgBeforeMPEG4ResSplit9;
        private int ChgBeforeMPEG4ResSplit16;
        private int ChgBeforeH264ResSplit1;
        private int ChgBeforeH264ResSplit4;
        private int ChgBeforeH264ResSplit9;
        private int ChgBeforeH264ResSplit16;
        private int ChgBeforeH264StreamSplit1;
        private int ChgBeforeH264StreamSplit4;
        private int ChgBeforeH264StreamSplit9;
        private int ChgBeforeH264StreamSplit16;
        private int ChgBeforeDispMode;
        
        /// <summary>
        /// Forcing this flag to true from outside makes the next submit write the current
        /// cmbRes_Split1 index under split_1 and add a label to myList, whether or not the index
        /// changed.
        /// </summary>
        public bool blnChgJPEGResSplit1Flg
        {
            get
            {
                return _blnChgJPEGResSplit1Flg;
            }
            set
            {
                _blnChgJPEGResSplit1Flg = value;

            }
        }

        public bool blnChgJPEGResSplit4Flg
        {
            get
            {
                return _blnChgJPEGResSplit4Flg;
            }
            set
            {
                _blnChgJPEGResSplit4Flg = value;
            }
        }

        public bool blnChgJPEGResSplit9Flg
        {
            get
            {
                return _blnChgJPEGResSplit9Flg;
            }
            set
            {
                _blnChgJPEGResSplit9Flg = value;
            }
        }

        public bool blnChgJPEGResSplit16Flg
        {
            get
            {
                return _blnChgJPEGResSplit16Flg;
            }
            set
            {
                _blnChgJPEGResSplit16Flg = value;
            }
        }

        /// <summary>
        /// The MPEG4 flag properties behave like the JPEG ones: forcing one true makes the next
        /// submit write that combo's index under MPEG4 Resolution.
        /// </summary>
        public bool blnChgMPEG4ResSplit1Flg
        {
            get
            {
                return _blnChgMPEG4ResSplit1Flg;
            }
            set
            {
                _blnChgMPEG4ResSplit1Flg = value;
            }
        }

        public bool blnChgMPEG4ResSplit4Flg
        {
            get
            {
                return _blnChgMPEG4ResSplit4Flg;
            }
            set
            {
                _blnChgMPEG4ResSplit4Flg = value;
            }
        }

        public bool blnChgMPEG4ResSplit9Flg
        {
            get
            {
                return _blnChgMPEG4ResSplit9Flg;
            }
            set
            {
                _blnChgMPEG4ResSplit9Flg = value;
            }
        }

        public bool blnChgMPEG4ResSplit16Flg
        {
            get
            {
                return _blnChgMPEG4ResSplit16Flg;
            }
            set
            {
                _blnChgMPEG4ResSplit16Flg = value;
            }
        }

        /// <summary>
        /// For the H.264 resolution flags, a forced write stores the table value of the shown
        /// label, or 0 when no label is selected or the label is not a key of SupposedResolutions.
        /// </summary>
        public bool blnChgH264ResSplit1Flg
        {
            get
            {
                return _blnChgH264ResSplit1Flg;
            }
            set
            {
                _blnChgH264ResSplit1Flg = value;
            }
        }

        public bool blnChgH264ResSplit4Flg
        {
            get
            {
                return _blnChgH264ResSplit4Flg;
            }
            set
            {
                _blnChgH264ResSplit4Flg = value;
            }
        }

        public bool blnChgH264ResSplit9Flg
        {
            get
            {
                return _blnChgH264ResSplit9Flg;
            }
            set
            {
                _blnChgH264ResSplit9Flg = value;
            }
        }

        public bool blnChgH264ResSplit16Flg
        {
            get
            {
                return _blnChgH264ResSplit16Flg;
            }
            set
            {
                _blnChgH264ResSplit16Flg = value;
            }
        }

        /// <summary>
        /// Any of the four stream flags being true when opeRegData runs also produces a single
        /// stream-change operation-log entry, in addition to the registry writes.
        /// </summary>
        public bool blnChgH264StreamSplit1Flg
        {
            get
            {
                return _blnChgH264StreamSplit1Flg;
            }
            set
            {
                _blnChgH264StreamSplit1Flg = value;
            }
        }

        public bool blnChgH264StreamSplit4Flg
        {
            get
            {
                return _blnChgH264StreamSplit4Flg;
            }
            set
            {
                _blnChgH264StreamSplit4Flg = value;
            }
        }

        public bool blnChgH264StreamSplit9Flg
        {
            get
            {
                return _blnChgH264StreamSplit9Flg;
            }
            set
            {
                _blnChgH264StreamSplit9Flg = value;
            }
        }

        public bool blnChgH264StreamSplit16Flg
        {
            get
            {
                return _blnChgH264StreamSplit16Flg;
            }
            set
            {
                _blnChgH264StreamSplit16Flg = value;
            }
        }

        /// <summary>
        /// Forcing this flag true makes the next submit write the display mode index and raise
        /// MySetRegistMes once with a Disp Mode argument before the combined notification.
        /// </summary>
        public bool blnChgDispModeFlg
        {
            set
            {
                _blnChgDispModeFlg = value;
            }
            get
            {
                return _blnChgDispModeFlg;
            }
        }

        /// <summary>
        /// True when at least one of the eighteen flags is set, so a caller can tell whether a
        /// submit would write anything or whether a reset would change any combo.
        /// </summary>
        public bool blnAllChgFlg
        {
            get
            {
                return _blnChgJPEGDeliveryRateFlg ||
                        _blnChgJPEGResSplit1Flg ||
                        _blnChgJPEGResSplit4Flg ||
                        _blnChgJPEGResSplit9Flg ||
                        _blnChgJPEGResSplit16Flg ||
                        _blnChgMPEG4ResSplit1Flg ||
                        _blnChgMPEG4ResSplit4Flg ||
                        _blnChgMPEG4ResSplit9Flg ||
                        _blnChgMPEG4ResSplit16Flg ||
                        _blnChgH264ResSplit1Flg ||
                        _blnChgH264ResSplit4Flg ||
                        _blnChgH264ResSplit9Flg ||
                        _blnChgH264ResSplit16Flg ||
                        _blnChgH264StreamSplit1Flg ||
                        _blnChgH264StreamSplit4Flg ||
                        _blnChgH264StreamSplit9Flg ||
                        _blnChgH264StreamSplit16Flg ||
                        _blnChgDispModeFlg;
            }
            // Sets all eighteen flags at once. False drops every pending change mark without
            // moving any combo back to its saved value. True makes the next opeRegData write all
            // fields from the current selections, adding a label to myList for each.
            set
            {
                _blnChgJPEGDeliveryRateFlg = value;
                _blnChgJPEGResSplit1Flg = value;
                _blnChgJPEGResSplit4Flg = value;
                _blnChgJPEGResSplit9Flg = value;
                _blnChgJPEGResSplit16Flg = value;
                _blnChgMPEG4ResSplit1Flg = value;
                _blnChgMPEG4ResSplit4Flg = value;
                _blnChgMPEG4ResSplit9Flg = value;
                _blnChgMPEG4ResSplit16Flg = value;
                _blnChgH264ResSplit1Flg = value;
                _blnChgH264ResSplit4Flg = value;
                _blnChgH264ResSplit9Flg = value;
                _blnChgH264ResSplit16Flg = value;
                _blnChgH264StreamSplit1Flg = value;
                _blnChgH264StreamSplit4Flg = value;
                _blnChgH264StreamSplit9Flg = value;
                _blnChgH264StreamSplit16Flg = value;
                _blnChgDispModeFlg = value;
            }
        }

        public int UserID { get; set; }

        #endregion

        /// <summary>
        /// Raised after a submit that wrote at least one field, with myList as the argument. It is
        /// also raised on its own with a Disp Mode argument when display mode is written. It is
        /// null when nobody subscribed, which is why every raise checks for null first.
        /// </summary>
        public event EventHandler<RecvArg> MySetRegistMes;
        /// <summary>
        /// Collects one label per field written by the opeReg methods. opeRegData hands it to
        /// MySetRegistMes subscribers only when MyMesList holds at least one entry.
        /// </summary>
        RecvArg myList = new RecvArg();

        // このUserControlのコンストラクタ 
        /*****************************************************************/
        //  関 数 名  ： UserControl固定　
        //  機能概要  ： UserControl1 初期化処理
        //  備    考  ： なし
        /*****************************************************************/
        public UsrPerformanceCtrl()
        {
            // Builds the combo boxes declared in the XAML; every load, save and reset step reads
            // them, so this has to come before anything else in the constructor.
            InitializeComponent();
            //---UserRegistryACCESS クラスのインスタンス生成
            lRegAccess = new ClsRegAccess();
        }

        /*****************************************************************/
        //  関 数 名  ： opeRegData
        //  機能概要  ： レジストリデータ更新処理
        //  備    考  ： なし
        /*****************************************************************/
        public void opeRegData()
        {
            // Each opeReg call writes its field only when its flag is set. It then clears the
            // flag, keeps the written value as the new ChgBefore value and adds a label to myList.
            // Fields whose flag is false leave the registry untouched. The first exception, for
            // example from parsing the rate, stops the fields after it from being written.
            opeRegJPEGDeliveryRate();
            opeRegJPEGResSplit1();
            opeRegJPEGResSplit4();
            opeRegJPEGResSplit9();
            opeRegJPEGResSplit16();
            opeRegMPEG4ResSplit1();
            opeRegMPEG4ResSplit4();
            opeRegMPEG4ResSplit9();
            opeRegMPEG4ResSplit16();
            opeRegH264ResSplit1();
            opeRegH264ResSplit4();
            opeRegH264ResSplit9();
            opeRegH264ResSplit16();

            ///#USOperationLog add start
            if (this._blnChgH264StreamSplit1Flg
                || this._blnChgH264StreamSplit4Flg
                || this._blnChgH264StreamSplit9Flg
                || this._blnChgH264StreamSplit16Flg)
            {
                // The stream flags are tested here, before opeRegH264Split1 to opeRegH264Split16
                // run, because those methods clear the flags and a later test would never see them
                // set. One log entry covers any number of changed stream fields. A logging
                // exception is swallowed so the stream writes below still happen.
                try
                {
                    // パフォーマンス変更ログ記録
                    clsCtrlOpeLog.Setup.Performance.Write(
                        clsCtrlOpeLog.Setup.Performance.OpeType.NetTransmitStreamChange,
                        false);
                }
                catch { }
            }
            ///#USOperationLog add end

            opeRegH264Split1();
            opeRegH264Split4();
            opeRegH264Split9();
            opeRegH264Split16();
            // Display mode is written last. When it is written, subscribers are notified right
            // away with a Disp Mode argument, and then again with the whole myList, which by then
            // also contains Disp Mode.
            opeRegDispMode();

            //UPGTRAS Add start 2012/11/8
            if ((myList.MyMesList.Count > 0) && (MySetRegistMes != null)) MySetRegistMes(this, myList);
            //UPGTRAS Add end
        }
        /*****************************************************************/
        //  関 数 名  ： opeRegJPEGDeliveryRate
        //  機能概要  ： JPEGDeliveryRateレジストリ更新処理
        //  備    考  ： なし
        /*****************************************************************/
        private void opeRegJPEGDeliveryRate()
        {
            // The rate is the only setting saved as the number shown in its combo rather than as
            // an item index.
            int lintDeliveryRate = 0;

            if (_blnChgJPEGDeliveryRateFlg == true)
            {
                // int.Parse throws a FormatException when the combo text is not a whole number.
                // Because opeRegData has no handler, that exception would also stop the writes
                // that follow this one.
                lintDeliveryRate = int.Parse(cmbRate.Text);
                // The visibility handler reads the same path and value name back, so a change to
                // either must be made in both places.
                lRegAccess.setRegData(@"SOFTWARE\Lorvolin\CALRIVEX\Performance",
                    "JPEG Delivery Rate",
                    lintDeliveryRate);

                //---今の値を保存しておく
                ChgBeforeJPEGDeliveryRate = lintDeliveryRate;
                // Clearing the flag after updating ChgBefore keeps the two in step, so choosing
                // this same number again later leaves the flag false. The rate-change log entry
                // that follows is wrapped so a logging failure cannot stop the label from reaching
                // myList.
                _blnChgJPEGDeliveryRateFlg = false;

                ///#USOperationLog add start
                try
                {
                    // パフォーマンス変更ログ記録
                    clsCtrlOpeLog.Setup.Performance.Write(
                        clsCtrlOpeLog.Setup.Performance.OpeType.NetTransmitRateChange,
                        false);
                }
                catch { }
                ///#USOperationLog add end

                //UPGTRAS Add start 2012/11/8
                myList.AddMessage("JPEG Delivery Rate");
                //UPGTRAS Add end
            }

        }

        /*****************************************************************/
        //  関 数 名  ： opeRegJPEGResSplit1
        //  機能概要  ： JPEG画像画質Split1レジストリ更新処理
        //  備    考  ： なし
        /*****************************************************************/
        private void opeRegJPEGResSplit1()
        {
            // The index is saved, not the item text, so the item order in cmbRes_Split1 decides
            // what each stored number means. With nothing selected, SelectedIndex is -1 and -1 is
            // written.
            int lintJPEGResSplit1 = 0;

            if (_blnChgJPEGResSplit1Flg == true)
            {
                //---JPEG画像画質取得
                lintJPEGResSplit1 = cmbRes_Split1.SelectedIndex;
                // The visibility handler reads split_1 back from this subkey and uses it as the
                // index again, so path, name and meaning must stay matched.
                lRegAccess.setRegData(@"SOFTWARE\Lorvolin\CALRIVEX\Performance\JPEG Resolution",
                    "split_1",
                    lintJPEGResSplit1);

                //---今の値を保存しておく
                ChgBeforeJPEGResSplit1 = lintJPEGResSplit1;
                // Updated before the flag is cleared so that PerfResetClick and
                // cmbRes_Split1_SelectionChanged now compare against the value just written.
                _blnChgJPEGResSplit1Flg = false;

                //UPGTRAS Add start 2012/11/8
                myList.AddMessage(@"\JPEG Resolution" + @"split_1");
                //UPGTRAS Add end
            }
        }

        /*****************************************************************/
        //  関 数 名  ： opeRegJPEGResSplit4
        //  機能概要  ： JPEG画像画質s-split4レジストリ更新処理
        //  備    考  ： なし
        /*****************************************************************/
        private void opeRegJPEGResSplit4()
        {
            // Same steps as opeRegJPEGResSplit1, for split_4 and cmbRes_Split4. The visibility
            // handler reads it back with 1, 0 and 10 as its last three arguments.
            int lintJPEGResSplit4 = 0;

            if (_blnChgJPEGResSplit4Flg == true)
            {
                //---JPEG画像画質取得
                lintJPEGResSplit4 = cmbRes_Split4.SelectedIndex;
                lRegAccess.setRegData(@"SOFTWARE\Lorvolin\CALRIVEX\Performance\JPEG Resolution",
                    "split_4",
                    lintJPEGResSplit4);

                //---今の値を保存しておく
                ChgBeforeJPEGResSplit4 = lintJPEGResSplit4;
                _blnChgJPEGResSplit4Flg = false;

                //UPGTRAS Add start 2012/11/8
                myList.AddMessage(@"\JPEG Resolution" + @"split_4");
                //UPGTRAS Add end
            }
        }

        /*****************************************************************/
        //  関 数 名  ： opeRegJPEGResSplit9
        //  機能概要  ： JPEG画像画質Split9レジストリ更新処理
        //  備    考  ： なし
        /*****************************************************************/
        private void opeRegJPEGResSplit9()
        {
            // Same steps as opeRegJPEGResSplit1, for split_9 and cmbRes_Split9. The read-back
            // passes 2, 1 and 10 as its last three arguments, not the 1, 0 and 10 used for
            // split_1.
            int lintJPEGResSplit9 = 0;

            if (_blnChgJPEGResSplit9Flg == true)
            {
                //---JPEG画像画質取得
                lintJPEGResSplit9 = cmbRes_Split9.SelectedIndex;
                lRegAccess.setRegData(@"SOFTWARE\Lorvolin\CALRIVEX\Performance\JPEG Resolution",
                    "split_9",
                    lintJPEGResSplit9);

                //---今の値を保存しておく
                ChgBeforeJPEGResSplit9 = lintJPEGResSplit9;
                _blnChgJPEGResSplit9Flg = false;

                //UPGTRAS Add start 2012/11/8
                myList.AddMessage(@"\JPEG Resolution" + @"split_9");
                //UPGTRAS Add end
            }

        }

        /*****************************************************************/
        //  関 数 名  ： opeRegJPEGResSplit16
        //  機能概要  ： JPEG画像画質Split16レジストリ更新処理
        //  備    考  ： なし
        /*****************************************************************/
        private void opeRegJPEGResSplit16()
        {
            // Same steps as opeRegJPEGResSplit1, for split_16 and cmbRes_Split16. It is read back
            // with the same arguments as split_9.
            int lintJPEGResSplit16 = 0;

            if (_blnChgJPEGResSplit16Flg == true)
            {
                //---JPEG画像画質取得
                lintJPEGResSplit16 = cmbRes_Split16.SelectedIndex;
                lRegAccess.setRegData(@"SOFTWARE\Lorvolin\CALRIVEX\Performance\JPEG Resolution",
                    "split_16",
                    lintJPEGResSplit16);

                //---今の値を保存しておく
                ChgBeforeJPEGResSplit16 = lintJPEGResSplit16;
                _blnChgJPEGResSplit16Flg = false;

                //UPGTRAS Add start 2012/11/8
                myList.AddMessage(@"\JPEG Resolution" + @"split_16");
                //UPGTRAS Add end
            }

        }

        /*****************************************************************/
        //  関 数 名  ： opeRegMPEG4ResSplit1
        //  機能概要  ： MPEG4画像画質Split1レジストリ更新処理
        //  備    考  ： なし
        /*****************************************************************/
        private void opeRegMPEG4ResSplit1()
        {
            // Same index-based save as the JPEG methods, under the MPEG4 Resolution subkey. The
            // visibility handler reads it back with 1 and 2 as the last two arguments.
            int lintMPEG4ResSplit1 = 0;

            if (_blnChgMPEG4ResSplit1Flg == true)
            {
                //---MPEG4画像画質取得
                lintMPEG4ResSplit1 = cmbMPEG4Res_Split1.SelectedIndex;
                // Path and value name must match the MPEG4 read in UserControl_IsVisibleChanged,
                // or the saved index will not be shown next time.
                lRegAccess.setRegData(@"SOFTWARE\Lorvolin\CALRIVEX\Performance\MPEG4 Resolution",
                    "split_1",
                    lintMPEG4ResSplit1);

                //---今の値を保存しておく
                ChgBeforeMPEG4ResSplit1 = lintMPEG4ResSplit1;
                _blnChgMPEG4ResSplit1Flg = false;

                //UPGTRAS Add start 2012/11/8
                myList.AddMessage(@"\MPEG4 Resolution" + @"split_1");
                //UPGTRAS Add end
            }
        }

        /*****************************************************************/
        //  関 数 名  ： opeRegMPEG4ResSplit4
        //  機能概要  ： MPEG4画像画質Split4レジストリ更新処理
        //  備    考  ： なし
        /*****************************************************************/
        private void opeRegMPEG4ResSplit4()
        {
            // Same steps as opeRegMPEG4ResSplit1, for split_4 and cmbMPEG4Res_Split4.
            int lintMPEG4ResSplit4 = 0;

            if (_blnChgMPEG4ResSplit4Flg == true)
            {
                //---MPEG4画像画質取得
                lintMPEG4ResSplit4 = cmbMPEG4Res_Split4.SelectedIndex;
                lRegAccess.setRegData(@"SOFTWARE\Lorvolin\CALRIVEX\Performance\MPEG4 Resolution",
                    "split_4",
                    lintMPEG4ResSplit4);

                //---今の値を保存しておく
                ChgBeforeMPEG4ResSplit4 = lintMPEG4ResSplit4;
                _blnChgMPEG4ResSplit4Flg = false;
                
                //UPGTRAS Add start 2012/11/8
                myList.AddMessage(@"\MPEG4 Resolution" + @"split_4");
                //UPGTRAS Add end
            }
        }

        /*****************************************************************/
        //  関 数 名  ： opeRegMPEG4ResSplit9
        //  機能概要  ： MPEG4画像画質Split9レジストリ更新処理
        //  備    考  ： なし
        /*****************************************************************/
        private void opeRegMPEG4ResSplit9()
        {
            // Same steps as opeRegMPEG4ResSplit1, for split_9 and cmbMPEG4Res_Split9. On load it
            // is read with 2 as the first of its last three arguments.
            int lintMPEG4ResSplit9 = 0;

            if (_blnChgMPEG4ResSplit9Flg == true)
            {
                //---MPEG4画像画質取得
                lintMPEG4ResSplit9 = cmbMPEG4Res_Split9.SelectedIndex;
                lRegAccess.setRegData(@"SOFTWARE\Lorvolin\CALRIVEX\Performance\MPEG4 Resolution",
                    "split_9",
                    lintMPEG4ResSplit9);

                //---今の値を保存しておく
                ChgBeforeMPEG4ResSplit9 = lintMPEG4ResSplit9;
                _blnChgMPEG4ResSplit9Flg = false;

                //UPGTRAS Add start 2012/11/8
                myList.AddMessage(@"\MPEG4 Resolution" + @"split_9");
                //UPGTRAS Add end
            }
        }

        /*****************************************************************/
        //  関 数 名  ： opeRegMPEG4ResSplit16
        //  機能概要  ： MPEG4画像画質Split16レジストリ更新処理
        //  備    考  ： なし
        /*****************************************************************/
        private void opeRegMPEG4ResSplit16()
        {
            // Same steps as opeRegMPEG4ResSplit1, for split_16 and cmbMPEG4Res_Split16.
            int lintMPEG4ResSplit16 = 0;

            if (_blnChgMPEG4ResSplit16Flg == true)
            {
                //---MPEG4画像画質取得
                lintMPEG4ResSplit16 = cmbMPEG4Res_Split16.SelectedIndex;
                lRegAccess.setRegData(@"SOFTWARE\Lorvolin\CALRIVEX\Performance\MPEG4 Resolution",
                    "split_16",
                    lintMPEG4ResSplit16);


                //---今の値を保存しておく
                ChgBeforeMPEG4ResSplit16 = lintMPEG4ResSplit16;
                _blnChgMPEG4ResSplit16Flg = false;

                //UPGTRAS Add start 2012/11/8
                myList.AddMessage(@"\MPEG4 Resolution" + @"split_16");
                //UPGTRAS Add end
            }

        }
        /*****************************************************************/
        //  関 数 名  ： opeRegH264ResSplit1
        //  機能概要  ： H264画像画質Split1レジストリ更新処理
        //  備    考  ： なし
        /*****************************************************************/
        private void opeRegH264ResSplit1()
        {
            // H.264 resolution is saved as a table value, not an index. The selected label is
            // looked up in ClsRegAccess.SupposedResolutions. With no selection, or a label that is
            // not a key there, lintResWidth stays 0 and 0 is written.
            int lintResWidth = 0;
            if (_blnChgH264ResSplit1Flg == true)
            {
                //---H264画像画質取得
                ///#UserScreenASM1100 750,700追加に対応 start
                if (cmbH264Res_Split1.SelectedItem != null
                       && ClsRegAccess.SupposedResolutions.ContainsKey(cmbH264Res_Split1.SelectedItem.ToString()))
                {
                    // For example, if the selected label maps to 640 in the table, 640 is written
                    // under split_1 and becomes ChgBeforeH264ResSplit1. Later, reselecting any
                    // label that maps to 640 counts as no change.
                    lintResWidth = ClsRegAccess.SupposedResolutions[cmbH264Res_Split1.SelectedItem.ToString()];
                }
                ///#UserScreenASM1100 750,700追加に対応 end
                //---レジストリへの書き込み書式の変換
                lRegAccess.setRegData(
                    @"SOFTWARE\Lorvolin\CALRIVEX\Performance\H264 Resolution",
                    "split_1",
                    lintResWidth);

                //---今の値を保存しておく
                ChgBeforeH264ResSplit1 = lintResWidth;
                // Storing the table value, not the index, is what lets PerfResetClick and the
                // SelectionChanged handler restore and compare this field through the table.
                _blnChgH264ResSplit1Flg = false;

                //UPGTRAS Add start 2012/11/8
                myList.AddMessage(@"\H264 Resolution" + @"split_1");
                //UPGTRAS Add end
            }
        }
        /*****************************************************************/
        //  関 数 名  ： opeRegH264ResSplit4
        //  機能概要  ： H264画像画質s-split4レジストリ更新処理
        //  備    考  ： なし
        /*****************************************************************/
        private void opeRegH264ResSplit4()
        {
            // Same lookup and save as opeRegH264ResSplit1, for split_4 and cmbH264Res_Split4. An
            // unknown or missing selection is saved as 0.
            int lintResWidth = 0;
            if (_blnChgH264ResSplit4Flg == true)
            {
                //---H264画像画質取得
                ///#UserScreenASM1100 750,700追加に対応 start
                if (cmbH264Res_Split4.SelectedItem != null
                       && ClsRegAccess.SupposedResolutions.ContainsKey(cmbH264Res_Split4.SelectedItem.ToString()))
                {
                    lintResWidth = ClsRegAccess.SupposedResolutions[cmbH264Res_Split4.SelectedItem.ToString()];
                }
                ///#UserScreenASM1100 750,700追加に対応 end
                //---レジストリへの書き込み書式の変換
                lRegAccess.setRegData(
                    @"SOFTWARE\Lorvolin\CALRIVEX\Performance\H264 Resolution",
                    "split_4",
                    lintResWidth);

                //---今の値を保存しておく
                ChgBeforeH264ResSplit4 = lintResWidth;
                _blnChgH264ResSplit4Flg = false;

                //UPGTRAS Add start 2012/11/8
                myList.AddMessage(@"\H264 Resolution" + @"split_4");
                //UPGTRAS Add end
            }
        }
        /*****************************************************************/
        //  関 数 名  ： opeRegH264ResSplit9
        //  機能概要  ： H264画像画質Split9レジストリ更新処理
        //  備    考  ： なし
        /*****************************************************************/
        private void opeRegH264ResSplit9()
        {
            // Same lookup and save as opeRegH264ResSplit1, for split_9 and cmbH264Res_Split9.
            // Unlike on load, where a rejected split_9 becomes 640, an unknown selection here is
            // saved as 0.
            int lintResWidth = 0;
            if (_blnChgH264ResSplit9Flg == true)
            {
                //---H264画像画質取得
                ///#UserScreenASM1100 750,700追加に対応 start
                if (cmbH264Res_Split9.SelectedItem != null
                       && ClsRegAccess.SupposedResolutions.ContainsKey(cmbH264Res_Split9.SelectedItem.ToString()))
                {
                    lintResWidth = ClsRegAccess.SupposedResolutions[cmbH264Res_Split9.SelectedItem.ToString()];
                }
                ///#UserScreenASM1100 750,700追加に対応 end
                //---レジストリへの書き込み書式の変換
                lRegAccess.setRegData(
                    @"SOFTWARE\Lorvolin\CALRIVEX\Performance\H264 Resolution",
                    "split_9",
                    lintResWidth);

                //---今の値を保存しておく
                ChgBeforeH264ResSplit9 = lintResWidth;
                _blnChgH264ResSplit9Flg = false;

                //UPGTRAS Add start 2012/11/8
                myList.AddMessage(@"\H264 Resolution" + @"split_9");
                //UPGTRAS Add end
            }

        }
        /*****************************************************************/
        //  関 数 名  ： opeRegH264ResSplit16
        //  機能概要  ： H264画像画質Split16レジストリ更新処理
        //  備    考  ： なし
        /*****************************************************************/
        private void opeRegH264ResSplit16()
        {
            // Same lookup and save as opeRegH264ResSplit1, for split_16 and cmbH264Res_Split16,
            // with 0 written for an unknown or missing selection.
            int lintResWidth = 0;
            if (_blnChgH264ResSplit16Flg == true)
            {
                //---H264画像画質取得
                ///#UserScreenASM1100 750,700追加に対応 start
                if (cmbH264Res_Split16.SelectedItem != null
                       && ClsRegAccess.SupposedResolutions.ContainsKey(cmbH264Res_Split16.SelectedItem.ToString()))
                {
                    lintResWidth = ClsRegAccess.SupposedResolutions[cmbH264Res_Split16.SelectedItem.ToString()];
                }
                ///#UserScreenASM1100 750,700追加に対応 end
                //---レジストリへの書き込み書式の変換
                lRegAccess.setRegData(
                    @"SOFTWARE\Lorvolin\CALRIVEX\Performance\H264 Resolution",
                    "split_16",
                    lintResWidth);

                //---今の値を保存しておく
                ChgBeforeH264ResSplit16 = lintResWidth;
                _blnChgH264ResSplit16Flg = false;

                //UPGTRAS Add start 2012/11/8
                myList.AddMessage(@"\H264 Resolution" + @"split_16");
                //UPGTRAS Add end
            }

        }
        /*****************************************************************/
        //  関 数 名  ： opeRegH264Split1
        //  機能概要  ： H264画像画質Split1レジストリ更新処理
        //  備    考  ： なし
        /*****************************************************************/
        private void opeRegH264Split1()
        {
            // Saves the stream combo's selected index under H.264Stream number. On load, the
            // visibility handler reads it with 1 and 4 as its last two arguments and uses it
            // directly as the index again.
            int lintH264Split1 = 0;

            if (_blnChgH264StreamSplit1Flg == true)
            {
                //---H264画像画質取得
                lintH264Split1 = cmbH264_Split1.SelectedIndex;
                lRegAccess.setRegData(@"SOFTWARE\Lorvolin\CALRIVEX\Performance\H.264Stream number",
                    "split_1",
                    lintH264Split1);


                //---今の値を保存しておく
                ChgBeforeH264StreamSplit1 = lintH264Split1;
                // By the time this flag is cleared, opeRegData has already used it to decide
                // whether to write the stream-change log entry.
                _blnChgH264StreamSplit1Flg = false;

                //UPGTRAS Add start 2012/11/8
                myList.AddMessage(@"\H.264Stream number" + @"split_1");
                //UPGTRAS Add end
            }

        }

        /*****************************************************************/
        //  関 数 名  ： opeRegH264Split4
        //  機能概要  ： H264画像画質Split4レジストリ更新処理
        //  備    考  ： なし
        /*****************************************************************/
        private void opeRegH264Split4()
        {
            // Same steps as opeRegH264Split1, for split_4 and cmbH264_Split4.
            int lintH264Split4 = 0;

            if (_blnChgH264StreamSplit4Flg == true)
            {
                //---H264画像画質取得
                lintH264Split4 = cmbH264_Split4.SelectedIndex;
                lRegAccess.setRegData(@"SOFTWARE\Lorvolin\CALRIVEX\Performance\H.264Stream number",
                    "split_4",
                    lintH264Split4);

                //---今の値を保存しておく
                ChgBeforeH264StreamSplit4 = lintH264Split4;
                _blnChgH264StreamSplit4Flg = false;

                //UPGTRAS Add start 2012/11/8
                myList.AddMessage(@"\H.264Stream number" + @"split_4");
                //UPGTRAS Add end
            }

        }
        /*****************************************************************/
        //  関 数 名  ： opeRegH264Split9
        //  機能概要  ： H264画像画質Split9レジストリ更新処理
        //  備    考  ： なし
        /*****************************************************************/
        private void opeRegH264Split9()
        {
            // Same steps as opeRegH264Split1, for split_9 and cmbH264_Split9.
            int lintH264Split9 = 0;

            if (_blnChgH264StreamSplit9Flg == true)
            {
                //---H264画像画質取得
                lintH264Split9 = cmbH264_Split9.SelectedIndex;
                lRegAccess.setRegData(@"SOFTWARE\Lorvolin\CALRIVEX\Performance\H.264Stream number",
                    "split_9",
                    lintH264Split9);


                //---今の値を保存しておく
                ChgBeforeH264StreamSplit9 = lintH264Split9;
                _blnChgH264StreamSplit9Flg = false;

                //UPGTRAS Add start 2012/11/8
                myList.AddMessage(@"\H.264Stream number" + @"split_9");
                //UPGTRAS Add end
            }
        }

        /*****************************************************************/
        //  関 数 名  ： opeRegH264Split16
        //  機能概要  ： H264画像画質Split16レジストリ更新処理
        //  備    考  ： なし
        /*****************************************************************/
        private void opeRegH264Split16()
        {
            // Same steps as opeRegH264Split1, for split_16 and cmbH264_Split16.
            int lintH264Split16 = 0;

            if (_blnChgH264StreamSplit16Flg == true)
            {
                //---H264画像画質取得
                lintH264Split16 = cmbH264_Split16.SelectedIndex;
                lRegAccess.setRegData(@"SOFTWARE\Lorvolin\CALRIVEX\Performance\H.264Stream number",
                    "split_16",
                    lintH264Split16);


                //---今の値を保存しておく
                ChgBeforeH264StreamSplit16 = lintH264Split16;
                _blnChgH264StreamSplit16Flg = false;


                //UPGTRAS Add start 2012/11/8
                myList.AddMessage(@"\H.264Stream number" + @"split_16");
                //UPGTRAS Add end
            }

        }

        /*****************************************************************/
        //  関 数 名  ： opeRegDispMode
        //  機能概要  ： Disp Mode レジストリ更新処理
        //  備    考  ： なし
        /*****************************************************************/
        private void opeRegDispMode()
        {
            // Saves the display mode as an index. On load it is read with 0, 0 and 1 as the last
            // three arguments, so the combo is expected to have two entries at indexes 0 and 1.
            int lintDispMode = 0;

            if (_blnChgDispModeFlg == true)
            {

                lintDispMode = cmbDispMode.SelectedIndex;
                lRegAccess.setRegData(@"SOFTWARE\Lorvolin\CALRIVEX\Performance",
                    "Disp Mode",
                    lintDispMode);

                ChgBeforeDispMode = lintDispMode;
                _blnChgDispModeFlg = false;

                //UPGTRAS Add start 2012/11/8
                myList.AddMessage(@"Disp Mode");
                // This dedicated notification carries only Disp Mode. The label was also added to
                // myList, which opeRegData sends afterwards, so one MySetRegistMes subscriber
                // receives Disp Mode in two calls during one submit.
                if (MySetRegistMes != null) MySetRegistMes(this, new RecvArg(new EventArgs(), "Disp Mode"));
                //UPGTRAS Add end
            }
        }

        // JPEG Delivery Rateコンボボックスの項目チェック処理
        /*****************************************************************/
        //  関 数 名  ： opeChkCmbRateItem
        //  引    数  ： int
        //  機能概要  ： JPEG Delivery Rateが項目にない場合は既定値に戻す
        //  備    考  ： なし
        /*****************************************************************/
        private int opeChkCmbRateItem(int nJPEGDeliveryRate)
        {
            // Compares text, so each combo item's Content must be the plain decimal rate. For
            // example, the value 30 matches only an item whose content reads exactly "30".
            String lstrVal = "";
            for (int i = 0; i < cmbRate.Items.Count; i++)
            {
                // Every item in cmbRate must be a ComboBoxItem. If one is not, the cast throws an
                // InvalidCastException.
                lstrVal = ((ComboBoxItem)(cmbRate.Items[i])).Content.ToString();
                if (lstrVal.Equals(nJPEGDeliveryRate.ToString()) == true)
                {
                    // A match returns the input unchanged and leaves the registry alone.
                    return nJPEGDeliveryRate;
                }
            }
            // When no item matches, 30 is written to the registry and returned. A stored 45 with
            // no "45" item therefore comes back as 30, both on screen and in the registry, without
            // waiting for a submit.
            lRegAccess.setRegData(@"SOFTWARE\Lorvolin\CALRIVEX\Performance", "JPEG Delivery Rate", 30);
            return 30;
        }

        /*****************************************************************/
        //  関 数 名  ： opeSetH264ResListItems
        //  機能概要  ： H264解像度コンボボックスに選択肢を設定する
        //  備    考  ： 表示のたびに呼ばれるため、設定済みの場合は追加しない
        /*****************************************************************/
        private void opeSetH264ResListItems()
        {
            // Fills each of the four H.264 resolution combos with every key of SupposedResolutions
            // except MIN and MAX, in the order the Keys collection enumerates them. A combo that
            // already has items is skipped, so showing the control again does not add duplicate
            // labels.
            foreach (ComboBox cmb in new ComboBox[] { cmbH264Res_Split1, cmbH264Res_Split4, cmbH264Res_Split9, cmbH264Res_Split16 })
            {
                if (cmb.Items.Count == 0)
                {
                    foreach (string label in ClsRegAccess.SupposedResolutions.Keys)
                    {
                        // MIN and MAX are passed as bounds when the visibility handler reads these
                        // values, so they are kept out of the selectable labels.
                        if (label != "MIN" && label != "MAX")
                        {
                            cmb.Items.Add(label);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Selects the first item whose table value equals res. If none matches, it selects the
        /// first item when the combo has any, and leaves an empty combo alone. Each item is cast to
        /// string, which holds because opeSetH264ResListItems adds only string keys.
        /// </summary>
        private void opeSelectComboboxH264Res(ComboBox cmb, int res)
        {
            for (int i = 0; i < cmb.Items.Count; i++)
            {
                string cur = (string)cmb.Items[i];
                // A label that is not a key of SupposedResolutions is passed over instead of
                // throwing a KeyNotFoundException from the indexer.
                if (ClsRegAccess.SupposedResolutions.ContainsKey(cur)
                       && ClsRegAccess.SupposedResolutions[cur] == res)
                {
                    cmb.SelectedIndex = i;
                    return;
                }
            }
            // After this fallback, the shown label's table value can differ from res while
            // ChgBefore holds res. If the selection actually moved, the SelectionChanged handler
            // then marks the field as changed.
            if (0 < cmb.Items.Count)
            {
                cmb.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Reloads every field from the registry each time the control becomes visible. For each
        /// field, the ChgBefore value is assigned before the combo selection, because setting the
        /// selection raises SelectionChanged. The handler then compares the selection with the
        /// value just loaded and does not mark the field as changed.
        /// </summary>
        private void UserControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {

            // These locals hold each loaded value only briefly; after this handler returns, only
            // the ChgBefore fields keep them.
            int tmpJPEGDeliveryRate = 0;            //JPEGデリバリーレート
            int tmpJPEGResSplit1 = 0;               //JPEG画質(シングル)
            int tmpJPEGResSplit4 = 0;               //JPEG画質(クアッド)
            int tmpJPEGResSplit9 = 0;               //JPEG画質(9画面)
            int tmpJPEGResSplit16 = 0;              //JPEG画質(16画面)
            int tmpMPEG4ResSplit1 = 0;              //MPEG4画質(シングル)
            int tmpMPEG4ResSplit4 = 0;              //MPEG4画質(クアッド)
            int tmpMPEG4ResSplit9 = 0;              //MPEG4画質(9分割)
            int tmpMPEG4ResSplit16 = 0;             //MPEG4画質(16分割)
            int tmpH264ResSplit1 = 0;               //H264画質(シングル)
            int tmpH264ResSplit4 = 0;               //H264画質(クアッド)
            int tmpH264ResSplit9 = 0;               //H264画質(9分割)
            int tmpH264ResSplit16 = 0;              //H264画質(16分割)
            int tmpH264StreamSplit1 = 0;            //H264Stream数(シングル)
            int tmpH264StreamSplit4 = 0;            //H264Stream数(クアッド)
            int tmpH264StreamSplit9 = 0;            //H264Stream数(9分割)
            int tmpH264StreamSplit16 = 0;           //H264Stream数(16分割)
            int tmpDispMode = 0;                    //Disp Mode
            // Only the change to visible loads anything. Hiding the control leaves the combos,
            // flags and ChgBefore values as they are.
            if (this.IsVisible)
            {
                //---JPEG Delivery Rate情報取得
                tmpJPEGDeliveryRate = lRegAccess.getRegData(@"SOFTWARE\Lorvolin\CALRIVEX\Performance",
                                                                       "JPEG Delivery Rate",
                                                                       30,//画像設定データの５～３００内であり
                                                                       5,
                                                                       300);
                // opeChkCmbRateItem turns a rate that matches no combo item into 30 and writes 30
                // back, so the search below starts from a value the combo can normally show.
                tmpJPEGDeliveryRate = opeChkCmbRateItem(tmpJPEGDeliveryRate);

                // The rate is stored as a number, so reset and change detection compare numbers,
                // not indexes.
                ChgBeforeJPEGDeliveryRate = tmpJPEGDeliveryRate;        // 値をメンバ変数に保存しておく
                // Stays 0 when no item's text equals the rate, which shows the first item. This
                // happens only if 30 is itself missing from the combo.
                int intRateIndex = 0;
                //ここからコンボボックスの設定値変更
                string lstrVal;
                for (int i = 0; i < cmbRate.Items.Count; i++)
                {
                    lstrVal = ((ComboBoxItem)(cmbRate.Items[i])).Content.ToString();
                    // Uses the same text comparison as opeChkCmbRateItem, so it finds the item
                    // that method accepted.
                    if (lstrVal.Equals(tmpJPEGDeliveryRate.ToString()) == true)
                    {
                        intRateIndex = i;
                        break;
                    }
                }
                this.cmbRate.SelectedIndex = intRateIndex;  // viewとみなされるV値を操作

                //---JPEG画像Size(シングル)情報取得
                tmpJPEGResSplit1 = lRegAccess.getRegData(@"SOFTWARE\Lorvolin\CALRIVEX\Performance\JPEG Resolution",
                                                                            "split_1",
                                                                            1,
                                                                            0,
                                                                            10);

                // The registry number is used directly as the item index. The item order in
                // cmbRes_Split1 therefore has to agree with what opeRegJPEGResSplit1 writes.
                ChgBeforeJPEGResSplit1 = tmpJPEGResSplit1;
                this.cmbRes_Split1.SelectedIndex = tmpJPEGResSplit1;  // viewとみなされるV値を操作

                //---JPEG画像Size(クアッド)情報取得
                tmpJPEGResSplit4 = lRegAccess.getRegData(@"SOFTWARE\Lorvolin\CALRIVEX\Performance\JPEG Resolution",
                                                                            "split_4",
                                                                            1,
                                                                            0,
                                                                            10);

                // Same pattern for the quad layout. The index read here is the one
                // opeRegJPEGResSplit4 writes.
                ChgBeforeJPEGResSplit4 = tmpJPEGResSplit4;
                this.cmbRes_Split4.SelectedIndex = tmpJPEGResSplit4;  // viewとみなされるV値を操作

                //---JPEG画像画質(9画面)情報取得
                tmpJPEGResSplit9 = lRegAccess.getRegData(@"SOFTWARE\Lorvolin\CALRIVEX\Performance\JPEG Resolution",
                                                                            "split_9",
                                                                             2,
                                                                            1,
                                                                            10);

                // For split_9, the three last arguments are 2, 1 and 10 rather than the 1, 0 and
                // 10 used for the single and quad layouts.
                ChgBeforeJPEGResSplit9 = tmpJPEGResSplit9;
                this.cmbRes_Split9.SelectedIndex = tmpJPEGResSplit9;  // viewとみなされるV値を操作

                //---JPEG画像画質(16画面)情報取得
                tmpJPEGResSplit16 = lRegAccess.getRegData(@"SOFTWARE\Lorvolin\CALRIVEX\Performance\JPEG Resolution",
                                                                            "split_16",
                                                                             2,
                                                                            1,
                                                                            10);

                // split_16 is read with the same arguments as split_9.
                ChgBeforeJPEGResSplit16 = tmpJPEGResSplit16;
                this.cmbRes_Split16.SelectedIndex = tmpJPEGResSplit16;  // viewとみなされるV値を操作

                //---MPEG4画像画質(シングル)情報取得
                tmpMPEG4ResSplit1 = lRegAccess.getRegData(@"SOFTWARE\Lorvolin\CALRIVEX\Performance\MPEG4 Resolution",
                                                                        "split_1",
                                                                        1,
                                                                        1,
                                                                        2);

                // The MPEG4 values are read with 1 and 2 as their last two arguments and used as
                // combo indexes, like the JPEG ones.
                ChgBeforeMPEG4ResSplit1 = tmpMPEG4ResSplit1;
                this.cmbMPEG4Res_Split1.SelectedIndex = tmpMPEG4ResSplit1;  // viewとみなされるV値を操作

                //---MPEG4画像画質(クアッド)情報取得
                tmpMPEG4ResSplit4 = lRegAccess.getRegData(@"SOFTWARE\Lorvolin\CALRIVEX\Performance\MPEG4 Resolution",
                                                                           "split_4",
                                                                            1,
                                                                            1,
                                                                            2);

                ChgBeforeMPEG4ResSplit4 = tmpMPEG4ResSplit4;
                this.cmbMPEG4Res_Split4.SelectedIndex = tmpMPEG4ResSplit4;  // viewとみなされるV値を操作

                //---MPEG4画像画質(9分割)情報取得
                tmpMPEG4ResSplit9 = lRegAccess.getRegData(@"SOFTWARE\Lorvolin\CALRIVEX\Performance\MPEG4 Resolution",
                                                                           "split_9",
                                                                            2,
                                                                            1,
                                                                            2);

                // split_9 and split_16 pass 2 as the first of the three last arguments, where
                // split_1 and split_4 pass 1.
                ChgBeforeMPEG4ResSplit9 = tmpMPEG4ResSplit9;
                this.cmbMPEG4Res_Split9.SelectedIndex = tmpMPEG4ResSplit9;  // viewとみなされるV値を操作

                //---MPEG4画像画質(16画面)情報取得
                tmpMPEG4ResSplit16 = lRegAccess.getRegData(@"SOFTWARE\Lorvolin\CALRIVEX\Performance\MPEG4 Resolution",
                                                                           "split_16",
                                                                           2,
                                                                           1,
                                                                           2);

                ChgBeforeMPEG4ResSplit16 = tmpMPEG4ResSplit16;
                this.cmbMPEG4Res_Split16.SelectedIndex = tmpMPEG4ResSplit16;  // viewとみなされるV値を操作

                // The H.264 resolution combos must have their items before
                // opeSelectComboboxH264Res runs below, because it searches those items.
                opeSetH264ResListItems();

                //---H264画像画質(シングル)情報取得
                tmpH264ResSplit1 = lRegAccess.getRegData(@"SOFTWARE\Lorvolin\CALRIVEX\Performance\H264 Resolution",
                                                                           "split_1",
                                                                           0,
                                                                           ClsRegAccess.SupposedResolutions["MIN"],
                                                                           ClsRegAccess.SupposedResolutions["MAX"]);
                // A value that comes back from the read but is not a value in SupposedResolutions
                // is replaced with 0. That 0 is written back at once, so the registry changes even
                // if the user never submits.
                if (!ClsRegAccess.SupposedResolutions.ContainsValue(tmpH264ResSplit1))
                {
                    tmpH264ResSplit1 = 0;
                    // 表にない解像度が入っていたときは、リセットを行う
                    lRegAccess.setRegData(
                        @"SOFTWARE\Lorvolin\CALRIVEX\Performance\H264 Resolution", "split_1",
                        tmpH264ResSplit1);
                }
                // The table value, not an index, becomes the baseline, matching what
                // opeRegH264ResSplit1 saves and what cmbH264Res_Split1_SelectionChanged compares.
                ChgBeforeH264ResSplit1 = tmpH264ResSplit1;
                // Selecting by table value lets the label order in the combo be independent of the
                // stored number.
                opeSelectComboboxH264Res(this.cmbH264Res_Split1, tmpH264ResSplit1);

                //---H264画像画質(クアッド)情報取得
                tmpH264ResSplit4 = lRegAccess.getRegData(@"SOFTWARE\Lorvolin\CALRIVEX\Performance\H264 Resolution",
                                                                           "split_4",
                                                                           0,
                                                                           ClsRegAccess.SupposedResolutions["MIN"],
                                                                           ClsRegAccess.SupposedResolutions["MAX"]);
                // The same check and write-back as for split_1, using 0 as the replacement.
                if (!ClsRegAccess.SupposedResolutions.ContainsValue(tmpH264ResSplit4))
                {
                    tmpH264ResSplit4 = 0;
                    // 表にない解像度が入っていたときは、リセットを行う
                    lRegAccess.setRegData(
                        @"SOFTWARE\Lorvolin\CALRIVEX\Performance\H264 Resolution", "split_4",
                        tmpH264ResSplit4);
                }
                ChgBeforeH264ResSplit4 = tmpH264ResSplit4;
                opeSelectComboboxH264Res(this.cmbH264Res_Split4, tmpH264ResSplit4);

                //---H264画像画質(9画面)情報取得
                tmpH264ResSplit9 = lRegAccess.getRegData(@"SOFTWARE\Lorvolin\CALRIVEX\Performance\H264 Resolution",
                                                                            "split_9",
                                                                            640,
                                                                            ClsRegAccess.SupposedResolutions["MIN"],
                                                                            ClsRegAccess.SupposedResolutions["MAX"]);
                // For split_9 and split_16, a rejected value is replaced with 640 instead of 0,
                // and 640 is written back.
                if (!ClsRegAccess.SupposedResolutions.ContainsValue(tmpH264ResSplit9))
                {
                    tmpH264ResSplit9 = 640;
                    // 表にない解像度が入っていたときは、リセットを行う
                    lRegAccess.setRegData(
                        @"SOFTWARE\Lorvolin\CALRIVEX\Performance\H264 Resolution", "split_9",
                        tmpH264ResSplit9);
                }
                ChgBeforeH264ResSplit9 = tmpH264ResSplit9;
                opeSelectComboboxH264Res(this.cmbH264Res_Split9, tmpH264ResSplit9);

                //---H264画像画質(16画面)情報取得
                tmpH264ResSplit16 = lRegAccess.getRegData(@"SOFTWARE\Lorvolin\CALRIVEX\Performance\H264 Resolution",
                                                                            "split_16",
                                                                            640,
                                                                            ClsRegAccess.SupposedResolutions["MIN"],
                                                                            ClsRegAccess.SupposedResolutions["MAX"]);
                // Same check as split_9. The replacement 640 is written back under split_16.
                if (!ClsRegAccess.SupposedResolutions.ContainsValue(tmpH264ResSplit16))
                {
                    tmpH264ResSplit16 = 640;
                    // 表にない解像度が入っていたときは、リセットを行う
                    lRegAccess.setRegData(
                        @"SOFTWARE\Lorvolin\CALRIVEX\Performance\H264 Resolution", "split_16",
                        tmpH264ResSplit16);
                }

                // Stored before the selection for the same reason as the other fields: the
                // SelectionChanged handler compares against it.
                ChgBeforeH264ResSplit16 = tmpH264ResSplit16;
                opeSelectComboboxH264Res(this.cmbH264Res_Split16, tmpH264ResSplit16);

                //---H264画像画質(シングル)情報取得
                tmpH264StreamSplit1 = lRegAccess.getRegData(@"SOFTWARE\Lorvolin\CALRIVEX\Performance\H.264Stream number",
                                                                        "split_1",
                                                                        1,
                                                                        1,
                                                                        4);

                // The stream value is read with 1 and 4 as its last two arguments and used
                // directly as the cmbH264_Split1 index, mirroring opeRegH264Split1.
                ChgBeforeH264StreamSplit1 = tmpH264StreamSplit1;
                this.cmbH264_Split1.SelectedIndex = tmpH264StreamSplit1;  // viewとみなされるV値を操作
                               
                //---H264画像画質(クアッド)情報取得
                tmpH264StreamSplit4 = lRegAccess.getRegData(@"SOFTWARE\Lorvolin\CALRIVEX\Performance\H.264Stream number",
                                                                        "split_4",
                                                                        1,
                                                                        1,
                                                                        4);

                // Same as the single-layout stream value, for split_4.
                ChgBeforeH264StreamSplit4 = tmpH264StreamSplit4;
                this.cmbH264_Split4.SelectedIndex = tmpH264StreamSplit4;  // viewとみなされるV値を操作

                //---H264画像画質(9分割)情報取得
                tmpH264StreamSplit9 = lRegAccess.getRegData(@"SOFTWARE\Lorvolin\CALRIVEX\Performance\H.264Stream number",
                                                                        "split_9",
                                                                        1,
                                                                        1,
                                                                        4);

                // Same as the single-layout stream value, for split_9.
                ChgBeforeH264StreamSplit9 = tmpH264StreamSplit9;
                this.cmbH264_Split9.SelectedIndex = tmpH264StreamSplit9;  // viewとみなされるV値を操作

                //---H264画像画質(16分割)情報取得
                tmpH264StreamSplit16 = lRegAccess.getRegData(@"SOFTWARE\Lorvolin\CALRIVEX\Performance\H.264Stream number",
                                                                        "split_16",
                                                                        1,
                                                                        1,
                                                                        4);

                // Same as the single-layout stream value, for split_16.
                ChgBeforeH264StreamSplit16 = tmpH264StreamSplit16;
                this.cmbH264_Split16.SelectedIndex = tmpH264StreamSplit16;  // viewとみなされるV値を操作

                //---Disp Mode情報取得
                tmpDispMode = lRegAccess.getRegData(@"SOFTWARE\Lorvolin\CALRIVEX\Performance",
                                                                    "Disp Mode",
                                                                    0,
                                                                    0,
                                                                    1);

                // Display mode is read with 0 as the first of the three last arguments and 0 and 1
                // after it, then used as the cmbDispMode index.
                ChgBeforeDispMode = tmpDispMode;
                this.cmbDispMode.SelectedIndex = tmpDispMode;  // viewとみなされるV値を操作
            }
        }

        /*****************************************************************/
        //  関 数 名  ： PerfSubmitClick
        //  機能概要  ： レジストリデータ更新処理
        //  備    考  ： なし
        /*****************************************************************/
        public void PerfSubmitClick()
        {
            //---レジストリを更新する
            opeRegData();
        }

        //パフォーマンスの画面をリセットする
        /*****************************************************************/
        //  関 数 名  ： PerfResetClick　
        //  機能概要  ： パフォーマンスの画面をリセットします
        //  備    考  ： なし
        /*****************************************************************/
        public void PerfResetClick()
        {
            // Undoes only flagged fields, moving each combo back to its ChgBefore value without
            // touching the registry. Each flag is also cleared here, so the result does not depend
            // on the SelectionChanged handler having cleared it.
            if (_blnChgJPEGDeliveryRateFlg == true)
            {
                String lstrVal;
                int intRateIndex = 0;
                //ここからコンボボックスの設定値変更
                for (int i = 0; i < cmbRate.Items.Count; i++)
                {
                    // Uses the same text match as the load path. With no match, the first item is
                    // selected.
                    lstrVal = ((ComboBoxItem)(cmbRate.Items[i])).Content.ToString();
                    if (lstrVal.Equals(ChgBeforeJPEGDeliveryRate.ToString()) == true)
                    {
                        intRateIndex = i;
                        break;
                    }
                }
                this.cmbRate.SelectedIndex = intRateIndex;  // viewとみなされるV値を操作

                _blnChgJPEGDeliveryRateFlg = false;
            }

            // The JPEG and MPEG4 fields are restored by index, because that is what their
            // ChgBefore fields hold.
            if (_blnChgJPEGResSplit1Flg == true)
            {
                this.cmbRes_Split1.SelectedIndex = ChgBeforeJPEGResSplit1;  // viewとみなされるV値を操作
                _blnChgJPEGResSplit1Flg = false;
            }

            if (_blnChgJPEGResSplit4Flg == true)
            {
                this.cmbRes_Split4.SelectedIndex = ChgBeforeJPEGResSplit4;  // viewとみなされるV値を操作
                _blnChgJPEGResSplit4Flg = false;
            }

            if (_blnChgJPEGResSplit9Flg == true)
            {
                this.cmbRes_Split9.SelectedIndex = ChgBeforeJPEGResSplit9;  // viewとみなされるV値を操作
                _blnChgJPEGResSplit9Flg = false;
            }

            if (_blnChgJPEGResSplit16Flg == true)
            {
                this.cmbRes_Split16.SelectedIndex = ChgBeforeJPEGResSplit16;  // viewとみなされるV値を操作
                _blnChgJPEGResSplit16Flg = false;
            }

            if (_blnChgMPEG4ResSplit1Flg == true)
            {
                this.cmbMPEG4Res_Split1.SelectedIndex = ChgBeforeMPEG4ResSplit1;  // viewとみなされるV値を操作
                _blnChgMPEG4ResSplit1Flg = false;
            }

            if (_blnChgMPEG4ResSplit4Flg == true)
            {
                this.cmbMPEG4Res_Split4.SelectedIndex = ChgBeforeMPEG4ResSplit4;  // viewとみなされるV値を操作
                _blnChgMPEG4ResSplit4Flg = false;
            }

            if (_blnChgMPEG4ResSplit9Flg == true)
            {
                this.cmbMPEG4Res_Split9.SelectedIndex = ChgBeforeMPEG4ResSplit9;  // viewとみなされるV値を操作
                _blnChgMPEG4ResSplit9Flg = false;
            }

            if (_blnChgMPEG4ResSplit16Flg == true)
            {
                this.cmbMPEG4Res_Split16.SelectedIndex = ChgBeforeMPEG4ResSplit16;  // viewとみなされるV値を操作
                _blnChgMPEG4ResSplit16Flg = false;
            }
            /* 20150921 No.37 Start */
            if (_blnChgH264ResSplit1Flg == true)
            {
                // H.264 resolution fields hold table values, so they are restored through
                // opeSelectComboboxH264Res rather than by assigning SelectedIndex.
                opeSelectComboboxH264Res(this.cmbH264Res_Split1, ChgBeforeH264ResSplit1);  // viewとみなされるV値を操作
                _blnChgH264ResSplit1Flg = false;
            }

            if (_blnChgH264ResSplit4Flg == true)
            {
                opeSelectComboboxH264Res(this.cmbH264Res_Split4, ChgBeforeH264ResSplit4);  // viewとみなされるV値を操作
                _blnChgH264ResSplit4Flg = false;
            }

            if (_blnChgH264ResSplit9Flg == true)
            {
                opeSelectComboboxH264Res(this.cmbH264Res_Split9, ChgBeforeH264ResSplit9);  // viewとみなされるV値を操作
                _blnChgH264ResSplit9Flg = false;
            }

            if (_blnChgH264ResSplit16Flg == true)
            {
                opeSelectComboboxH264Res(this.cmbH264Res_Split16, ChgBeforeH264ResSplit16);  // viewとみなされるV値を操作
                _blnChgH264ResSplit16Flg = false;
            }

            // Stream fields are restored by index, like the JPEG ones.
            if (_blnChgH264StreamSplit1Flg == true)
            {
                this.cmbH264_Split1.SelectedIndex = ChgBeforeH264StreamSplit1;  // viewとみなされるV値を操作
                _blnChgH264StreamSplit1Flg = false;
            }

            if (_blnChgH264StreamSplit4Flg == true)
            {
                this.cmbH264_Split4.SelectedIndex = ChgBeforeH264StreamSplit4;  // viewとみなされるV値を操作
                _blnChgH264StreamSplit4Flg = false;
            }

            if (_blnChgH264StreamSplit9Flg == true)
            {
                this.cmbH264_Split9.SelectedIndex = ChgBeforeH264StreamSplit9;  // viewとみなされるV値を操作
                _blnChgH264StreamSplit9Flg = false;
            }

            if (_blnChgH264StreamSplit16Flg == true)
            {
                this.cmbH264_Split16.SelectedIndex = ChgBeforeH264StreamSplit16;  // viewとみなされるV値を操作
                _blnChgH264StreamSplit16Flg = false;
            }

            if (_blnChgDispModeFlg == true)
            {
                // Display mode is restored by index, matching how opeRegDispMode saves it.
                this.cmbDispMode.SelectedIndex = ChgBeforeDispMode;  // viewとみなされるV値を操作
                _blnChgDispModeFlg = false;
            }
            /* 20150921 No.37 End */
        }

        /// <summary>
        /// Compares the rate number of the new selection with the saved rate. Example: with 30
        /// saved, choosing 10 raises the flag, then choosing 15 keeps it raised, then choosing 30
        /// clears it.
        /// </summary>
        private void cmbRate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cmb = sender as ComboBox;
            if (cmb == null) return;
            // Expects a selected ComboBoxItem with numeric content. A null SelectedItem or
            // non-numeric text throws here.
            string lstrVal = ((ComboBoxItem)(cmb.SelectedItem)).Content.ToString();
            if (_blnChgJPEGDeliveryRateFlg == false && ChgBeforeJPEGDeliveryRate != int.Parse(lstrVal))
            {
                _blnChgJPEGDeliveryRateFlg = true;
            }
            else if (_blnChgJPEGDeliveryRateFlg == true && ChgBeforeJPEGDeliveryRate == int.Parse(lstrVal))
            {
                _blnChgJPEGDeliveryRateFlg = false;
            }
        }

        /// <summary>
        /// Compares indexes, because opeRegJPEGResSplit1 saves an index. The flag only moves when
        /// it disagrees with whether the selection differs from the saved value.
        /// </summary>
        private void cmbRes_Split1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cmb = sender as ComboBox;
            if (cmb == null) return;
            if (_blnChgJPEGResSplit1Flg == false && ChgBeforeJPEGResSplit1 != cmb.SelectedIndex)
            {
                _blnChgJPEGResSplit1Flg = true;
            }
            else if (_blnChgJPEGResSplit1Flg == true && ChgBeforeJPEGResSplit1 == cmb.SelectedIndex)
            {
                _blnChgJPEGResSplit1Flg = false;
            }
        }

        /// <summary>
        /// Same rule as cmbRes_Split1_SelectionChanged, for the quad JPEG combo.
        /// </summary>
        private void cmbRes_Split4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cmb = sender as ComboBox;
            if (cmb == null) return;
            if (_blnChgJPEGResSplit4Flg == false && ChgBeforeJPEGResSplit4 != cmb.SelectedIndex)
            {
                _blnChgJPEGResSplit4Flg = true;
            }
            else if (_blnChgJPEGResSplit4Flg == true && ChgBeforeJPEGResSplit4 == cmb.SelectedIndex)
            {
                _blnChgJPEGResSplit4Flg = false;
            }
        }

        /// <summary>
        /// Same rule, for the 9-way JPEG combo.
        /// </summary>
        private void cmbRes_Split9_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cmb = sender as ComboBox;
            if (cmb == null) return;
            if (_blnChgJPEGResSplit9Flg == false && ChgBeforeJPEGResSplit9 != cmb.SelectedIndex)
            {
                _blnChgJPEGResSplit9Flg = true;
            }
            else if (_blnChgJPEGResSplit9Flg == true && ChgBeforeJPEGResSplit9 == cmb.SelectedIndex)
            {
                _blnChgJPEGResSplit9Flg = false;
            }
        }

        /// <summary>
        /// Same rule, for the 16-way JPEG combo.
        /// </summary>
        private void cmbRes_Split16_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cmb = sender as ComboBox;
            if (cmb == null) return;
            if (_blnChgJPEGResSplit16Flg == false && ChgBeforeJPEGResSplit16 != cmb.SelectedIndex)
            {
                _blnChgJPEGResSplit16Flg = true;
            }
            else if (_blnChgJPEGResSplit16Flg == true && ChgBeforeJPEGResSplit16 == cmb.SelectedIndex)
            {
                _blnChgJPEGResSplit16Flg = false;
            }
        }

        /// <summary>
        /// Same index comparison for the MPEG4 combos, against the index saved by the matching
        /// opeRegMPEG4 method.
        /// </summary>
        private void cmbMPEG4Res_Split1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cmb = sender as ComboBox;
            if (cmb == null) return;
            if (_blnChgMPEG4ResSplit1Flg == false && ChgBeforeMPEG4ResSplit1 != cmb.SelectedIndex)
            {
                _blnChgMPEG4ResSplit1Flg = true;
            }
            else if (_blnChgMPEG4ResSplit1Flg == true && ChgBeforeMPEG4ResSplit1 == cmb.SelectedIndex)
            {
                _blnChgMPEG4ResSplit1Flg = false;
            }
        }

        private void cmbMPEG4Res_Split4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cmb = sender as ComboBox;
            if (cmb == null) return;
            if (_blnChgMPEG4ResSplit4Flg == false && ChgBeforeMPEG4ResSplit4 != cmb.SelectedIndex)
            {
                _blnChgMPEG4ResSplit4Flg = true;
            }
            else if (_blnChgMPEG4ResSplit4Flg == true && ChgBeforeMPEG4ResSplit4 == cmb.SelectedIndex)
            {
                _blnChgMPEG4ResSplit4Flg = false;
            }
        }

        private void cmbMPEG4Res_Split9_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cmb = sender as ComboBox;
            if (cmb == null) return;
            if (_blnChgMPEG4ResSplit9Flg == false && ChgBeforeMPEG4ResSplit9 != cmb.SelectedIndex)
            {
                _blnChgMPEG4ResSplit9Flg = true;
            }
            else if (_blnChgMPEG4ResSplit9Flg == true && ChgBeforeMPEG4ResSplit9 == cmb.SelectedIndex)
            {
                _blnChgMPEG4ResSplit9Flg = false;
            }
        }

        private void cmbMPEG4Res_Split16_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cmb = sender as ComboBox;
            if (cmb == null) return;
            if (_blnChgMPEG4ResSplit16Flg == false && ChgBeforeMPEG4ResSplit16 != cmb.SelectedIndex)
            {
                _blnChgMPEG4ResSplit16Flg = true;
            }
            else if (_blnChgMPEG4ResSplit16Flg == true && ChgBeforeMPEG4ResSplit16 == cmb.SelectedIndex)
            {
                _blnChgMPEG4ResSplit16Flg = false;
            }
        }

        /// <summary>
        /// Starts from the index, then replaces it with the table value when the label is a key of
        /// SupposedResolutions. This way a table value is compared with ChgBeforeH264ResSplit1.
        /// Example: with 640 saved, choosing any label that maps to 640 clears or keeps the flag
        /// false.
        /// </summary>
        private void cmbH264Res_Split1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cmb = sender as ComboBox;
            if (cmb == null) return;
            // With no selection, the index -1 is what gets compared.
            int lintResWidth = cmb.SelectedIndex;

            ///#UserScreenASM1100 750,700追加に対応 start
            if (cmb.SelectedItem != null
               && ClsRegAccess.SupposedResolutions.ContainsKey(cmb.SelectedItem.ToString()))
            {
                lintResWidth = ClsRegAccess.SupposedResolutions[cmb.SelectedItem.ToString()];
            }
            ///#UserScreenASM1100 750,700追加に対応 end

            if (_blnChgH264ResSplit1Flg == false && ChgBeforeH264ResSplit1 != lintResWidth)
            {
                _blnChgH264ResSplit1Flg = true;
            }
            else if (_blnChgH264ResSplit1Flg == true && ChgBeforeH264ResSplit1 == lintResWidth)
            {
                _blnChgH264ResSplit1Flg = false;
            }
        }

        /// <summary>
        /// Same table-value comparison as cmbH264Res_Split1_SelectionChanged, for the quad combo.
        /// </summary>
        private void cmbH264Res_Split4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cmb = sender as ComboBox;
            if (cmb == null) return;
            int lintResWidth = cmb.SelectedIndex;

            ///#UserScreenASM1100 750,700追加に対応 start
            if (cmb.SelectedItem != null
               && ClsRegAccess.SupposedResolutions.ContainsKey(cmb.SelectedItem.ToString()))
            {
                lintResWidth = ClsRegAccess.SupposedResolutions[cmb.SelectedItem.ToString()];
            }
            ///#UserScreenASM1100 750,700追加に対応 end

            if (_blnChgH264ResSplit4Flg == false && ChgBeforeH264ResSplit4 != lintResWidth)
            {
                _blnChgH264ResSplit4Flg = true;
            }
            else if (_blnChgH264ResSplit4Flg == true && ChgBeforeH264ResSplit4 == lintResWidth)
            {
                _blnChgH264ResSplit4Flg = false;
            }
        }

        /// <summary>
        /// Same table-value comparison, for the 9-way combo.
        /// </summary>
        private void cmbH264Res_Split9_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cmb = sender as ComboBox;
            if (cmb == null) return;
            int lintResWidth = cmb.SelectedIndex;

            ///#UserScreenASM1100 750,700追加に対応 start
            if (cmb.SelectedItem != null
               && ClsRegAccess.SupposedResolutions.ContainsKey(cmb.SelectedItem.ToString()))
            {
                lintResWidth = ClsRegAccess.SupposedResolutions[cmb.SelectedItem.ToString()];
            }
            ///#UserScreenASM1100 750,700追加に対応 end

            if (_blnChgH264ResSplit9Flg == false && ChgBeforeH264ResSplit9 != lintResWidth)
            {
                _blnChgH264ResSplit9Flg = true;
            }
            else if (_blnChgH264ResSplit9Flg == true && ChgBeforeH264ResSplit9 == lintResWidth)
            {
                _blnChgH264ResSplit9Flg = false;
            }
        }

        /// <summary>
        /// Same table-value comparison, for the 16-way combo.
        /// </summary>
        private void cmbH264Res_Split16_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cmb = sender as ComboBox;
            if (cmb == null) return;
            int lintResWidth = cmb.SelectedIndex;

            ///#UserScreenASM1100 750,700追加に対応 start
            if (cmb.SelectedItem != null
               && ClsRegAccess.SupposedResolutions.ContainsKey(cmb.SelectedItem.ToString()))
            {
                lintResWidth = ClsRegAccess.SupposedResolutions[cmb.SelectedItem.ToString()];
            }
            ///#UserScreenASM1100 750,700追加に対応 end

            if (_blnChgH264ResSplit16Flg == false && ChgBeforeH264ResSplit16 != lintResWidth)
            {
                _blnChgH264ResSplit16Flg = true;
            }
            else if (_blnChgH264ResSplit16Flg == true && ChgBeforeH264ResSplit16 == lintResWidth)
            {
                _blnChgH264ResSplit16Flg = false;
            }
        }

        /// <summary>
        /// Stream combos compare indexes, matching how opeRegH264Split1 saves them.
        /// </summary>
        private void cmbH264_Split1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cmb = sender as ComboBox;
            if (cmb == null) return;
            if (_blnChgH264StreamSplit1Flg == false && ChgBeforeH264StreamSplit1 != cmb.SelectedIndex)
            {
                _blnChgH264StreamSplit1Flg = true;
            }
            else if (_blnChgH264StreamSplit1Flg == true && ChgBeforeH264StreamSplit1 == cmb.SelectedIndex)
            {
                _blnChgH264StreamSplit1Flg = false;
            }
        }

        private void cmbH264_Split4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cmb = sender as ComboBox;
            if (cmb == null) return;
            if (_blnChgH264StreamSplit4Flg == false && ChgBeforeH264StreamSplit4 != cmb.SelectedIndex)
            {
                _blnChgH264StreamSplit4Flg = true;
            }
            else if (_blnChgH264StreamSplit4Flg == true && ChgBeforeH264StreamSplit4 == cmb.SelectedIndex)
            {
                _blnChgH264StreamSplit4Flg = false;
            }
        }

        private void cmbH264_Split9_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cmb = sender as ComboBox;
            if (cmb == null) return;
            if (_blnChgH264StreamSplit9Flg == false && ChgBeforeH264StreamSplit9 != cmb.SelectedIndex)
            {
                _blnChgH264StreamSplit9Flg = true;
            }
            else if (_blnChgH264StreamSplit9Flg == true && ChgBeforeH264StreamSplit9 == cmb.SelectedIndex)
            {
                _blnChgH264StreamSplit9Flg = false;
            }
        }

        private void cmbH264_Split16_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cmb = sender as ComboBox;
            if (cmb == null) return;
            if (_blnChgH264StreamSplit16Flg == false && ChgBeforeH264StreamSplit16 != cmb.SelectedIndex)
            {
                _blnChgH264StreamSplit16Flg = true;
            }
            else if (_blnChgH264StreamSplit16Flg == true && ChgBeforeH264StreamSplit16 == cmb.SelectedIndex)
            {
                _blnChgH264StreamSplit16Flg = false;
            }
        }

        /// <summary>
        /// Display mode compares indexes. This handler also runs when the visibility handler sets
        /// the selection, which is why ChgBeforeDispMode is assigned before that.
        /// </summary>
        private void cmbDispMode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cmb = sender as ComboBox;
            if (cmb == null) return;
            if (_blnChgDispModeFlg == false && ChgBeforeDispMode != cmb.SelectedIndex)
            {
                _blnChgDispModeFlg = true;
            }
            else if (_blnChgDispModeFlg == true && ChgBeforeDispMode == cmb.SelectedIndex)
            {
                _blnChgDispModeFlg = false;
            }
        }
    }
}
