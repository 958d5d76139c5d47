// LicenceKeyManage: MPR ID and registration-key handling for UsrFaceCtrl, UsrLicenseCtrl and
// MiddleItemReleaseKey.
// The maker's registration-key scheme is not part of this project. GetCheckRegistKeyInfo,
// CheckRegistKeyIntegrity and GetRegistKeyFromRegistrationNo therefore refuse every key: they
// return false and leave their ref arguments alone, so the licence check stays in force.
using System;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;

namespace CALRIVEX.control.GUI.Setup
{
    /// <summary>
    /// ライセンスキー管理
    /// </summary>
    public class LicenceKeyManage
    {
        /// <summary>唯一のインスタンス</summary>
        public static LicenceKeyManage Instance { get; } = new LicenceKeyManage();

        /// <summary>MPR ID (MACアドレス+宛先コードを4桁ずつ'-'で区切ったもの)</summary>
        public string MPRIDInfo { get; private set; }

        /// <summary>
        /// ""なら最初に動作中のループバック以外のNICのMACアドレス(12桁16進大文字)、
        /// アドレス指定ならこのPCのNICがそのアドレスを持つ場合にそのアドレス。ない場合は""
        /// </summary>
        public string GetMyPCMACAddress(string macAddress)
        {
            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                string address = nic.GetPhysicalAddress().ToString();
                if (string.IsNullOrEmpty(macAddress)
                    ? nic.OperationalStatus == OperationalStatus.Up && nic.NetworkInterfaceType != NetworkInterfaceType.Loopback && address.Length == 12
                    : address.Equals(macAddress, StringComparison.OrdinalIgnoreCase))
                {
                    return address;
                }
            }
            return "";
        }

        /// <summary>
        /// MACアドレス(12桁16進)と宛先コード(2桁)からMPR IDを作成する
        /// </summary>
        public bool CreateMPRIDInfo(string macAddress, string destCode)
        {
            string id = macAddress + destCode;
            if (!Regex.IsMatch(macAddress + ":" + destCode, @"^[0-9A-Fa-f]{12}:[0-9]{2}\z"))
            {
                return false;
            }
            MPRIDInfo = id.Substring(0, 4) + "-" + id.Substring(4, 4) + "-" + id.Substring(8, 4) + "-" + id.Substring(12);
            return true;
        }

        /// <summary>登録キーの情報取得 (キー方式なし: 常に false)</summary>
        public bool GetCheckRegistKeyInfo(string registKey, ref string registrationNo, ref string registDate, ref string modelName, ref string macAddress)
        {
            return false;
        }

        /// <summary>登録キーの整合性チェック (キー方式なし: 常に false)</summary>
        public bool CheckRegistKeyIntegrity(string registDate, string macAddress, ref bool onlyFireAlarm, ref int registDays, ref string modelName, ref bool needMacAddress)
        {
            return false;
        }

        /// <summary>登録番号から登録キーを復元 (キー方式なし: 常に false)</summary>
        public bool GetRegistKeyFromRegistrationNo(string registrationNo, ref string registKey)
        {
            return false;
        }
    }
}
