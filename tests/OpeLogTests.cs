/*
 * Writes two operation-log entries and checks that they are the last two lines of today's UTF-8
 * log, in the order they were written.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using CALRIVEX.Lib.OperationLog;
using Xunit;

namespace CALRIVEX.Tests
{
    public class OpeLogTests
    {
        [Fact]
        public void WriteAppendsALineToTodaysFile()
        {
            // The file sits under the application base directory, named by the current date as
            // yyyyMMdd.
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "OperationLog",
                "OpeLog_" + DateTime.Now.ToString("yyyyMMdd") + ".txt");

            clsCtrlOpeLog.Setup.Map.Write(clsCtrlOpeLog.Setup.Map.OpeType.表示, false);
            clsCtrlOpeLog.Setup.System.Write(clsCtrlOpeLog.Setup.System.OpeType.SYSTEM_Language);

            // Reversing puts the later System entry at last[0] and the Map entry at last[1].
            string[] last = File.ReadAllLines(file, Encoding.UTF8).Reverse().Take(2).ToArray();
            Assert.EndsWith(",Setup,System,SYSTEM_Language,False", last[0]);
            Assert.EndsWith(",Setup,Map,表示,False", last[1]);
        }
    }
}
