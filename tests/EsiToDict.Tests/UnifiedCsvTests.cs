/*
 * Exercises the unified CSV path: rebuilding a dict from an edited exported CSV, converting a dict
 * to a detail CSV, probing PDO capacity, round-tripping the demo data, refusing malformed headers,
 * and the operations used to read alarm registers.
 */
using EsiToDict.P5xDictLibs;
using EsiToDict.UnifiedDataLayer;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Xunit;
using static EsiToDict.Tests.TempFolder;

namespace EsiToDict.Tests
{
    public class UnifiedCsvTests : TempFolder
    {
        private const string Dict = "Dual_Axis_Drive_7DD_50000002.dict";

        [Fact]
        public void BuildsTheDictFromAnEditedUnifiedCsv()
        {
            RunMain(EsiFile, "0x50000002");
            // Empties one axis 1 RxPDO row behind a blank line and adds 0x1001 as a third alarm
            // register; the detail checks then look for both registers and for the dropped entry
            // being gone.
            var csv = File.ReadAllLines(Output(Dict + ".unified.csv"))
                .Select(x => x.StartsWith("0x1C12,0x1610,0x68FF0020") ? "\n0x1C12,0x1610" : x)
                .Select(x => x.StartsWith("ReadAlarmRegistor,") ? x + ",0x1001" : x);
            File.WriteAllLines("edited.csv", csv);
            // Deleting the dict ensures the formUnifiedCsv run writes it anew.
            File.Delete(Output(Dict));

            RunMain("formUnifiedCsv", "edited.csv");

            var detail = File.ReadAllText(Output(Dict + ".detail.csv"));
            Assert.Contains("2,read alarm,0x2,Read Sdo,0x683F,", detail);
            Assert.Contains("2,read alarm,0x2,Read Sdo,0x1001,", detail);
            Assert.Contains("0x687A0020", detail);
            Assert.DoesNotContain("0x68FF0020", detail);
        }

        [Fact]
        public void WritesTheDetailCsvOfAnExistingDict()
        {
            RunMain(EsiFile, "0x50000002");

            RunMain("test", "ConverDictToDetailCsv", Output(Dict));

            // Each config element of the dict gives one row, plus two more rows; row index 2 must
            // be the first connect write.
            int configs = File.ReadAllText(Output(Dict)).Split("<config>").Length - 1;
            var rows = File.ReadAllLines(Output(Dict + ".csv"));
            Assert.Equal(configs + 2, rows.Length);
            Assert.Equal("0,connect,0x1,Write Sdo,0x1C12,0x0,0x1,0x0,0x0,", rows[2]);
        }

        [Fact]
        public void DetectsPdoCapacityAndDefaultObjectsOfADevice()
        {
            string printed = RunMain("test", "TestDetectPDOCaption", EsiFile, "0x50000001");

            Assert.Contains("RX:4 TX:6", printed);
            Assert.Contains("存在Tx 0x603F.00 Error code", printed);
            Assert.Contains("缺失Rx 0x607A.00 Target position", printed);
        }

        [Fact]
        public void RoundTripsTheDemoUnifiedCsv()
        {
            RunMain("test", "TestUnifiedDataWriteRead");

            Assert.Contains("ReadAlarmRegistor,0x603F", File.ReadAllLines("UnifiedDataDemo.CSV"));
            // The demo file and the file written back must hold the same text.
            Assert.Equal(File.ReadAllText("UnifiedDataDemo.CSV"), File.ReadAllText("test.csv"));
        }

        [Fact]
        public void RefusesAUnifiedCsvWithoutNameHexIdsOrPdoArr()
        {
            string good = "DeviceName,Drive\nVenderId,0x7DD\nProductCode,0x50000001\nPdoArr,\n0x1C12,0x1600,0x60400010,Controlword\n";
            // Each bad variant breaks one rule: a misnamed DeviceName key, a decimal vendor id
            // instead of 0x hex, and a missing PdoArr line.
            foreach (var bad in new[] { good.Replace("DeviceName,", "Device,"), good.Replace("0x7DD", "2013"), good.Replace("PdoArr,", "") })
            {
                File.WriteAllText("bad.csv", bad);
                Assert.Throws<EsiToDictException>(() => UnifiedDataAdapter.ReadUnifiedDataCsv("bad.csv"));
            }
        }

        [Fact]
        public void ReadsAnEmptyAlarmRegisterAsEmpty()
        {
            // An empty cell between registers reads as EMPTY_UINT in its place, and an absent
            // VenderId line gives EMPTY_UINT too.
            File.WriteAllText("alarm.csv", "DeviceName,Drive\nReadAlarmRegistor,0x603F,,0x683F\nPdoArr,\n");

            var data = UnifiedDataAdapter.ReadUnifiedDataCsv("alarm.csv");

            Assert.Equal(new[] { 0x603Fu, UnifiedDataSet.EMPTY_UINT, 0x683Fu }, data.AlarmRegArr);
            Assert.Equal(UnifiedDataSet.EMPTY_UINT, data.VenderId);
        }

        /// <summary>
        /// Builds a dict in memory from a name and registers, parses its XML, and lists the
        /// operations of event 2; code 0x2 gets its register appended, so 0x603F shows as
        /// 0x2:0x603F.
        /// </summary>
        private static List<string> ReadAlarmOperations(params uint[] registers)
        {
            var creator = new P5xDictCreator(new UnifiedDataSet { DeviceName = "Drive", AlarmRegArr = registers.ToList() });
            creator.SetOutputFolder("cfg");
            creator.OutputToDict(false, out string xml);
            var dict = (DictFileForXml)new XmlSerializer(typeof(DictFileForXml)).Deserialize(new StringReader(xml));
            var alarm = dict.EventArr.SingleOrDefault(x => x.Id.value == 2);
            return alarm?.ConfigArr.Select(c => c.SegArr[0].value + (c.SegArr[0].value == "0x2" ? ":" + c.SegArr[1].value : "")).ToList();
        }

        [Fact]
        public void ReadsOneAlarmRegisterDirectlyAndSeveralThroughJumps()
        {
            // No registers gives no event 2; one register is a read then 0x1001; two are framed by
            // 0x1002, with 0x100B and 0x100C before each read.
            Assert.Null(ReadAlarmOperations());
            Assert.Equal(new[] { "0x2:0x603F", "0x1001" }, ReadAlarmOperations(0x603F));
            Assert.Equal(new[] { "0x1002", "0x100B", "0x100C", "0x2:0x603F", "0x100B", "0x100C", "0x2:0x683F", "0x1002" },
                ReadAlarmOperations(0x603F, 0x683F));
        }
    }
}
