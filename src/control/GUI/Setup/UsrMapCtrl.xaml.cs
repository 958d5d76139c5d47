/*
 * Edits the map icon width and height and the camera-to-map link setting, all stored under one
 * registry key. Each time the control becomes visible it reads the three values into the text
 * boxes and checkbox and records them as a baseline. The input handlers compare each edit with
 * that baseline and keep one pending-change flag per setting. MapSubmitClick or opeRegData writes
 * only the flagged settings, moves the baseline to the written values and raises MySetRegistMes
 * for each kind of change written. MapResetClick puts the baseline back into the controls and
 * clears the flags.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using CALRIVEX.Lib.RegistryAccess;
using CALRIVEX.Lib.Common;
using CALRIVEX.Lib.OperationLog;

namespace CALRIVEX.control.GUI.Setup
{
    /// <summary>
    /// UsrMapCtrl.xaml の相互作用ロジック
    /// </summary>
    public partial class UsrMapCtrl : UserControl
    {
        /// <summary>
        /// Registry accessor used for every read and write of the Map key; it is created in the
        /// constructor and kept for the control's lifetime.
        /// </summary>
        private ClsRegAccess lRegAccess;

        /// <summary>
        /// アイコンサイズ横サイズ変更有無                          [Y-F]
        /// </summary>
        private bool _blnChgWidthSizeFlg = false;
        /// <summary>
        /// アイコンサイズ横サイズ変更有無                          [Y-F]
        /// </summary>
        public bool blnChgWidthSizeFlg
        {
            get
            {
                // Set by txtwidth_TextChanged while the width text differs from
                // ChgBeforeWidthSize; cleared after a commit or reset.
                return this._blnChgWidthSizeFlg;
            }
            set
            {
                this._blnChgWidthSizeFlg = value;
            }
        }

        /// <summary>
        /// アイコンサイズ高さサイズ変更有無                        [Y-F]
        /// </summary>
        private bool _blnChgHeightSizeFlg = false;
        /// <summary>
        /// アイコンサイズ高さサイズ変更有無                        [Y-F]
        /// </summary>
        public bool blnChgHeightSizeFlg
        {
            get
            {
                return this._blnChgHeightSizeFlg;
            }
            set
            {
                this._blnChgHeightSizeFlg = value;
            }
        }

        /// <summary>
        /// 地図同時変更有無                            [Y-F]
        /// </summary>
        private bool _blnChgMapFlg = false;
        /// <summary>
        /// 地図同時変更有無                            [Y-F]
        /// </summary>
        public bool blnChgMapFlg
        {
            get
            {
                return this._blnChgMapFlg;
            }
            set
            {
                this._blnChgMapFlg = value;
            }
        }
        /// <summary>
        /// The getter reports whether any change is pending. Assigning through the setter
        /// overwrites all three flags at once, so assigning false drops pending edits without
        /// touching the controls.
        /// </summary>
        public bool blnAllChgFlg
        {
            get
            {
                return this._blnChgWidthSizeFlg || this._blnChgHeightSizeFlg || this._blnChgMapFlg;
            }
            set
            {
                this._blnChgWidthSizeFlg = value;
                this._blnChgHeightSizeFlg = value;
                this._blnChgMapFlg = value;
            }
        }
        /// <summary>Label Control詳細[アイコンサイズ]横幅直前</summary>
        private int ChgBeforeWidthSize;

        /// <summary>Label Control詳細[アイコンサイズ]高さ直前</summary>
        private int ChgBeforeHeightSize;

        /// <summary>Label Control詳細[カメラを地図に連動]直前</summary>
        private bool ChgBeforeMap;

        #region 公開イベント
        /// <summary>ｲﾍﾞﾝﾄ</summary>
        public event EventHandler<CALRIVEX.Lib.Common.RecvArg> MySetRegistMes;

        #endregion
        #region 公開プロパティ

        /// <summary>
        /// UserID変数
        /// </summary>
        public int UserID { get; set; }
        #endregion
        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public UsrMapCtrl()
        {
            this.InitializeComponent();
            lRegAccess = new ClsRegAccess();
        }
        #endregion
        #region プライベートメソッド
        /// <summary>
        /// レジストリデータの設定
        /// </summary>
        private void opeRegMap()
        {
            // Does nothing unless the map flag is set. Checked is stored as 1; unchecked or an
            // indeterminate (null) IsChecked is stored as 0.
            int nVal = 0;

            if (this._blnChgMapFlg)
            {
                if (this.chkCamMapLink.IsChecked == true)
                {
                    nVal = 1;
                }
                lRegAccess.setRegData(@"SOFTWARE\Lorvolin\CALRIVEX\Map", "CamMapLink", nVal);
                // Moves the baseline to the saved state so later checkbox clicks are compared
                // against what is now in the registry.
                this.ChgBeforeMap = (nVal == 1) ? true : false;

                this._blnChgMapFlg = false;

                #region UIOG表示設定、地図更新
                // Any exception from logging is swallowed, so a logging failure cannot stop the
                // notification below.
                try
                {
                    clsCtrlOpeLog.Setup.Map.Write(clsCtrlOpeLog.Setup.Map.OpeType.表示, false);
                }
                catch
                {
                }
                #endregion

                // Raised only after a real write. The name "CamMapLink" tells handlers which
                // setting changed.
                if (MySetRegistMes != null)
                {
                    MySetRegistMes(this, new RecvArg(new EventArgs(), "CamMapLink"));
                }
            }
        }

        ///<summary>アイコンサイズを変更する</summary>
        ///<param name="width">アイコンサイズ(横幅px)</param>
        ///<param name="height">アイコンサイズ(高さpx)</param>
        private void chgIconSize(int width, int height)
        {
            // Setting Text raises the TextChanged handlers, which re-filter the value and
            // recompute the width and height flags against the baseline.
            this.txtwidth.Text = width.ToString();
            this.txtHeight.Text = height.ToString();
        }

        ///<summary>表示設定用・地図表示/非表示設定</summary>
        ///<param name="nMap">連動の設定状態</param>
        private void chgMap(bool nMap)
        {
            // Setting IsChecked in code does not raise Click, so chkCamMapLink_Click does not run
            // and _blnChgMapFlg is left for the caller to manage.
            if (nMap)
            {
                this.chkCamMapLink.IsChecked = true;
            }
            else
            {
                this.chkCamMapLink.IsChecked = false;
            }
        }

        /// <summary>
        /// 表示時にレジストリから設定値を読み込む
        /// </summary>
        private void UserControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            int nSize = 0;
            int nLink = 0;

            // Loads only when the control becomes visible. Hiding it does nothing, so uncommitted
            // edits stay in the controls until the next show overwrites them.
            if (this.IsVisible)
            {
                // The baseline is assigned before Text so that the TextChanged handler compares
                // the loaded value with itself and does not flag a change. The arguments 16 and 64
                // match the range the input handlers allow.
                nSize = lRegAccess.getRegData(@"SOFTWARE\Lorvolin\CALRIVEX\Map", "IconWidth", 32, 16, 64);
                this.ChgBeforeWidthSize = nSize;
                this.txtwidth.Text = nSize.ToString();

                nSize = lRegAccess.getRegData(@"SOFTWARE\Lorvolin\CALRIVEX\Map", "IconHeight", 32, 16, 64);
                this.ChgBeforeHeightSize = nSize;
                this.txtHeight.Text = nSize.ToString();

                // Any value read other than 1 is shown as unchecked.
                nLink = lRegAccess.getRegData(@"SOFTWARE\Lorvolin\CALRIVEX\Map", "CamMapLink", 0, 0, 1);
                if (nLink == 1)
                {
                    this.chkCamMapLink.IsChecked = true;
                    this.ChgBeforeMap = true;
                }
                else
                {
                    this.chkCamMapLink.IsChecked = false;
                    this.ChgBeforeMap = false;
                }
            }
        }
        #endregion

        #region 公開メソッド
        /// <summary>
        /// MapSubmitボタン
        /// </summary>
        public void MapSubmitClick()
        {
            // Icon size is committed before the map link. Each step writes and notifies only for
            // its own pending flags, so a call with nothing changed writes nothing and raises no
            // event.
            opeRegIconSize();
            opeRegMap();
        }

        /// <summary>
        /// データの格納
        /// </summary>
        public void opeRegData()
        {
            // Runs the same sequence as MapSubmitClick.
            opeRegIconSize();
            opeRegMap();
        }
        /// <summary>
        /// Writes each flagged dimension from its text box, moves its baseline to the written value
        /// and clears its flag.
        /// </summary>
        private void opeRegIconSize()
        {
            int nSetVal = 0;
            bool nUpdateF = false;
            if (this._blnChgWidthSizeFlg)
            {
                nSetVal = int.Parse(txtwidth.Text);
                lRegAccess.setRegData(@"SOFTWARE\Lorvolin\CALRIVEX\Map", "IconWidth", nSetVal);

                // 変更限直前の値更新
                this.ChgBeforeWidthSize = nSetVal;
                this._blnChgWidthSizeFlg = false;
                nUpdateF = true;
            }
            if (this._blnChgHeightSizeFlg)
            {
                nSetVal = int.Parse(txtHeight.Text);
                lRegAccess.setRegData(@"SOFTWARE\Lorvolin\CALRIVEX\Map", "IconHeight", nSetVal);

                // 変更限直前の値更新
                this.ChgBeforeHeightSize = nSetVal;
                this._blnChgHeightSizeFlg = false;
                nUpdateF = true;
            }
            // Exactly one event named "IconWidth" is raised, whether the width, the height or both
            // were written.
            if (nUpdateF)
            {
                if (MySetRegistMes != null)
                {
                    MySetRegistMes(this, new RecvArg(new EventArgs(), "IconWidth"));
                }
            }
        }

        /// <summary>
        /// リセットボタン
        /// </summary>
        public void MapResetClick()
        {
            // Restores the baseline into the text boxes. The TextChanged handlers then see
            // matching values, and the flags are also cleared explicitly. chgMap raises no Click,
            // so the map flag must be cleared here.
            chgIconSize(ChgBeforeWidthSize, ChgBeforeHeightSize);
            this._blnChgWidthSizeFlg = false;
            this._blnChgHeightSizeFlg = false;
            chgMap(ChgBeforeMap);
            this._blnChgMapFlg = false;
        }

        /// <summary>
        /// アイコンサイズ横幅入力イベント
        /// </summary>
        private void txtwidth_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Filters the width text to a two-digit value from 16 to 64 while it is typed, then
            // updates the width change flag.
            int i = 0;
            string strTmp;
            char[] chrTmp = new Char[2];


            //入力桁数制御
            strTmp = this.txtwidth.Text;
            int cIdx = this.txtwidth.CaretIndex;

            // Copies up to two characters. For empty text chrTmp[0] stays '\0', so the empty case
            // falls through to the final else.
            for (i = 0; i < strTmp.Length; i++)
            {
                chrTmp[i] = strTmp[i];
            }

            //入力制御
            if (strTmp.Length == 1)
            {
                //1桁目で0が入力された場合は、リセット
                if (chrTmp[0] < '1' || chrTmp[0] > '9')
                {
                    this.txtwidth.Text = string.Empty;
                }
            }
            else if (chrTmp[0] == '1')
            {
                //16 - 19
                if (chrTmp[1] < '6' || '9' < chrTmp[1])
                {
                    // Example: typing "12" fails the 16–19 test because '2' < '6', so the text is
                    // cut back to "1". This assignment re-enters the handler, which accepts "1" as
                    // a single digit.
                    this.txtwidth.Text = chrTmp[0].ToString();
                }
            }
            else if (chrTmp[0] == '6')
            {
                //60 - 64
                if (chrTmp[1] < '0' || '4' < chrTmp[1])
                {
                    this.txtwidth.Text = chrTmp[0].ToString();
                }
            }
            else if (chrTmp[0] >= '2' && chrTmp[0] <= '5')
            {
                //20 - 59
                if (chrTmp[1] < '0' || '9' < chrTmp[1])
                {
                    this.txtwidth.Text = chrTmp[0].ToString();
                }
            }
            else
            {
                // This covers empty text and two characters starting with 7, 8, 9 or 0. For
                // example, "7" is accepted alone, but typing "75" clears the field.
                this.txtwidth.Text = string.Empty;
            }

            // Restores the caret position captured before any reset, so resetting the text does
            // not move it.
            this.txtwidth.CaretIndex = cIdx;

            // Example with baseline 32: "3" differs and sets the flag; "32" matches and clears it
            // again.
            if (!this._blnChgWidthSizeFlg)
            {
                if (!string.IsNullOrEmpty(this.txtwidth.Text))
                {
                    if (int.Parse(this.txtwidth.Text) != ChgBeforeWidthSize)
                    {
                        this._blnChgWidthSizeFlg = true;
                    }
                }
                else
                {
                    // Empty text counts as a change, because it cannot equal the baseline.
                    this._blnChgWidthSizeFlg = true;
                }
            }
            else
            {
                // Once set, the flag is cleared only when the text returns to a value equal to the
                // baseline.
                if (!string.IsNullOrEmpty(this.txtwidth.Text) && int.Parse(this.txtwidth.Text) == ChgBeforeWidthSize)
                {
                    this._blnChgWidthSizeFlg = false;
                }
            }
            chrTmp = null;
        }

        /// <summary>
        /// アイコンサイズ高さ入力イベント
        /// </summary>
        private void txtHeight_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Mirrors txtwidth_TextChanged, using txtHeight, _blnChgHeightSizeFlg and
            // ChgBeforeHeightSize.
            int i = 0;
            string strTmp;
            char[] chrTmp = new Char[2];


            //入力桁数制御
            strTmp = this.txtHeight.Text;
            int cIdx = this.txtHeight.CaretIndex;

            for (i = 0; i < strTmp.Length; i++)
            {
                chrTmp[i] = strTmp[i];
            }

            //入力制御
            if (strTmp.Length == 1)
            {
                //1桁目で0が入力された場合は、リセット
                if (chrTmp[0] < '1' || chrTmp[0] > '9')
                {
                    this.txtHeight.Text = string.Empty;
                }
            }
            else if (chrTmp[0] == '1')
            {
                //16 - 19
                if (chrTmp[1] < '6' || '9' < chrTmp[1])
                {
                    this.txtHeight.Text = chrTmp[0].ToString();
                }
            }
            else if (chrTmp[0] == '6')
            {
                //60 - 64
                if (chrTmp[1] < '0' || '4' < chrTmp[1])
                {
                    this.txtHeight.Text = chrTmp[0].ToString();
                }
            }
            else if (chrTmp[0] >= '2' && chrTmp[0] <= '5')
            {
                //20 - 59
                if (chrTmp[1] < '0' || '9' < chrTmp[1])
                {
                    this.txtHeight.Text = chrTmp[0].ToString();
                }
            }
            else
            {
                // Empty text or a first digit outside 1–6 clears the height field, as for the
                // width.
                this.txtHeight.Text = string.Empty;
            }

            this.txtHeight.CaretIndex = cIdx;

            if (!this._blnChgHeightSizeFlg)
            {
                if (!string.IsNullOrEmpty(this.txtHeight.Text))
                {
                    if (int.Parse(this.txtHeight.Text) != ChgBeforeHeightSize)
                    {
                        this._blnChgHeightSizeFlg = true;
                    }
                }
                else
                {
                    this._blnChgHeightSizeFlg = true;
                }
            }
            else
            {
                // Clears the height flag only when the height text again equals its baseline.
                if (!string.IsNullOrEmpty(this.txtHeight.Text) && int.Parse(this.txtHeight.Text) == ChgBeforeHeightSize)
                {
                    this._blnChgHeightSizeFlg = false;
                }
            }
            chrTmp = null;
        }

        /// <summary>
        /// 地図連動チェックボックスチェック処理
        /// </summary>
        private void chkCamMapLink_Click(object sender, RoutedEventArgs e)
        {
            // An indeterminate (null) IsChecked is treated as unchecked.
            bool mapFlg = false;

            if (this.chkCamMapLink.IsChecked == true)
            {
                mapFlg = true;
            }

            // The flag tracks the difference from the baseline, so clicking twice returns to the
            // saved state and clears the flag.
            if (!this._blnChgMapFlg && ChgBeforeMap != mapFlg)
            {
                this._blnChgMapFlg = true;
            }
            else if (this._blnChgMapFlg && ChgBeforeMap == mapFlg)
            {
                this._blnChgMapFlg = false;
            }
        }

        /// <summary>
        /// フォーカスが外れたときの未入力・範囲外チェック
        /// </summary>
        private void txtwidth_LostFocus(object sender, RoutedEventArgs e)
        {
            // Values that are empty or below 16 are reverted to the baseline; for example, "7"
            // with baseline 32 becomes "32". The assignment passes through TextChanged, which
            // clears the width flag because the text now matches the baseline.
            if (string.IsNullOrEmpty(this.txtwidth.Text) || int.Parse(this.txtwidth.Text) < 16)
            {
                this.txtwidth.Text = this.ChgBeforeWidthSize.ToString();
            }
        }

        /// <summary>
        /// フォーカスが外れたときの未入力・範囲外チェック
        /// </summary>
        private void txtHeight_LostFocus(object sender, RoutedEventArgs e)
        {
            // Applies the same revert to the height, using ChgBeforeHeightSize.
            if (string.IsNullOrEmpty(this.txtHeight.Text) || int.Parse(this.txtHeight.Text) < 16)
            {
                this.txtHeight.Text = this.ChgBeforeHeightSize.ToString();
            }
        }


        #endregion
    }
}
