/*
 * Round-trips values through ClsRegAccess under the current user's hive, covering the
 * range-checked, unranged, string and address readers. Every test uses one value name, and xUnit
 * calls Dispose after each test, so each test starts with that value absent.
 */
using System;
using System.Linq;
using CALRIVEX.Lib.RegistryAccess;
using Microsoft.Win32;
using Xunit;

namespace CALRIVEX.Tests
{
    // The pages read and write their settings through ClsRegAccess; under Mono the registry is emulated.
    public class RegAccessTests : IDisposable
    {
        private const string Key = @"SOFTWARE\Lorvolin\CALRIVEX\System";
        private const string Name = "CtrlSetupTest_Value";
        private readonly ClsRegAccess reg = new ClsRegAccess();

        public void Dispose()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Key, true))
            {
                // With false, a missing value throws nothing, and ?. skips the call when the key
                // itself is missing.
                key?.DeleteValue(Name, false);
            }
        }

        [Fact]
        public void StoredNumberComesBackWithinRange()
        {
            reg.setRegData(Key, Name, 15);
            // Here 30 is the default and 5..30 the range, going by the theory's cases; 15 lies
            // inside it and comes back as stored.
            Assert.Equal(15, reg.getRegData(Key, Name, 30, 5, 30));
        }

        [Theory]
        [InlineData(null)]   // absent
        [InlineData(4)]      // below min
        [InlineData(31)]     // above max
        [InlineData("abc")]  // not a number
        public void AbsentOutOfRangeOrNotNumberGivesDefault(object stored)
        {
            // For null nothing is written, so the value stays absent; 4 and 31 sit just outside
            // 5..30.
            if (stored is int) reg.setRegData(Key, Name, (int)stored);
            if (stored is string) reg.setRegData(Key, Name, (string)stored);
            Assert.Equal(30, reg.getRegData(Key, Name, 30, 5, 30));
        }

        [Fact]
        public void GetRegDataPosHasNoRange()
        {
            // Nothing is stored yet, so the default comes back.
            Assert.Equal(ClsRegAccess.Recommended_Res_Width, reg.getRegDataPos(Key, Name, ClsRegAccess.Recommended_Res_Width));
            reg.setRegData(Key, Name, ClsRegAccess.Fix_16_9_Res_Width);
            // With no range argument, the stored Fix_16_9_Res_Width is expected to read back as
            // 854.
            Assert.Equal(854, reg.getRegDataPos(Key, Name, ClsRegAccess.Recommended_Res_Width));
        }

        [Fact]
        public void KeyStartingWithBackslashIsUnderCalrivex()
        {
            // The test expects a leading backslash to write under the same parent as Key, so 2 is
            // read back instead of the default 1.
            reg.setRegData(@"\System", Name, 2);
            Assert.Equal(2, reg.getRegData(Key, Name, 1, 0, 4));
        }

        [Fact]
        public void StringComesBackAndAbsentIsNull()
        {
            string value;
            // An absent value gives null here but "" from getRegIpData.
            reg.getRegist(Key, Name, out value);
            Assert.Null(value);
            Assert.Equal("", reg.getRegIpData(Key, Name));

            reg.setRegData(Key, Name, "encrypted licence text");
            reg.getRegist(Key, Name, out value);
            Assert.Equal("encrypted licence text", value);
        }

        [Fact]
        public void ServerAddressComesBack()
        {
            reg.setRegData(Key, Name, "127.0.0.1");
            Assert.Equal("127.0.0.1", reg.getRegIpData(Key, Name));
        }

        [Fact]
        public void H264FallbackWidthsHaveALabel()
        {
            // UsrPerformanceCtrl falls back to 0 and 640 and selects the label that maps to the width.
            var labels = ClsRegAccess.SupposedResolutions.Where(p => p.Key != "MIN" && p.Key != "MAX").ToList();
            // 0 and 640 must each have a label, and every label must lie between the MIN and MAX
            // entries, which are left out of the labels.
            Assert.Contains(labels, p => p.Value == 0);
            Assert.Contains(labels, p => p.Value == 640);
            Assert.All(labels, p => Assert.InRange(p.Value, ClsRegAccess.SupposedResolutions["MIN"], ClsRegAccess.SupposedResolutions["MAX"]));
        }
    }
}
