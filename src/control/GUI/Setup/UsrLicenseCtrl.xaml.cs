/*
 * Manages the option licenses for this installation in a WPF grid, backed by a DataTable in which
 * each row is either activated (ActFlag true) or pending (ActFlag false). On construction it reads
 * an encrypted license text from the first non-empty of three registry values and DES-decrypts it.
 * It then parses the text's key=value lines into fields, checks the MAC address and destination
 * code, and rebuilds an activated row for each option key that still validates. Add, Modify and
 * Delete edit only pending rows. Register rebuilds the license text from every row, encrypts it
 * and writes the same blob to each option's registry value before raising onForceLogout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CALRIVEX.Lib.RegistryAccess;
using System.Security.Cryptography;
using CALRIVEX.control.GUI.Setup.Properties;
using System.Diagnostics;


namespace CALRIVEX.control.GUI.Setup
{
  /// <summary>
  /// UsrLicenseCtrl.xaml の相互作用ロジック
  /// </summary>
  public partial class UsrLicenseCtrl : UserControl
  {
    #region Property


    /// <summary>
    /// 親ウィンドウ
    /// </summary>
    public Window owner { get; set; }

    /// DES encryption used secret key
    public byte[] secretKey = Encoding.UTF8.GetBytes("CHANGEME");

    /// ライセンスバージョン情報
    private const int ALLCHECK_VERSION = 1288;
    #endregion // #region Property

    #region フィールド

    /// <summary>
    /// ライセンス一覧テーブル
    /// </summary>
    private DataTable licTable;

    /// <summary>
    /// オプションライセンス キー：WV-ASC970に対応
    /// </summary>
    private string asc970RegKey = string.Empty;

    /// <summary>
    /// オプションライセンス キー：WV-ASM970に対応
    /// </summary>
    private string asm970RegKey = string.Empty;

    /// <summary>
    /// オプションライセンス キー：WV-ASE901に対応
    /// </summary>
    private string fireOptionRegKey = string.Empty;

    /// <summary>
    /// オプションライセンス キー：WV-ASE231に対応
    /// </summary>
    private string fmOptionRegKey = string.Empty;

    /// <summary>
    /// オプションライセンス キー：360-degree cameraに対応
    /// </summary>
    private string fisheyeOptionRegKey = string.Empty;

    /// <summary>
    /// オプションライセンス キー：WV-ASE902に対応
    /// </summary>
    private string fourMonitorOptionRegKey = string.Empty;

    /// <summary>
    /// MAC Address
    /// </summary>
    private string macAddr = string.Empty;

    /// <summary>
    /// Destination Code
    /// </summary>
    private string destCode = string.Empty;
    #endregion // フィールド

    #region コンストラクタ

    /// <summary>
    /// InitializeComponent must run first so that grid1, the buttons and txtMPRID exist before
    /// LicenseInitialize touches them. Loading can show warning message boxes while the control is
    /// still being constructed.
    /// </summary>
    public UsrLicenseCtrl()
    {
      InitializeComponent();

      // ライセンス情報を初期化する
      LicenseInitialize();
    }
    #endregion // コンストラクタ
    #region ウィンドウイベント

    /// <summary>
    /// UserControl IsVisibleChanged
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void UserControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
    }

    #endregion // ウィンドウイベント
    #region イベント

    /// <summary>
    /// 再ログイン要求イベント
    /// </summary>
    public event EventHandler onForceLogout;

    /// <summary>
    /// Licenseｺﾝﾄﾛｰﾙの初期設定
    /// </summary>
    private void LicenseInitialize()
    {
      // ライセンスコントロール内のオブジェクトを初期化する
      CloseLicense();

      // 一覧とボタンを初期化する
      grid1.IsReadOnly = true;
      // Every button starts disabled. InitializeFromRegKeys re-enables Add only after the MAC
      // address, destination code and MPRID have all been validated, so a failed load leaves the
      // control inert.
      btnModify.IsEnabled = false;
      btnDelete.IsEnabled = false;
      btnAdd.IsEnabled = false;
      btnRegister.IsEnabled = false;
      // RegKey holds the dashed registration key shown to the user, and ActFlag separates stored
      // rows (true) from rows added in this session (false). Pending rows are the only ones
      // Modify, Delete and Register act on.
      licTable = new DataTable();
      licTable.Columns.Add("RegKey", typeof(string));
      licTable.Columns.Add("ModelName", typeof(string));
      licTable.Columns.Add("ActSts", typeof(string));
      licTable.Columns.Add("RegNum", typeof(string));
      licTable.Columns.Add("ActFlag", typeof(bool));
      // The grid binds through DataContext, so rows later added to or removed from licTable appear
      // without any explicit refresh.
      grid1.DataContext = licTable;

      // 登録ボタンは操作不可
      btnRegister.IsEnabled = false;

      // レジストリキーよりライセンス情報取得
      InitializeFromRegKeys();
    }

    /// <summary>
    /// ASC970バージョン取得
    /// </summary>
    /// <param name="srcFilePath"></param>
    private int GetAscVersion(string srcFilePath)
    {
      // Stays -1 when the file cannot be read, has no line containing "Version", or yields no
      // positive major and minor numbers.
      int iRet = (-1);

      StreamReader sr = null;

      try
      {
        sr = new StreamReader(srcFilePath, Encoding.UTF8);
        string readStr = string.Empty;

        // Only the first line containing "Version" is examined, because each path inside the if
        // ends with break.
        while (sr.Peek() >= 0)
        {
          readStr = sr.ReadLine();
          if ((readStr != null) && (readStr.Contains("Version")))
          {
            string[] verBuf = readStr.Split(new char[] { '.' });
            // The line must split on '.' into at least five segments. Otherwise the search stops
            // and -1 is returned.
            if (verBuf.Count() < 5)
            {
              break;
            }

            int majorVer = 0;
            int minorVer = 0;

            // The 'v' must come after position 0. With a 'v' at index 0, or no 'v' at all,
            // majorVer stays 0 and the result stays -1.
            int VIdx = verBuf[0].IndexOf('v');
            if (VIdx > 0)
            {
              string strVer = verBuf[0].Substring(VIdx + 1);
              Int32.TryParse(strVer, out majorVer);
            }

            Int32.TryParse(verBuf[1], out minorVer);

            if ((majorVer > 0) && (minorVer > 0))
            {
              // The major version goes in the high byte. Example: major 5 and minor 9 give (5 <<
              // 8) + 9 = 1289, which is above ALLCHECK_VERSION. Major 5 and minor 7 give 1287,
              // which is below it.
              iRet = ((majorVer) << 8) + minorVer;
            }
            break;
          }
        }

        sr.Close();

      }
      catch 
      {
        // Any read or parse exception is swallowed after the reader is closed, and the current
        // iRet is returned.
        if (sr != null)
        {
          sr.Close();
        }
      }

      return iRet;
    }

    /// <summary>
    /// ライセンス情報取得
    /// </summary>
    /// <param name="srcLicInfo"></param>
    private void GetInformationFromLicInfo(string srcLicInfo)
    {
      try
      {
        // Every field is cleared first, so a key missing from the new text cannot keep a value
        // left over from an earlier parse.
        asc970RegKey = string.Empty;
        asm970RegKey = string.Empty;
        fireOptionRegKey = string.Empty;
        fmOptionRegKey = string.Empty;
        fisheyeOptionRegKey = string.Empty;
        fourMonitorOptionRegKey = string.Empty;
        macAddr = string.Empty;
        destCode = string.Empty;

        // Lines split only on Environment.NewLine, the same separator RegistLicense writes.
        // Unknown prefixes are ignored, and if a prefix repeats, the later line overwrites the
        // earlier value.
        string[] dataList = srcLicInfo.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
        string readStr = string.Empty;
        foreach (var readSBuf in dataList)
        {
          if (readSBuf != null)
          {
            if (readSBuf.StartsWith("0="))
            {
              // Substring(2) drops the two-character "0=" prefix, leaving the MAC address that is
              // later required to be 12 characters long.
              macAddr = readSBuf.Substring(2);
            }
            else if (readSBuf.StartsWith("1="))
            {
              destCode = readSBuf.Substring(2);
            }
            else if (readSBuf.StartsWith("901="))
            {
              // The option prefixes are four characters long ("901=" and so on), so Substring(4)
              // keeps only the stored registration number.
              asc970RegKey = readSBuf.Substring(4);
            }
            else if (readSBuf.StartsWith("902="))
            {
              asm970RegKey = readSBuf.Substring(4);
            }
            else if (readSBuf.StartsWith("903="))
            {
              fireOptionRegKey = readSBuf.Substring(4);
            }
            else if (readSBuf.StartsWith("904="))
            {
              fmOptionRegKey = readSBuf.Substring(4);
            }
            else if (readSBuf.StartsWith("999="))
            {
              // The 360-degree camera option uses prefix 999, outside the 901-905 run.
              // RegistLicense writes the same prefix for it.
              fisheyeOptionRegKey = readSBuf.Substring(4);
            }
            else if (readSBuf.StartsWith("905="))
            {
              fourMonitorOptionRegKey = readSBuf.Substring(4);
            }
          }
        }
      }
      catch
      {
        // A failure anywhere, including a null srcLicInfo, leaves every field empty. The caller
        // then rejects the missing MAC address.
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


    /// <summary>
    /// Called when the current cell of the grid changes.
    /// </summary>
    /// <param name="sender">Event source.</param>
    /// <param name="e">The instance containing the event data.</param>
    private void cellChanged(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Loading the row.
    /// </summary>
    /// <param name="sender">Event source.</param>
    /// <param name="e">The instance containing the event data.</param>
    private void loadingRow(object sender, DataGridRowEventArgs e)
    {
    }

    /// <summary>
    /// Called when a row of the grid is clicked.
    /// </summary>
    /// <param name="sender">Event source.</param>
    /// <param name="e">The instance containing the event data.</param>
    private void grid1_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
      // SelectedItem is null when no row is selected. The click then leaves the button states as
      // they were.
      DataRowView dr = (DataRowView)grid1.SelectedItem;
      if (dr == null)
      {
        return;
      }
      // Only pending rows can be modified or deleted. Selecting an activated row disables both
      // buttons.
      bool actFlag = (bool)dr.Row["ActFlag"];
      if (actFlag == false)
      {
        btnModify.IsEnabled = true;
        btnDelete.IsEnabled = true;
      }
      else
      {
        btnModify.IsEnabled = false;
        btnDelete.IsEnabled = false;
      }
    }

    /// <summary>
    /// ライセンス情報設定
    /// </summary>
    private void InitializeFromRegKeys()
    {
      btnAdd.IsEnabled = false;
      btnDelete.IsEnabled = false;
      btnModify.IsEnabled = false;
      btnRegister.IsEnabled = false;
      // The MPRID box is cleared up front, so it stays empty if any validation below returns
      // early.
      txtMPRID.Text = "";

      if (licTable != null)
      {
        try
        {
          // Modelテーブル全データ解放（念のため、新規設定前にデータ解放しておく）
          DataRow[] rows = licTable.Select();
          // The rows are copied into an array by Select() before removal, so the Rows collection
          // is not changed while it is being enumerated.
          Array.ForEach(rows, row => licTable.Rows.Remove(row));
        }
        catch (Exception)
        {

        }

      }

      // The version is set one above the threshold, so every `_asc970ver > ALLCHECK_VERSION` test
      // in this control passes once loading has run.
      _asc970ver = ALLCHECK_VERSION + 1;

      string registInfo = string.Empty;

      // btnRegist_Click writes the same encrypted blob to each option's registry value. Reading
      // the first non-empty of the three therefore recovers the whole license text.
      string AscRegKey = GetRegFaceMatch();
      if (string.IsNullOrEmpty(AscRegKey))
      {
        AscRegKey = GetRegFisheye();
      }

      if (string.IsNullOrEmpty(AscRegKey))
      {
        AscRegKey = GetRegFourMonitor();
      }

      // A null value passes through unchanged. A value that fails Base64 decoding or DES
      // decryption becomes an empty string, which then fails the MAC check below.
      fromDESStr(ref AscRegKey, secretKey);

      // Null means none of the three registry values exists. A default text is then built from
      // this PC's MAC address and destination code "06", the same value as REGKEY_REGION.
      if (AscRegKey == null)
      {
        String tmpStr = LicenceKeyManage.Instance.GetMyPCMACAddress("");
        registInfo += "0=" + tmpStr;
        registInfo += Environment.NewLine;
        registInfo += "1=06";
        registInfo += Environment.NewLine;
      }
      else
      {
        registInfo = AscRegKey;
      }

      GetInformationFromLicInfo(registInfo);

      // Also reached when decryption failed, because the empty text leaves macAddr empty.
      if (string.IsNullOrEmpty(macAddr))
      {
        MessageBox.Show(Properties.Resources.msg6201, Properties.Resources.msg6214, MessageBoxButton.OK, MessageBoxImage.Warning);
        return;
      }
      // The MAC address must be exactly 12 characters. Any other length shows the same warning as
      // a missing one.
      if (macAddr.Length != 12)
      {
        MessageBox.Show(Properties.Resources.msg6201, Properties.Resources.msg6214, MessageBoxButton.OK, MessageBoxImage.Warning);
        return;
      }

      if (string.IsNullOrEmpty(destCode))
      {
        MessageBox.Show(Properties.Resources.msg6202, Properties.Resources.msg6214, MessageBoxButton.OK, MessageBoxImage.Warning);
        return;
      }
      // The destination code must be exactly two characters, like the default "06".
      if (destCode.Length != 2)
      {
        MessageBox.Show(Properties.Resources.msg6202, Properties.Resources.msg6214, MessageBoxButton.OK, MessageBoxImage.Warning);
        return;
      }

      // The MPRID is derived from the MAC address and destination code. It is shown only if
      // LicenceKeyManage accepts both.
      bool rst = LicenceKeyManage.Instance.CreateMPRIDInfo(macAddr, destCode);
      if (rst == true)
      {
        txtMPRID.Text = LicenceKeyManage.Instance.MPRIDInfo;
      }
      else
      {
        MessageBox.Show(Properties.Resources.msg6209, Properties.Resources.msg6214, MessageBoxButton.OK, MessageBoxImage.Warning);
        return;
      }

      // Each of the three option blocks below follows the same steps: decode the stored
      // registration number into a 16-character key, validate it for its model, reformat it with
      // dashes and add an activated row.
      if (_asc970ver > ALLCHECK_VERSION)
      {
        //顔FMオプションキー
        if (!string.IsNullOrEmpty(this.fmOptionRegKey))
        {
          string regNo = string.Empty;
          // The conversion must succeed and yield exactly 16 characters. Otherwise the key is
          // treated as invalid and no row is added.
          bool chkRK = LicenceKeyManage.Instance.GetRegistKeyFromRegistrationNo(this.fmOptionRegKey, ref regNo);
          if ((chkRK == true) && (regNo != null) && (regNo.Length == 16))
          {
            try
            {
              // CheckRegistInfo may replace macAddr and the MPRID text as a side effect. On
              // success the key is regrouped in fours, for example ABCDEFGHIJKLMNOP becomes
              // ABCD-EFGH-IJKL-MNOP, which is the dashed form btnModify splits back apart.
              if (CheckRegistInfo(regNo, "WV-ASE231"))
              {
                // 登録キーとして正常にﾁｪｯｸが出来た場合、
                // 登録キー123-1234 123-1234の形に復元して戻す。(再登録できるようにする)
                fmOptionRegKey = regNo.Substring(0, 4) + "-" + regNo.Substring(4, 4) + "-" + regNo.Substring(8, 4) + "-" + regNo.Substring(12, 4);
              }
              else
              {
                // Null here means no row is created for this option in the check below.
                fmOptionRegKey = null;
              }
            }
            catch
            {
              fmOptionRegKey = null;
            }
          }
          else
          {
            fmOptionRegKey = null;
          }

          if (!string.IsNullOrEmpty(fmOptionRegKey))
          {
            string modelName2 = "";
            string modelVersion2 = "";
            string modelFamilyCode2 = "";
            string destCode2 = "";
            // regNo is decoded again. Its first output fills the row's RegNum column, and if this
            // call fails the option is left out of the grid.
            chkRK = LicenceKeyManage.Instance.GetCheckRegistKeyInfo(regNo, ref modelName2, ref modelVersion2, ref modelFamilyCode2, ref destCode2);
            if (chkRK == true)
            {
              DataRow row = licTable.NewRow();
              row["RegKey"] = fmOptionRegKey;
              row["ModelName"] = "WV-ASE231";
              row["ActSts"] = "Activated";
              row["RegNum"] = modelName2;
              // ActFlag true marks the row as already activated, so it cannot be modified or
              // deleted and does not enable Register.
              row["ActFlag"] = true;
              licTable.Rows.Add(row);
            }
          }

        }

        //360°カメラ用オプションキー
        if (!string.IsNullOrEmpty(this.fisheyeOptionRegKey))
        {
          string regNo = string.Empty;
          // Same steps as the face-matching block, applied to the stored 360-degree camera option.
          bool chkRK = LicenceKeyManage.Instance.GetRegistKeyFromRegistrationNo(this.fisheyeOptionRegKey, ref regNo);
          if ((chkRK == true) && (regNo != null) && (regNo.Length == 16))
          {
            try
            {
              if (CheckRegistInfo(regNo, "360-degree camera"))
              {
                // 登録キーとして正常にﾁｪｯｸが出来た場合、
                // 登録キー123-1234 123-1234の形に復元して戻す。(再登録できるようにする)
                fisheyeOptionRegKey = regNo.Substring(0, 4) + "-" + regNo.Substring(4, 4) + "-" + regNo.Substring(8, 4) + "-" + regNo.Substring(12, 4);
              }
              else
              {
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
            string modelName2 = "";
            string modelVersion2 = "";
            string modelFamilyCode2 = "";
            string destCode2 = "";
            chkRK = LicenceKeyManage.Instance.GetCheckRegistKeyInfo(regNo, ref modelName2, ref modelVersion2, ref modelFamilyCode2, ref destCode2);
            if (chkRK == true)
            {
              DataRow row = licTable.NewRow();
              row["RegKey"] = fisheyeOptionRegKey;
              row["ModelName"] = "360-degree camera";
              row["ActSts"] = "Activated";
              row["RegNum"] = modelName2;
              row["ActFlag"] = true;
              licTable.Rows.Add(row);
            }
          }
        }

        //WV-ASE902用オプションキー
        if (!string.IsNullOrEmpty(this.fourMonitorOptionRegKey))
        {
          string regNo = string.Empty;
          // Same steps again, applied to the stored four-monitor option.
          bool chkRK = LicenceKeyManage.Instance.GetRegistKeyFromRegistrationNo(this.fourMonitorOptionRegKey, ref regNo);
          if ((chkRK == true) && (regNo != null) && (regNo.Length == 16))
          {
            try
            {
              if (CheckRegistInfo(regNo, "WV-ASE902"))
              {
                // 登録キーとして正常にﾁｪｯｸが出来た場合、
                // 登録キー123-1234 123-1234の形に復元して戻す。(再登録できるようにする)
                this.fourMonitorOptionRegKey = regNo.Substring(0, 4) + "-" + regNo.Substring(4, 4) + "-" + regNo.Substring(8, 4) + "-" + regNo.Substring(12, 4);
              }
              else
              {
                this.fourMonitorOptionRegKey = null;
              }
            }
            catch
            {
              this.fourMonitorOptionRegKey = null;
            }
          }
          else
          {
            this.fourMonitorOptionRegKey = null;
          }

          if (!string.IsNullOrEmpty(this.fourMonitorOptionRegKey))
          {
            string modelName2 = "";
            string modelVersion2 = "";
            string modelFamilyCode2 = "";
            string destCode2 = "";
            chkRK = LicenceKeyManage.Instance.GetCheckRegistKeyInfo(regNo, ref modelName2, ref modelVersion2, ref modelFamilyCode2, ref destCode2);
            if (chkRK == true)
            {
              DataRow row = licTable.NewRow();
              row["RegKey"] = this.fourMonitorOptionRegKey;
              row["ModelName"] = "WV-ASE902";
              row["ActSts"] = "Activated";
              row["RegNum"] = modelName2;
              row["ActFlag"] = true;
              licTable.Rows.Add(row);
            }
          }
        }
      }

      // This point is reached only after every check above has passed. SetupRegisterButton then
      // disables Register, because all loaded rows are activated.
      btnAdd.IsEnabled = true;
      SetupRegisterButton();
    }

    /// <summary>
    /// Called when [Add] button is clicked.
    /// </summary>
    /// <param name="sender">Event source.</param>
    /// <param name="e">The instance containing the event data.</param>
    private void btnAdd_Click(object sender, RoutedEventArgs e)
    {
      //レジストリキー入力画面からMACアドレスを再入力された場合
      string tmpRIKey = string.Empty;
      // The dialog opens with an empty key and receives the current MAC address, which the user
      // may change there.
      MiddleItemReleaseKey keyForm = new MiddleItemReleaseKey(tmpRIKey, DateTime.Now.ToString());
      keyForm.Owner = Window.GetWindow(this);
      keyForm.MACAddress = macAddr;
      // Always false after a successful load, because _asc970ver is set above the threshold.
      if (_asc970ver > ALLCHECK_VERSION)
      {
        keyForm._onlyFireAlarm = false;
      }
      else
      {
        keyForm._onlyFireAlarm = true;
      }
      keyForm.ShowDialog();

      // A false result means the dialog did not confirm a valid key, so the table is left
      // untouched.
      if (keyForm._chkRegistKey == false)
      {
        return;
      }

      // If the dialog returns a different MAC address, that address is adopted and the MPRID is
      // regenerated. It is still used with the existing destCode.
      if (this.macAddr != keyForm.MACAddress)
      {
        //レジストリキー入力画面のMACアドレスをMPRIDに利用する
        this.macAddr = keyForm.MACAddress;
        LicenceKeyManage.Instance.CreateMPRIDInfo(this.macAddr, destCode);
        txtMPRID.Text = LicenceKeyManage.Instance.MPRIDInfo;
      }

      //取得したキー１～４から空の値はデータセットしないで終了
      if ((string.IsNullOrEmpty(keyForm.txtRegistrationKey1.Text)) ||
          (string.IsNullOrEmpty(keyForm.txtRegistrationKey2.Text)) ||
          (string.IsNullOrEmpty(keyForm.txtRegistrationKey3.Text)) ||
          (string.IsNullOrEmpty(keyForm.txtRegistrationKey4.Text)))
      {
        return;
      }
      {
        // The new row is pending (ActFlag false, empty status). Its four key parts are joined with
        // dashes so btnModify can split them again.
        DataRow row = licTable.NewRow();
        row["RegKey"] = keyForm.txtRegistrationKey1.Text + "-" + keyForm.txtRegistrationKey2.Text + "-" + keyForm.txtRegistrationKey3.Text + "-" + keyForm.txtRegistrationKey4.Text;
        row["ModelName"] = keyForm.ModelName;
        row["ActSts"] = "";
        row["ActFlag"] = false;
        row["RegNum"] = keyForm._RegistrationNo;
        licTable.Rows.Add(row);
      }

      SetupRegisterButton();
    }

    /// <summary>
    /// Called when [Modify] button is clicked.
    /// </summary>
    /// <param name="sender">Event source.</param>
    /// <param name="e">The instance containing the event data.</param>
    private void btnModify_Click(object sender, RoutedEventArgs e)
    {
      MiddleItemReleaseKey keyForm = null;
      try
      {
        // With no selection the cast yields null and .Row throws. Either that or a key with fewer
        // than four dash-separated parts (an IndexOutOfRange) lands in the catch and returns
        // quietly.
        DataRow row = ((DataRowView)grid1.SelectedItem).Row;
        string RegistKeyWp = (string)row["RegKey"];

        // 文字列分割
        string[] modelInf = RegistKeyWp.Split(new char[] { '-' });
        string key1 = modelInf[0];
        string key2 = modelInf[1];
        string key3 = modelInf[2];
        string key4 = modelInf[3];
        RegistKeyWp = key1 + key2 + key3 + key4;

        // The dialog receives the key without dashes and also gets the four parts prefilled in its
        // text boxes.
        keyForm = new MiddleItemReleaseKey(RegistKeyWp, DateTime.Now.ToString());
        keyForm.txtRegistrationKey1.Text = key1;
        keyForm.txtRegistrationKey2.Text = key2;
        keyForm.txtRegistrationKey3.Text = key3;
        keyForm.txtRegistrationKey4.Text = key4;
        keyForm.Owner = Window.GetWindow(this);
        keyForm.ShowDialog();
      }
      catch
      {
        return;
      }

      // keyForm cannot be null here, because the catch above returns.
      if (keyForm._chkRegistKey == false)
      {
        return;
      }

      try
      {//画面にモデル名、バージョン、登録キーをセット
        // Only the key, model name and registration number are replaced. ActFlag and ActSts are
        // left as they are, so the row stays pending.
        DataRow row = ((DataRowView)grid1.SelectedItem).Row;
        row["RegKey"] = keyForm.txtRegistrationKey1.Text + "-" + keyForm.txtRegistrationKey2.Text + "-" + keyForm.txtRegistrationKey3.Text + "-" + keyForm.txtRegistrationKey4.Text;
        row["ModelName"] = keyForm.ModelName;
        row["RegNum"] = keyForm._RegistrationNo;
      }
      catch
      {
        return;
      }
    }

    /// <summary>
    /// Called when [Delete] button is clicked.
    /// </summary>
    /// <param name="sender">Event source.</param>
    /// <param name="e">The instance containing the event data.</param>
    private void btnDelete_Click(object sender, RoutedEventArgs e)
    {
      DataRowView dr = (DataRowView)grid1.SelectedItem;
      if (dr == null)
      {
        return;
      }
      // A selected activated row is left in place. Only a pending row is removed, after which
      // Modify and Delete are disabled because the selection is gone.
      bool actFlag = (bool)dr.Row["ActFlag"];
      if (actFlag == false)
      {
        licTable.Rows.Remove(dr.Row);
        btnModify.IsEnabled = false;
        btnDelete.IsEnabled = false;
      }
      dr = null;
      SetupRegisterButton();
    }

    /// <summary>
    /// 登録キーが指定モデルの有効なキーかをチェックする
    /// </summary>
    /// <param name="regKey">ﾚｼﾞｽﾄﾘｷｰ</param>
    /// <param name="modelname">ﾓﾃﾞﾙ名</param>
    /// <returns></returns>
    private bool CheckRegistInfo(string regKey, string modelname)
    {
      // Returns true only when the key decodes, passes the integrity check, and yields a model
      // name starting with the given one. Keys that need a MAC address also require this PC's
      // network adapter to report one.
      bool stret = false;
      var registKey = regKey; //registKey
      bool noCheckBit = false;
      int versionWp = 0;
      string modelName2 = string.Empty;
      string modelVersion2 = string.Empty;
      string modelFamilyCode2 = string.Empty;
      string destCode2 = string.Empty;
      //レジストリキーより、モデルファミリーコード、バージョン、モデル名、仕向地コードを取得する
      if (LicenceKeyManage.Instance.GetCheckRegistKeyInfo(registKey, ref modelName2, ref modelVersion2, ref modelFamilyCode2, ref destCode2) == true)
      {
        //レジストリキーをﾁｪｯｸし、登録されたモデル名の場合
        string modelname2 = string.Empty;
        bool macType = false;
        // This uses the version and destination code decoded from the key. It reports the full
        // model name and whether the key is tied to a MAC address.
        if (LicenceKeyManage.Instance.CheckRegistKeyIntegrity(modelVersion2, destCode2, ref noCheckBit, ref versionWp, ref modelname2, ref macType))
        {
          // This is a prefix match. The decoded name only needs to begin with the expected model
          // string.
          if (modelname2.StartsWith(modelname))
          {
            //MACアドレスを必要とする場合
            if (macType == true)
            {
              // The PC's MAC address is looked up using the key's destination code. If it is empty
              // the check fails, even though the model matched.
              string tmpmacAddr = LicenceKeyManage.Instance.GetMyPCMACAddress(destCode2);
              //本体のNIC情報からMACアドレスが取得できた場合
              if (!string.IsNullOrEmpty(tmpmacAddr))
              {
                //本体のNIC情報から取得したMACアドレスに上書きする
                this.macAddr = tmpmacAddr;

                // The MPRID is rebuilt from the adapter's MAC address and the control's destCode
                // field, not from the key's destination code.
                LicenceKeyManage.Instance.CreateMPRIDInfo(macAddr, destCode);
                txtMPRID.Text = LicenceKeyManage.Instance.MPRIDInfo;
                stret = true;
              }
            }
            else
            {
              stret = true;
            }
          }
        }
      }
      return stret;
    }

    /// <summary>
    /// Setups the Register button.
    /// </summary>
    private void SetupRegisterButton()
    {
      try
      {
        // Register is enabled while at least one pending row exists. For example, one activated
        // row plus one added row gives a match and enables it.
        var drreg = licTable.Select("ActFlag = false");
        if (drreg.Length > 0)
        {
          btnRegister.IsEnabled = true;
        }
        else
        {
          btnRegister.IsEnabled = false;
        }
      }
      catch
      {
        // If the filter cannot be evaluated, the button is disabled rather than left in its
        // previous state.
        btnRegister.IsEnabled = false;
      }
    }

    /// <summary>
    /// Called when [Register] button is clicked.
    /// </summary>
    /// <param name="sender">Event source.</param>
    /// <param name="e">The instance containing the event data.</param>
    private void btnRegist_Click(object sender, RoutedEventArgs e)
    {
      MessageBoxResult res = MessageBox.Show(Properties.Resources.msg6211 + Environment.NewLine + Properties.Resources.msg6212 + Environment.NewLine + Properties.Resources.msg6215 + Environment.NewLine + Properties.Resources.msg6216
      , Properties.Resources.msg6210, MessageBoxButton.OKCancel, MessageBoxImage.Information, MessageBoxResult.OK);
      if (res != MessageBoxResult.OK)
      {
        return;
      }

      int retcd = 0;
      string WPasc970reg = string.Empty;
      string WPasm970reg = string.Empty;
      string WPfireoption = string.Empty;
      string WPfmoption = string.Empty;
      string WPfisheyeoption = string.Empty;
      string WP4Monitors = string.Empty;
      string retwrite = string.Empty;

      // retcd is always 0 at this point, so the duplicate scan always runs.
      if (retcd == 0)
      {
        // Rows are matched by model-name prefix. A second row for the same option overwrites retcd
        // but keeps the first key found.
        foreach (DataRow wkrow in licTable.Rows)
        {
          string modelname = (string)wkrow["ModelName"];
          if (modelname != null && modelname.StartsWith("WV-ASE231"))
          {
            if (!string.IsNullOrEmpty(WPfmoption))
            {
              retcd = -5;
            }
            else
            {
              WPfmoption = (string)wkrow["RegKey"];
            }
          }

          if (modelname != null && modelname.StartsWith("360-degree camera"))
          {
            if (!string.IsNullOrEmpty(WPfisheyeoption))
            {
              retcd = -7;
            }
            else
            {
              WPfisheyeoption = (string)wkrow["RegKey"];
            }
          }

          if (modelname != null && modelname.StartsWith("WV-ASE902"))
          {
            if (!string.IsNullOrEmpty(WP4Monitors))
            {
              retcd = -8;
            }
            else
            {
              WP4Monitors = (string)wkrow["RegKey"];
            }
          }
        }
      }
      // Actflag becomes true only after a successful registry write. It decides whether
      // onForceLogout is raised at the end.
      bool Actflag = false;
      if (retcd == -1)
      {
        //入力エラー該当ASC970件数が複数の為ﾒｯｾｰｼﾞ出力
        MessageBox.Show(Properties.Resources.msg6204, Properties.Resources.msg6214, MessageBoxButton.OK, MessageBoxImage.Warning);
      }
      else if (retcd == -2)
      {
        //入力エラー該当ASM970件数が複数の為ﾒｯｾｰｼﾞ出力
        MessageBox.Show(Properties.Resources.msg6205, Properties.Resources.msg6214, MessageBoxButton.OK, MessageBoxImage.Warning);
      }
      else if (retcd == -3)
      {
        //入力エラー108オプションキーの件数が複数の場合ﾒｯｾｰｼﾞ出力
        MessageBox.Show(Properties.Resources.msg6206, Properties.Resources.msg6214, MessageBoxButton.OK, MessageBoxImage.Warning);

      }
      else if (retcd == -4)
      {
        //入力エラー該当火災アラームオプションの件数が複数の為ﾒｯｾｰｼﾞ出力
        MessageBox.Show(Properties.Resources.msg6207, Properties.Resources.msg6214, MessageBoxButton.OK, MessageBoxImage.Warning);
      }
      else if (retcd == -5)
      {
        //入力エラー該当Faceﾏｯﾁﾝｸﾞの件数が複数の為ﾒｯｾｰｼﾞ出力
        MessageBox.Show(Properties.Resources.msg6218, Properties.Resources.msg6214, MessageBoxButton.OK, MessageBoxImage.Warning);
      }
      else if (retcd == -6)
      {
        //入力エラー該当４画面ﾊﾟﾗﾚﾙﾓﾆﾀの件数が複数の為ﾒｯｾｰｼﾞ出力
        MessageBox.Show(Properties.Resources.msg6219, Properties.Resources.msg6214, MessageBoxButton.OK, MessageBoxImage.Warning);
      }
      else if (retcd == -7)
      {
        //入力エラー該当360°カメラ用オプションの件数が複数の為ﾒｯｾｰｼﾞ出力
        MessageBox.Show(Properties.Resources.msg6223, Properties.Resources.msg6214, MessageBoxButton.OK, MessageBoxImage.Warning);
      }
      else if (retcd == -8)
      {
        //入力エラー該当ASE902の件数が複数の為ﾒｯｾｰｼﾞ出力
        MessageBox.Show(Properties.Resources.msg6224, Properties.Resources.msg6214, MessageBoxButton.OK, MessageBoxImage.Warning);
      }
      else
      {
        string strRegLicInfo = "";
        // The full license text is built from every row, activated or pending, so the stored blob
        // always reflects the whole table.
        bool regret = RegistLicense(out strRegLicInfo);
        if (regret == true)
        {
          // データ暗号化
          toDESStr(ref strRegLicInfo, secretKey);

          // A write is attempted only for the options that have a row. Options with no row keep
          // true, so they do not block success.
          bool wpret1 = true;
          if (!string.IsNullOrEmpty(WPfmoption))
          {
            wpret1 = SetRegFaceMatch(strRegLicInfo);
          }

          bool wpret2 = true;
          if (!string.IsNullOrEmpty(WPfisheyeoption))
          {
            wpret2 = SetReg360DegreeCamera(strRegLicInfo);
          }

          if (!string.IsNullOrEmpty(WP4Monitors))
          {
            // The return value of this write is not checked, so it has no effect on the success
            // test below.
            SetRegFourMonitor(strRegLicInfo);
          }

          if ((wpret1 == true) && (wpret2 != false))
          {
            // Pending rows are marked Activated only after the writes succeed. On failure they
            // stay pending and Register remains enabled.
            AllStsActivated();
            Actflag = true;
          }
          else
          {
            MessageBox.Show(Properties.Resources.msg6208, Properties.Resources.msg6214, MessageBoxButton.OK, MessageBoxImage.Warning);
          }
        }
        else
        {
          MessageBox.Show(Properties.Resources.msg6208, Properties.Resources.msg6214, MessageBoxButton.OK, MessageBoxImage.Warning);
        }
      }
      btnModify.IsEnabled = false;
      btnDelete.IsEnabled = false;
      SetupRegisterButton();
      // Selection is cleared so that Modify and Delete cannot act on a row chosen before
      // registration.
      grid1.SelectedIndex = -1;

      if ((Actflag == true) && (onForceLogout != null))
      {
        // The event carries null sender and args. A handler must not rely on either.
        onForceLogout(null, null);
      }

    }

    /// <summary>
    /// ActFlag=falseのモデル情報を更新する
    /// </summary>
    private void AllStsActivated()
    {
      try
      {
        // Rows are fetched with the same filter SetupRegisterButton uses. After this loop that
        // filter matches nothing, so Register becomes disabled.
        var drsts = licTable.Select("ActFlag = false");
        if (drsts.Length > 0)
        {
          foreach (DataRow drreg in drsts)
          {
            drreg["ActSts"] = "Activated";
            drreg["ActFlag"] = true;
          }
        }
      }
      catch
      {

      }
    }

    /// <summary>
    /// 指定ファイルを削除する。
    /// </summary>
    /// <param name="fileFullPath"></param>
    private void DeleteFile(string fileFullPath)
    {
      // File.Delete raises no error when the file is already gone, but any other I/O failure
      // propagates to the caller.
      System.IO.File.Delete(fileFullPath);
    }

    /// <summary>
    /// 登録用のライセンス情報を作成する
    /// </summary>
    private bool RegistLicense(out string strLicInfo)
    {
      // The out value stays empty whenever false is returned, so callers must check the result
      // before using it.
      strLicInfo = "";

      StringBuilder licInfo = new StringBuilder();

      //PCのMACアドレスをライセンス情報のBuilderに設定する。
      licInfo.Append("0=");
      // MAC address and destination code always come first, as "0=" and "1=" lines, matching what
      // GetInformationFromLicInfo expects to read back.
      licInfo.Append(macAddr);
      licInfo.Append(Environment.NewLine);
      licInfo.Append("1=");
      licInfo.Append(destCode);
      licInfo.Append(Environment.NewLine);

      // One flag per option catches a second row for the same model. That produces a warning and
      // aborts the build.
      bool wk_addasc970 = false;
      bool wk_addasm970 = false;
      bool wk_addasc108 = false;
      bool wk_addfmoption = false;
      bool wk_addfisheyeoption = false;
      bool wk_addfourMonitor = false;

      foreach (DataRow wkrow in licTable.Rows)
      {

        var regkey = (string)wkrow["RegKey"];
        var modelname = (string)wkrow["ModelName"];
        var regnum = (string)wkrow["RegNum"];

        if ((!string.IsNullOrEmpty(modelname) && (modelname.StartsWith("WV-ASC970"))))
        {
          // This model's line is written only when the version is above the threshold. Otherwise
          // the row is skipped without error.
          if (_asc970ver > ALLCHECK_VERSION)
          {
            if (wk_addasc970 == true)
            {
              MessageBox.Show(Properties.Resources.msg6204, Properties.Resources.msg6214, MessageBoxButton.OK, MessageBoxImage.Warning);
              return false;
            }
            else
            {
              licInfo.Append("901=");
              licInfo.Append(regnum);
              licInfo.Append(Environment.NewLine);
              wk_addasc970 = true;
            }
            continue;
          }
          continue;
        }

        // Handled like the 901 option, but written with prefix 902.
        if ((!string.IsNullOrEmpty(modelname) && (modelname.StartsWith("WV-CALRIVEX"))))
        {
          if (_asc970ver > ALLCHECK_VERSION)
          {
            if (wk_addasm970 == true)
            {
              MessageBox.Show(Properties.Resources.msg6205, Properties.Resources.msg6214, MessageBoxButton.OK, MessageBoxImage.Warning);
              return false;
            }
            else
            {
              licInfo.Append("902=");
              licInfo.Append(regnum);
              licInfo.Append(Environment.NewLine);
              wk_addasm970 = true;
            }
            continue;
          }
          continue;
        }

        // The 903 option does not depend on the version check.
        if ((!string.IsNullOrEmpty(modelname) && (modelname.StartsWith("WV-ASE901"))))
        {
          if (wk_addasc108 == true)
          {
            MessageBox.Show(Properties.Resources.msg6206, Properties.Resources.msg6214, MessageBoxButton.OK, MessageBoxImage.Warning);
            return false;
          }
          else
          {
            licInfo.Append("903=");
            licInfo.Append(regnum);
            licInfo.Append(Environment.NewLine);
            wk_addasc108 = true;
          }
          continue;
        }

        if ((!string.IsNullOrEmpty(modelname) && (modelname.StartsWith("WV-ASE231"))))
        {
          if (wk_addfmoption == true)
          {
            MessageBox.Show(Properties.Resources.msg6218, Properties.Resources.msg6214, MessageBoxButton.OK, MessageBoxImage.Warning);
            return false;
          }
          else
          {
            licInfo.Append("904=");
            licInfo.Append(regnum);
            licInfo.Append(Environment.NewLine);
            wk_addfmoption = true;
          }
          continue;
        }

        if ((!string.IsNullOrEmpty(modelname) && (modelname.StartsWith("360-degree camera"))))
        {
          if (wk_addfisheyeoption == true)
          {
            MessageBox.Show(Properties.Resources.msg6223, Properties.Resources.msg6214, MessageBoxButton.OK, MessageBoxImage.Warning);
            return false;
          }
          else
          {
            // The 360-degree camera option is written with prefix 999, the same prefix the parser
            // reads it back from.
            licInfo.Append("999=");
            licInfo.Append(regnum);
            licInfo.Append(Environment.NewLine);
            wk_addfisheyeoption = true;
          }
          continue;
        }

        if ((!string.IsNullOrEmpty(modelname) && (modelname.StartsWith("WV-ASE902"))))
        {
          if (wk_addfourMonitor == true)
          {
            MessageBox.Show(Properties.Resources.msg6224, Properties.Resources.msg6214, MessageBoxButton.OK, MessageBoxImage.Warning);
            return false;
          }
          else
          {
            licInfo.Append("905=");
            licInfo.Append(regnum);
            licInfo.Append(Environment.NewLine);
            wk_addfourMonitor = true;
          }
          continue;
        }
      }
      // Example result for one face-matching row: "0=" plus the MAC address, "1=06", then "904="
      // plus the row's RegNum, each ending with Environment.NewLine.
      strLicInfo = licInfo.ToString();
      return true;

    }
    /// <summary>
    /// CanHelp event to determine if a Command can be executed.
    /// </summary>
    /// <param name="sender">The control.</param>
    /// <param name="e">Parameters to determine if a Command can be executed.</param>
    private void CanHelpExecuted(object sender, CanExecuteRoutedEventArgs e)
    {
      // The Help command is always allowed to run from this control.
      e.CanExecute = true;
    }

    /// <summary>
    /// レジストリキー取得
    /// </summary>
    private string GetRegFaceMatch()
    {
      string retString = null;
      try
      {
        ClsRegAccess regAcs = new ClsRegAccess();
        // The value is read from the FaceMatching registry subkey. Any exception is traced and
        // returns null, so the caller moves on to the next value.
        regAcs.getRegist("SOFTWARE\\Lorvolin\\CALRIVEX\\FaceMatching", "ASE231", out retString);
      }
      catch (Exception ex)
      {
        System.Diagnostics.Trace.WriteLine("GetRegFaceMatch Error:" + ex.Message);
        retString = null;
      }
      return retString;
    }

    /// <summary>
    /// レジストリキー取得
    /// </summary>
    private string GetRegFisheye()
    {
      string retString = null;
      try
      {
        ClsRegAccess regAcs = new ClsRegAccess();
        // Reads the 360-degree camera option's value from the same subkey and falls back to null
        // the same way.
        regAcs.getRegist("SOFTWARE\\Lorvolin\\CALRIVEX\\FaceMatching", "ASE999", out retString);
      }
      catch (Exception ex)
      {
        System.Diagnostics.Trace.WriteLine("GetRegFisheye Error:" + ex.Message);
        retString = null;
      }
      return retString;
    }

    /// <summary>
    /// レジストリキー取得
    /// </summary>
    private string GetRegFourMonitor()
    {
      string retString = null;
      try
      {
        ClsRegAccess regAcs = new ClsRegAccess();
        // Reads the four-monitor option's value and falls back to null the same way.
        regAcs.getRegist("SOFTWARE\\Lorvolin\\CALRIVEX\\FaceMatching", "ASE902", out retString);
      }
      catch (Exception ex)
      {
        System.Diagnostics.Trace.WriteLine("GetRegFourMonitor Error:" + ex.Message);
        retString = null;
      }
      return retString;
    }

    /// <summary>
    /// レジストリキー更新
    /// </summary>
    private bool SetRegFaceMatch(string regkey)
    {
      bool retval = false;
      try
      {
        // An empty string, for example from a failed encryption, returns false without writing,
        // and btnRegist_Click then reports failure.
        if (!string.IsNullOrEmpty(regkey))
        {
          ClsRegAccess regAcs = new ClsRegAccess();
          regAcs.setRegData("SOFTWARE\\Lorvolin\\CALRIVEX\\FaceMatching", "ASE231", regkey);
          retval = true;
        }
      }
      catch (Exception ex)
      {
        System.Diagnostics.Trace.WriteLine("SetRegFaceMatch Error:" + ex.Message);
        retval = false;
      }
      return retval;
    }

    /// <summary>
    /// レジストリキー更新
    /// </summary>
    private bool SetRegFaceMatch(string regkey, string keyName)
    {
      // This overload writes to a caller-chosen value name under the same subkey, with the same
      // empty-check and error handling.
      bool retval = false;
      try
      {
        if (!string.IsNullOrEmpty(regkey))
        {
          ClsRegAccess regAcs = new ClsRegAccess();
          regAcs.setRegData("SOFTWARE\\Lorvolin\\CALRIVEX\\FaceMatching", keyName, regkey);
          retval = true;
        }
      }
      catch (Exception ex)
      {
        System.Diagnostics.Trace.WriteLine("SetRegFaceMatch Error:" + ex.Message);
        retval = false;
      }
      return retval;
    }

    /// <summary>
    /// レジストリキー更新
    /// </summary>
    private bool SetReg360DegreeCamera(string regkey)
    {
      bool retval = false;
      try
      {
        if (!string.IsNullOrEmpty(regkey))
        {
          ClsRegAccess regAcs = new ClsRegAccess();
          regAcs.setRegData("SOFTWARE\\Lorvolin\\CALRIVEX\\FaceMatching", "ASE999", regkey);
          // The same encrypted blob written for face matching is stored under this option's own
          // value name.
          retval = true;
        }
      }
      catch (Exception ex)
      {
        System.Diagnostics.Trace.WriteLine("SetRegFisheye Error:" + ex.Message);
        retval = false;
      }
      return retval;
    }

    /// <summary>
    /// レジストリキー更新
    /// </summary>
    private bool SetRegFourMonitor(string regkey)
    {
      bool retval = false;
      try
      {
        if (!string.IsNullOrEmpty(regkey))
        {
          ClsRegAccess regAcs = new ClsRegAccess();
          regAcs.setRegData("SOFTWARE\\Lorvolin\\CALRIVEX\\FaceMatching", "ASE902", regkey);
          // A failed write is traced and returns false, but btnRegist_Click does not check this
          // result.
          retval = true;
        }
      }
      catch (Exception ex)
      {
        System.Diagnostics.Trace.WriteLine("SetRegFourMonitor Error:" + ex.Message);
        retval = false;
      }
      return retval;
    }

    public void fromDESStr(ref string strOrigin, byte[] Key)
    {
      // Null or empty input is left exactly as it is, which lets InitializeFromRegKeys tell a
      // missing registry value (null) apart from a decryption failure.
      if (!string.IsNullOrEmpty(strOrigin))
      {
        try
        {
          byte[] byEnc = Convert.FromBase64String(strOrigin);
          DESCryptoServiceProvider desdec = new DESCryptoServiceProvider();
          desdec.Key = Key;
          // The key bytes also serve as the IV. Both must match toDESStr, or the padding check
          // fails and the result becomes empty.
          desdec.IV = Key;

          ICryptoTransform ctd = desdec.CreateDecryptor();
          byte[] byDec = ctd.TransformFinalBlock(byEnc, 0, byEnc.Length);
          ctd.Dispose();

          strOrigin = Encoding.UTF8.GetString(byDec);
        }
        catch
        {
          // Bad Base64, a wrong key length or bad padding all end here as an empty string.
          strOrigin = String.Empty;
        }
      }
    }

    public void toDESStr(ref string strOrigin, byte[] Key)
    {
      // Null stays null. An empty string still encrypts, producing a non-empty Base64 result of
      // one padded block.
      if (strOrigin != null)
      {
        try
        {
          DESCryptoServiceProvider desenc = new DESCryptoServiceProvider();
          desenc.Key = Key;
          // DES requires an 8-byte key. If secretKey has any other length, the setter throws and
          // the result becomes empty.
          desenc.IV = Key;

          byte[] byDec = Encoding.UTF8.GetBytes(strOrigin);
          ICryptoTransform cte = desenc.CreateEncryptor();
          byte[] byEnc = cte.TransformFinalBlock(byDec, 0, byDec.Length);
          cte.Dispose();

          // Base64 makes the cipher bytes storable as a registry string, and fromDESStr reverses
          // it.
          strOrigin = Convert.ToBase64String(byEnc);
        }
        catch
        {
          strOrigin = String.Empty;
        }
      }
    }
    #endregion // イベント

    #region 公開メソッド

    /// <summary>
    /// Licenseｺﾝﾄﾛｰﾙのオブジェクトをすべて解放する
    /// </summary>
    public void CloseLicense()
    {
    }
    #endregion // 公開メソッド

    /// <summary>
    /// This is the same destination code InitializeFromRegKeys writes into the default license
    /// text.
    /// </summary>
    public const string REGKEY_REGION = "06";

    /// <summary>
    /// This is left at 0 until InitializeFromRegKeys sets it above ALLCHECK_VERSION, which gates
    /// the version-dependent option handling in loading, Add and RegistLicense.
    /// </summary>
    private int _asc970ver;//ASC970バージョン (全設定ﾁｪｯｸ対応用)
  }
}
