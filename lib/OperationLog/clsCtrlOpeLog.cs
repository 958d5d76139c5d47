/*
 * Appends one comma-separated line per setup operation to a per-day text file in an OperationLog
 * folder beside the application. Each nested page class pairs an OpeType enum with a Write method.
 * Write passes the page name, the enum member's name and a flag to AppendLine. AppendLine creates
 * the folder when needed and picks the file name from today's date.
 */
using System;
using System.IO;
using System.Text;

namespace CALRIVEX.Lib.OperationLog
{
    /// <summary>
    /// 操作ログ: 1操作を1行、アプリケーションフォルダの OperationLog\OpeLog_yyyyMMdd.txt に追記する
    /// </summary>
    public static class clsCtrlOpeLog
    {
        private static void AppendLine(string page, string operation, bool flag)
        {
            // Read once so the file name and the timestamp inside the line always come from the
            // same moment, even across midnight.
            DateTime now = DateTime.Now;
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "OperationLog");
            // CreateDirectory does nothing when the folder already exists, so it can run on every
            // write.
            Directory.CreateDirectory(dir);
            // Fields are timestamp, the fixed word Setup, page, operation name and the flag
            // printed as True or False; values are not quoted.
            File.AppendAllText(Path.Combine(dir, "OpeLog_" + now.ToString("yyyyMMdd") + ".txt"),
                string.Join(",", now.ToString("yyyy/MM/dd HH:mm:ss"), "Setup", page, operation, flag) + Environment.NewLine,
                Encoding.UTF8);
        }

        /// <summary>セットアップ画面の操作</summary>
        public static class Setup
        {
            public static class Map
            {
                public enum OpeType { 表示 }
                public static void Write(OpeType ope, bool flag) { AppendLine("Map", ope.ToString(), flag); }
            }

            public static class Alarm
            {
                public enum OpeType { MapDispSet, BuzzerSet }
                /// <summary>
                /// ope.ToString() logs the member name, so renaming an OpeType member changes the
                /// text written to the log.
                /// </summary>
                public static void Write(OpeType ope, bool flag) { AppendLine("Alarm", ope.ToString(), flag); }
            }

            public static class Monitor
            {
                public enum OpeType { ImageSize, BorderColor, FitModeMenu, PrivacyMask, SmoothFastPlayback, UseAsDecoder }
                public static void Write(OpeType ope, bool flag) { AppendLine("Monitor", ope.ToString(), flag); }
            }

            public static class Performance
            {
                public enum OpeType { NetTransmitStreamChange, NetTransmitRateChange }
                public static void Write(OpeType ope, bool flag) { AppendLine("Performance", ope.ToString(), flag); }
            }

            public static class Disarmed
            {
                public enum OpeType { Save }
                public static void Write(OpeType ope, bool flag) { AppendLine("Disarmed", ope.ToString(), flag); }
            }

            public static class System
            {
                public enum OpeType { SYSTEM_Change_Tree_Display, SYSTEM_Day_Format, SYSTEM_Time_Format, SYSTEM_Language, SYSTEM_Monitor_Screen, SYSTEM_Downloads_Time }
                /// <summary>
                /// System operations take no flag, and False is written in its place.
                /// </summary>
                public static void Write(OpeType ope) { AppendLine("System", ope.ToString(), false); }
            }
        }
    }
}
