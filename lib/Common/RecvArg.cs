/*
 * Event arguments that pass a message string, a list of messages or a list of alarms from a
 * control to its handler.
 */
using System;
using System.Collections.Generic;
using CALRIVEX.Lib.Alarm;

namespace CALRIVEX.Lib.Common
{
    /// <summary>
    /// 設定名などのメッセージを通知するイベント引数
    /// </summary>
    public class RecvArg : EventArgs
    {
        /// <summary>メッセージ</summary>
        public string MyMes { get; set; }

        /// <summary>まとめて通知するメッセージ</summary>
        public List<string> MyMesList { get; } = new List<string>();

        public RecvArg()
        {
        }

        /// <summary>
        /// The EventArgs argument is not used; only mes is stored, and MyMesList starts empty.
        /// </summary>
        public RecvArg(EventArgs e, string mes)
        {
            MyMes = mes;
        }

        public void AddMessage(string mes)
        {
            MyMesList.Add(mes);
        }
    }

    /// <summary>
    /// アラーム一覧を通知するイベント引数
    /// </summary>
    public class RecvStructArg : EventArgs
    {
        /// <summary>アラーム一覧</summary>
        public List<AlarmData> MyAlarmList { get; }

        /// <summary>
        /// The list reference is stored, not copied, so the handler sees the caller's live list; e
        /// is not used.
        /// </summary>
        public RecvStructArg(EventArgs e, List<AlarmData> list)
        {
            MyAlarmList = list;
        }
    }
}
