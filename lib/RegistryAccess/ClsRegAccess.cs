/*
 * Reads and writes values under HKEY_CURRENT_USER, where keys beginning with a backslash are
 * placed beneath a fixed base key. Integer reads fetch the raw text through getRegist, parse it
 * and optionally range-check it, returning a default on failure. Writes create the key when it is
 * missing and store either a DWORD or a string. Resolution widths are also published as constants
 * and as a name-to-width table.
 */
using System.Collections.Generic;
using Microsoft.Win32;

namespace CALRIVEX.Lib.RegistryAccess
{
    /// <summary>
    /// 共通レジストリアクセスクラス (HKEY_CURRENT_USER)
    /// </summary>
    public class ClsRegAccess
    {
        /// <summary>"\"で始まるキーの基点</summary>
        private const string BASE_KEY = @"SOFTWARE\Lorvolin\CALRIVEX";

        /// <summary>推奨解像度の横幅</summary>
        public const int Recommended_Res_Width = 640;

        /// <summary>16:9固定時の横幅</summary>
        public const int Fix_16_9_Res_Width = 854;

        /// <summary>H.264解像度の表示名と横幅 ("MIN"/"MAX"は範囲)</summary>
        public static Dictionary<string, int> SupposedResolutions = new Dictionary<string, int>
        {
            { "Camera setting", 0 },
            { "320x180", 320 },
            { "640x360", 640 },
            { "1280x720", 1280 },
            { "1920x1080", 1920 },
            { "MIN", 0 },
            { "MAX", 1920 },
        };

        private static string FullKey(string key)
        {
            // A key starting with a backslash is appended to the base key; any other key is used
            // as given relative to HKEY_CURRENT_USER.
            return key.StartsWith(@"\") ? BASE_KEY + key : key;
        }

        /// <summary>
        /// 数値を取得する。値がない、数値でない、min～maxの範囲外の場合はdef
        /// </summary>
        public int getRegData(string key, string name, int def, int min, int max)
        {
            int value = getRegDataPos(key, name, def);
            // Example: def 5, min 1, max 10 and a stored "12" give 5; a missing value also gives
            // def, even when def lies outside min..max.
            return (value < min || max < value) ? def : value;
        }

        /// <summary>
        /// 数値を取得する（範囲チェックなし）。値がない、数値でない場合はdef
        /// </summary>
        public int getRegDataPos(string key, string name, int def)
        {
            string value;
            int result;
            getRegist(key, name, out value);
            // A missing key or value leaves value null, TryParse fails and def is returned; a
            // DWORD arrives as decimal text and parses.
            return int.TryParse(value, out result) ? result : def;
        }

        /// <summary>
        /// 文字列を取得する。値がない場合はnull
        /// </summary>
        public void getRegist(string key, string name, out string value)
        {
            // OpenSubKey opens read-only and returns null for an absent key, hence the
            // null-conditional chain; the key is disposed after the single read.
            using (RegistryKey regKey = Registry.CurrentUser.OpenSubKey(FullKey(key)))
            {
                value = regKey?.GetValue(name)?.ToString();
            }
        }

        /// <summary>
        /// サーバーアドレスを取得する。値がない場合は""
        /// </summary>
        public string getRegIpData(string key, string name)
        {
            string value;
            getRegist(key, name, out value);
            // Turns a missing value into an empty string so callers never get null.
            return value ?? "";
        }

        /// <summary>
        /// 数値(DWORD)を書き込む。キーがなければ作成する
        /// </summary>
        public void setRegData(string key, string name, int value)
        {
            setValue(key, name, value, RegistryValueKind.DWord);
        }

        /// <summary>
        /// 文字列を書き込む。キーがなければ作成する
        /// </summary>
        public void setRegData(string key, string name, string value)
        {
            setValue(key, name, value, RegistryValueKind.String);
        }

        private void setValue(string key, string name, object value, RegistryValueKind kind)
        {
            // CreateSubKey opens the key for writing, creating it and any missing parent keys
            // first.
            using (RegistryKey regKey = Registry.CurrentUser.CreateSubKey(FullKey(key)))
            {
                regKey.SetValue(name, value, kind);
            }
        }
    }
}
