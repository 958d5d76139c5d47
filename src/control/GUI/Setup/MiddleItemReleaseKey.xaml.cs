/*
 * A WPF dialog takes a registration key typed into four boxes of four digits each, checks it
 * through LicenceKeyManage, and reports the result in public fields that the caller reads after
 * the window closes. Every text change strips each box down to at most four digits, moves focus
 * forward, and enables the Set button only when all four boxes are full. Clicking Set joins the
 * boxes into one string, decodes it, checks its integrity and, when the model needs it, looks up
 * the MAC address of this PC. The Set path closes the window only on success with one of a fixed
 * list of model names; in every other case it clears the boxes and leaves _chkRegistKey false.
 */
using System.Windows;
using System;
using System.Windows.Controls;
using Microsoft.Win32;
using System.Windows.Resources;
using System.Linq;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using CALRIVEX.Lib.Common;

namespace CALRIVEX.control.GUI.Setup
{
    /// <summary>
    /// MiddleItemReleaseKey.xaml の相互作用ロジック
    /// </summary>

    public partial class MiddleItemReleaseKey : Window
    {
        // keep the input value of the regist key.
        private string _selectRegistKey;
        // regist key data
        private string _selectRegistDate;
        // input result
        public string _RegistrationNo;
        // regist key check result
        public bool _chkRegistKey;
        // only fire alarm regist key check result
        public bool _onlyFireAlarm;
        // connection model from regist key 
        private string _modelName;
        // mac address from regist key
        private string _MacAddress;


        /// <summary>
        /// Stays null until a Set click passes the integrity check, which fills it from the model
        /// that check returns.
        /// </summary>
        public string ModelName
        {
            get { return _modelName; }
            set { _modelName = value; }
        }

        /// <summary>
        /// Filled only when the decoded model needs a MAC address and GetMyPCMACAddress returns a
        /// non-empty value.
        /// </summary>
        public string MACAddress
        {
            get { return _MacAddress; }
            set { _MacAddress = value; }
        }

        //registration key information window
        public MiddleItemReleaseKey(string selectRegistKey, string selectRegistDate)
        {
            InitializeComponent();
            // Set stays disabled until txt_Changed sees all four boxes holding four characters.
            btnSet.IsEnabled = false;
            this._selectRegistKey = selectRegistKey;
            this._selectRegistDate = selectRegistDate;
            // The caller reads this after the dialog closes; false means no key was accepted, and
            // that includes closing through Cancel.
            this._chkRegistKey = false;
            txtRegistrationKey1.Focus();
        }


        /// <summary>
        /// Input full text confirmation
        /// </summary>
        /// <param name="input">text</param>
        /// <returns>value</returns>
        private static string charCheck(string input)
        {
            // Each character is tested on its own, so only ASCII digits pass, and they are kept in
            // order. For example, "12a345" gives "1234", and input with no digit gives null. The
            // caller must not pass null, because ToCharArray would fail on it.
            Regex reg = new Regex(@"^[0-9]+$");
            List<char> strList = new List<char>();
            strList.AddRange(input.ToCharArray());
            string valStr = null;

            //Num private only is selectable.
            foreach (char reg_object in strList)
            {
                if (reg.IsMatch(reg_object.ToString()))
                {
                    if (string.IsNullOrEmpty(valStr))
                    {
                        valStr = reg_object.ToString();
                    }
                    else
                    {
                        valStr += reg_object.ToString();
                    }

                    // Stopping at four keeps one key group per box and drops any extra digits.
                    if (valStr.Length >= 4)
                    {
                        break;
                    }
                }
            }

            return valStr;
        }

        #region TextBox Actions

        private void txt_Changed(object sender, TextChangedEventArgs e)
        {
            TextBox targetItem = (TextBox)sender;

            if (!string.IsNullOrEmpty(targetItem.Text))
            {
                string valStr = charCheck(targetItem.Text);

                //confirm whether the valid character is or not.
                if (!string.IsNullOrEmpty(valStr))
                {
                    //confirm whether the change is or not.
                    if (targetItem.Text != valStr)
                    {
                        // The caret moves back by the number of characters removed. For example,
                        // typing 'a' into "12" at index 2 gives "12a" with the caret at 3; that
                        // text becomes "12" and the caret goes to 3 - 1 = 2.
                        int num = targetItem.CaretIndex;
                        num = num - (targetItem.Text.Length - valStr.Length);

                        // 無効な文字は書き換えて表示
                        targetItem.Text = valStr;

                        targetItem.CaretIndex = num;
                    }

                }
                else
                {
                    // No is displayed after rewriting
                    targetItem.Text = valStr;
                }

                // Focus moves forward only from boxes 1 to 3; box 4 keeps focus once it is full.
                if (valStr != null && valStr.Length == 4)
                {
                    if (targetItem == txtRegistrationKey1)
                    {
                        this.txtRegistrationKey2.Focus();
                    }
                    else if (targetItem == txtRegistrationKey2)
                    {
                        this.txtRegistrationKey3.Focus();
                    }
                    else if (targetItem == txtRegistrationKey3)
                    {
                        this.txtRegistrationKey4.Focus();
                    }
                }
            }

            // The button state is worked out again after a change to any box, because editing one
            // box can break a key that was complete.
            if (!string.IsNullOrEmpty(txtRegistrationKey1.Text) && txtRegistrationKey1.Text.Length == 4
                && !string.IsNullOrEmpty(txtRegistrationKey2.Text) && txtRegistrationKey2.Text.Length == 4
                && !string.IsNullOrEmpty(txtRegistrationKey3.Text) && txtRegistrationKey3.Text.Length == 4
                && !string.IsNullOrEmpty(txtRegistrationKey4.Text) && txtRegistrationKey4.Text.Length == 4)
            {
                btnSet.IsEnabled = true;
            }
            else
            {
                btnSet.IsEnabled = false;
            }
        }
        #endregion

