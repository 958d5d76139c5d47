/*
 * Checks the shared LicenceKeyManage instance in three ways: finding this machine's network
 * address, formatting the MPR ID, and refusing every registration key. All tests use the one
 * singleton, so MPRIDInfo keeps its value from one call to the next.
 */
using CALRIVEX.control.GUI.Setup;
using Xunit;

namespace CALRIVEX.Tests
{
    public class LicenceKeyManageTests
    {
        private readonly LicenceKeyManage licence = LicenceKeyManage.Instance;

        [Fact]
        public void ThisPCsAddressIsFoundAndFoundAgain()
        {
            // An empty argument takes the first running, non-loopback NIC with a 12-character
            // address, so the test needs such a NIC on the machine.
            string mac = licence.GetMyPCMACAddress("");
            Assert.Matches("^[0-9A-F]{12}$", mac);
            // Matching is case-insensitive, and the NIC's own uppercase form is returned.
            Assert.Equal(mac, licence.GetMyPCMACAddress(mac.ToLower()));
            // This passes only while no NIC on the machine has this address.
            Assert.Equal("", licence.GetMyPCMACAddress("0123456789AB"));
        }

        [Fact]
        public void MPRIDIsTheAddressAndDestinationInGroupsOfFour()
        {
            // The 12 hex digits plus "06" make 14 characters, split 4, 4, 4 and the rest:
            // 02FC-0000-0001-06.
            Assert.True(licence.CreateMPRIDInfo("02FC00000001", "06"));
            Assert.Equal("02FC-0000-0001-06", licence.MPRIDInfo);

            // Eleven hex digits, a one-digit code and a non-hex "G" each fail the pattern, and a
            // failure leaves the earlier MPRIDInfo in place.
            Assert.False(licence.CreateMPRIDInfo("02FC0000001", "06"));
            Assert.False(licence.CreateMPRIDInfo("02FC00000001", "6"));
            Assert.False(licence.CreateMPRIDInfo("02FC0000000G", "06"));
            Assert.Equal("02FC-0000-0001-06", licence.MPRIDInfo);
        }

        [Fact]
        public void EveryKeyIsRefused()
        {
            // No key scheme ships with the project: the licence check refuses every key.
            string regNo = "", date = "", model = "", mac = "", key = "";
            bool onlyFire = false, needMac = false;
            int days = 0;

            Assert.False(licence.GetCheckRegistKeyInfo("1234567812345678", ref regNo, ref date, ref model, ref mac));
            Assert.False(licence.CheckRegistKeyIntegrity(date, mac, ref onlyFire, ref days, ref model, ref needMac));
            Assert.False(licence.GetRegistKeyFromRegistrationNo("1234567812345678", ref key));
            // The ref arguments are never written, so the joined text stays empty.
            Assert.Equal("", regNo + date + model + mac + key);
        }
    }
}
