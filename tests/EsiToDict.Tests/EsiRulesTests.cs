/*
 * Checks the ESI reader's rules: per-axis PDO space and capacities, number parsing, dropping
 * objects of undefined type, refusing a repeated device type, and keeping one INI section per
 * device. Load can first overwrite the copied ESI with edited text.
 */
using EsiToDict.Cia402Libs;
using System.IO;
using System.Linq;
using Xunit;
using static EsiToDict.Cia402Libs.Cia402PdoInfo.EnumCobjKind;
using static EsiToDict.Tests.TempFolder;

namespace EsiToDict.Tests
{
    public class EsiRulesTests : TempFolder
    {
        private static EsiReader Load(string esiText = null)
        {
            // The edit lasts only for this test, since each test gets a fresh temp folder with a
            // new copy.
            if (esiText != null)
                File.WriteAllText(EsiFile, esiText);
            var reader = new EsiReader();
            reader.LoadEsi(EsiFile);
            return reader;
        }

        [Fact]
        public void SplitsPdoSpacePerAxisAndCountsCapacities()
        {
            var devices = Load().GetDeviceInfoArr();
            var oneAxis = devices[0];
            var twoAxes = devices[1];

            Assert.Equal(1, oneAxis.CountOfAxis);
            // Cia402PdoInfo counts a sync manager's capacity as (BitSize − 16) / 16; a BitSize of
            // 80, for example, gives (80 − 16) / 16 = 4.
            Assert.Equal(4, oneAxis.GetCapacityOfRxPdo());
            Assert.Equal(6, oneAxis.GetCapacityOfTxPdo());

            Assert.Equal(2, twoAxes.CountOfAxis);
            // Axis 1's mapping objects sit 0x10 above axis 0's, and Tx entries come before Rx.
            var space = twoAxes.GetPdoSpace().Select(x => (x.MapKind, x.AxisId, x.syncManager.Index, x.mappingObject.Index));
            Assert.Equal(new[] {
                (TxPdo, 0, 0x1C13u, 0x1A00u), (TxPdo, 1, 0x1C13u, 0x1A10u),
                (RxPdo, 0, 0x1C12u, 0x1600u), (RxPdo, 1, 0x1C12u, 0x1610u) }, space);
        }

        [Fact]
        public void ReadsEsiHexCommandLineHexAndDecimalNumbers()
        {
            Assert.Equal(0x1C12u, Cia402Helper.RawNum2Uint("#x1C12"));
            Assert.Equal(0x50000001u, Cia402Helper.RawNum2Uint("0x50000001"));
            Assert.Equal(16u, Cia402Helper.RawNum2Uint("16"));
            Assert.Equal(0u, Cia402Helper.RawNum2Uint(null));
        }

        [Fact]
        public void DropsAnObjectOfUndefinedTypeWithAWarning()
        {
            // Renaming SINT leaves the object of that type with an unknown type; the reader drops
            // it, keeps its neighbours, and names both index and type in LastWarning.
            var reader = Load(File.ReadAllText(EsiFile).Replace("<Type>SINT</Type>", "<Type>XINT</Type>"));

            var oneAxis = reader.GetDeviceInfoArr()[0];

            Assert.False(oneAxis.IsExistObject(0x6060));
            Assert.True(oneAxis.IsExistObject(0x6064));
            Assert.Contains("<0x6060>", reader.LastWarning);
            Assert.Contains("<XINT>", reader.LastWarning);
        }

        [Fact]
        public void RefusesADeviceTypeThatAppearsTwice()
        {
            // Giving the second device the first one's type text makes the device list throw,
            // naming the repeated type.
            var reader = Load(File.ReadAllText(EsiFile).Replace(">Dual Axis Drive</Type>", ">EP5E Test</Type>"));

            var error = Assert.Throws<DeviceTypeDuplicationException>(() => reader.GetDeviceInfoArr());
            Assert.Equal("EP5E Test", error.DeviceType);
        }

        [Fact]
        public void RegisteringADeviceAgainKeepsOneSection()
        {
            // Registering the one-axis device again replaces its section, so two distinct sections
            // remain.
            RunMain(EsiFile);
            RunMain(EsiFile, "0x50000001");

            var sections = File.ReadAllLines(Output("BusServoConfig.ini")).Where(x => x.StartsWith("[")).ToList();
            Assert.Equal(2, sections.Count);
            Assert.Equal(2, sections.Distinct().Count());
            Assert.Contains("[Dual_Axis_Drive_7DD_50000002]", sections);
        }
    }
}