        #region Button actions
        /// <summary>
        /// Regist registration key evnet action.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            bool result = false;
            string outRegistrationNo = string.Empty;
            string outDate = string.Empty;
            string outModelName = string.Empty;
            string outMacAddress = string.Empty;

            // This guard repeats the enable check in case the handler runs while a box is empty.
            if (string.IsNullOrEmpty(txtRegistrationKey1.Text) ||
                string.IsNullOrEmpty(txtRegistrationKey2.Text) ||
                string.IsNullOrEmpty(txtRegistrationKey3.Text) ||
                string.IsNullOrEmpty(txtRegistrationKey4.Text))
            {
                return;
            }

            // Four groups of four digits make one 16-character string.
            string input = txtRegistrationKey1.Text + txtRegistrationKey2.Text + txtRegistrationKey3.Text + txtRegistrationKey4.Text;

            // The decode fills the registration number, date, model name and MAC string through
            // ref parameters. _RegistrationNo is stored as soon as the decode succeeds, even if a
            // later check fails.
            if (LicenceKeyManage.Instance.GetCheckRegistKeyInfo(input, ref outRegistrationNo, ref outDate, ref outModelName, ref outMacAddress) == true)
            {
                this._RegistrationNo = outRegistrationNo;
                string inDate = outDate;
                bool firstAlarm = false;
                int registDate = 0;
                string model = string.Empty;
                bool mac = false;

                // The integrity check takes the decoded date and MAC string. Through ref
                // parameters it returns the model name and whether this model is tied to a MAC
                // address.
                if (LicenceKeyManage.Instance.CheckRegistKeyIntegrity(inDate , outMacAddress, ref firstAlarm, ref registDate , ref model , ref mac) == true)
                {
                    //MACアドレスが必要なモデルであれば
                    if (mac == true)
                    { 
                        // If the local MAC lookup comes back null or empty, result stays false and
                        // the key is rejected on this PC.
                        string myMacAddress = LicenceKeyManage.Instance.GetMyPCMACAddress(outMacAddress);
                        if (!string.IsNullOrEmpty(myMacAddress))
                        {
                            this._MacAddress = myMacAddress;
                            result = true;
                            ModelName = model;
                        }
                    }
                    else
                    {
                        result = true;
                        ModelName = model;
                    }
                }
            }

            if (result == true)
            {
                this._chkRegistKey = true;
                // Success counts only for these listed model names. Any other model from a valid
                // key is handled like a failure: the boxes are cleared and _chkRegistKey goes back
                // to false.
                if (ModelName.Equals("WV-ASE231") || ModelName.Equals("WV-ASE231W") || ModelName.Equals("360-degree camera") || ModelName.Equals("WV-ASE902") || ModelName.Equals("WV-ASE902W"))
                {
                    this.Close();
                }
                else
                {
                    // Clearing the boxes fires txt_Changed, which disables Set again until the
                    // user types a full key.
                    txtRegistrationKey1.Text = string.Empty;
                    txtRegistrationKey2.Text = string.Empty;
                    txtRegistrationKey3.Text = string.Empty;
                    txtRegistrationKey4.Text = string.Empty;
                    txtRegistrationKey1.Focus();

                    this._chkRegistKey = false;
                }
            }
            else
            {
                // This branch covers a failed decode, a failed integrity check, and a failed MAC
                // lookup.
                txtRegistrationKey1.Text = string.Empty;
                txtRegistrationKey2.Text = string.Empty;
                txtRegistrationKey3.Text = string.Empty;
                txtRegistrationKey4.Text = string.Empty;
                txtRegistrationKey1.Focus();

                this._chkRegistKey = false;
            }
        }

        private void btnCancelClick(object sender, RoutedEventArgs e)
        {
            // Cancel closes the window with _chkRegistKey false, so the caller sees that no key
            // was registered.
            this._chkRegistKey = false;
            this.Close();
        }
        #endregion
    }
}
