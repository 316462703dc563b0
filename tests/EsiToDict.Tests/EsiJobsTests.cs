/*
 * Runs the whole program and the library on the copied test ESI. Each test checks which dict, CSV
 * and INI files appear in the output folder for a full export, a single-product export, help
 * requests, and a library call that writes a dict without registering it.
 */
using System.IO;
using System.Linq;
using Xunit;
using static EsiToDict.Tests.TempFolder;

namespace EsiToDict.Tests
{
    public class EsiJobsTests : TempFolder
    {
        /// <summary>
        /// Dict file names written for the one-axis and the two-axis device of the test ESI.
        /// </summary>
        private const string OneAxis = "EP5E_Test_7DD_50000001.dict";
        private const string TwoAxes = "Dual_Axis_Drive_7DD_50000002.dict";

        [Fact]
        public void ExportsEveryDeviceOfAnEsi()
        {
            string printed = RunMain(EsiFile);

            // The run prints each object in Cia402Object.ToString form; this is the RxPDO mapping
            // object, read as fixed.
            Assert.Contains("0x1600 RxPDO Map Type:DT1600 BitSize:144 IsPdoFixed:True", printed);
            foreach (var dict in new[] { OneAxis, TwoAxes })
            {
                Assert.True(File.Exists(Output(dict)));
                Assert.True(File.Exists(Output(dict + ".unified.csv")));
                Assert.True(File.Exists(Output(dict + ".detail.csv")));
            }
            var ini = File.ReadAllLines(Output("BusServoConfig.ini"));
            Assert.Contains("[EP5E_Test_7DD_50000001]", ini);
            Assert.Contains("[Dual_Axis_Drive_7DD_50000002]", ini);
            Assert.Contains("Dict=" + TwoAxes, ini);
        }

        [Fact]
        public void ExportsOneDeviceByProductCodeWithItsAxes()
        {
            // Only the device with this product code is exported, so the one-axis dict must be
            // absent and the INI holds a single section.
            RunMain(EsiFile, "0x50000002");

            Assert.False(File.Exists(Output(OneAxis)));
            var csv = File.ReadAllLines(Output(TwoAxes + ".unified.csv"));
            // Axis 1's alarm register lies 0x800 above axis 0's, the spacing Cia402PdoInfo uses,
            // and 0x1610 and 0x1A10 are axis 1's mapping objects.
            Assert.Contains("ReadAlarmRegistor,0x603F,0x683F", csv);
            Assert.StartsWith("0x1C12,0x1600,0x60400010,", csv.First(x => x.StartsWith("0x1C12,0x1600,")));
            Assert.StartsWith("0x1C12,0x1610,0x68400010,", csv.First(x => x.StartsWith("0x1C12,0x1610,")));
            Assert.StartsWith("0x1C13,0x1A10,0x683F0010,", csv.First(x => x.StartsWith("0x1C13,0x1A10,")));
            var ini = File.ReadAllLines(Output("BusServoConfig.ini"));
            Assert.Equal(new[] { "[Dual_Axis_Drive_7DD_50000002]" }, ini.Where(x => x.StartsWith("[")));
        }

        [Fact]
        public void PrintsHelpForHelpWordsNoArgumentsAndThreeOrMore()
        {
            // Help words, no arguments and three arguments all print the usage text, and none of
            // them may create the output folder.
            foreach (var args in new[] { new[] { "help" }, new[] { "/?" }, new[] { "-h" }, new string[0], new[] { EsiFile, "0x50000001", "x" } })
            {
                Assert.Contains("formUnifiedCsv", RunMain(args));
            }
            Assert.False(Directory.Exists(OutputFolder));
        }

        [Fact]
        public void LibraryWritesADictWithoutRegisteringIt()
        {
            var reader = new EsiReader();
            reader.LoadEsi(EsiFile);
            var info = reader.GetDeviceInfoArr().First();
            var creator = new P5xDictCreator(UnifiedDataAdapter.BuildByEsiDeviceInfo(info, LambdaDefaultSupportedPdo.Tx, LambdaDefaultSupportedPdo.Rx));
            creator.SetOutputFolder("cfg");

            // With false the dict is written into cfg and its XML returned, but no INI appears
            // until the call with true.
            Assert.True(creator.OutputToDict(false, out string xml));
            Assert.Equal(xml, File.ReadAllText(creator.GetDictFullPath()));
            Assert.Contains("<value>0x60400010</value>", xml);
            Assert.False(P5xDictCreator.IsIniExists("cfg"));

            Assert.True(creator.OutputToDict(true, out xml));
            Assert.True(P5xDictCreator.IsIniExists("cfg"));
        }
    }
}
