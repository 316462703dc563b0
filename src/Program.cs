/*
 * Command-line entry point that chooses a source for dict generation from its arguments: every
 * device in an ESI file, one device chosen by product code, or a unified-data CSV, plus a "test"
 * branch for fixed runs. Each generating path builds a UnifiedDataSet and hands it to
 * P5xDictCreator with the output folder .\BusServoConfig\ under the working directory. It then
 * writes and registers the dict and writes both CSVs. LambdaDefaultSupportedPdo supplies the
 * default CiA 402 objects used to build the set from an ESI device, and PdoSpaceItem holds one
 * SyncManager object and mapping object with its axis.
 */
using EsiToDict.UnifiedDataLayer;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EsiToDict
{
    public static class Program
    {
        public const string VERSION = "2.0.0.0";

        /// <summary>
        /// The checks run in an order that matters. "test" with a second argument dispatches and
        /// returns, even for unknown names. A single help switch prints help before the
        /// one-argument case treats anything else as an ESI path. Two arguments starting with
        /// formUnifiedCsv (in any case) are taken before the generic two-argument case, which reads
        /// the second argument as a product code. Any other argument count prints help.
        /// </summary>
        public static void Main(string[] args)
        {
            if (args.Length > 1 && args[0] == "test")
            {
                switch (args[1])
                {
                    case "test1":
                        Test1();
                        break;
                    case "test2":
                        Test2();
                        break;
                    case "test3":
                        Test3();
                        break;
                    case "ConverDictToDetailCsv":
                        // These cases expect a dict or ESI path in args[2]; TestDetectPDOCaption
                        // also expects a product code in args[3].
                        ConverDictToDetailCsv(args[2]);
                        break;
                    case "TestDetectPDOCaption":
                        TestDetectPDOCaption(args[2], args[3]);
                        break;
                    case "TestUnifiedDataWriteRead":
                        TestUnifiedDataWriteRead();
                        break;
                    default:
                        break;
                }
                return;
            }

            if (args.Length == 1)
            {
                if (args[0] == "help" || args[0] == "/?" || args[0] == "-h")
                {
                    PrintHelp();
                    return;
                }
            }

            if (args.Length == 1)
            {
                CreateFromCmdline(args[0]);
                return;
            }

            if (args.Length == 2 && args[0].ToLower() == "formUnifiedCsv".ToLower())
            {
                CreateFromUnifiedDataCsv(args[1]);
                return;
            }

            if (args.Length == 2)
            {
                // The product code text is converted by Cia402Helper.RawNum2Uint; the help text
                // shows the 0x-prefixed form, such as 0x50000001.
                CreateFromCmdline(args[0], Cia402Libs.Cia402Helper.RawNum2Uint(args[1]));
                return;
            }

            PrintHelp();
        }

        private static void PrintHelp()
        {
            // Only the executable's file name, without its folder, is shown in each example line.
            string execName = new System.IO.FileInfo(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName).Name;

            Console.WriteLine("Example:");
            Console.WriteLine("  导出Evletia_EP5E_EC.xml所有的Device, 并注册到Ini");
            Console.WriteLine("  .\\" + execName + " E:\\ESI\\Evletia_EP5E_EC.xml");
            Console.WriteLine();
            Console.WriteLine("  导出Evletia_EP5E_EC.xml中ProductCode为 0x50000001 的Device, 并注册到Ini");
            Console.WriteLine("  .\\" + execName + " E:\\ESI\\Evletia_EP5E_EC.xml 0x50000001");
            Console.WriteLine();
            Console.WriteLine("  根据UnifiedDataCsv生成dict, 并注册到Ini");
            Console.WriteLine("  .\\" + execName + " formUnifiedCsv E:\\ESIs\\WSD_M4_EC_A53_142000.dict.unified.csv");
        }

        /// <summary>
        /// Lists each device in the ESI and generates a dict for it by product code. The overload
        /// reloads the file and selects by PId with Single, which throws if two devices share a
        /// product code, so such an ESI stops the loop at that device.
        /// </summary>
        private static void CreateFromCmdline(string EsiPath)
        {
            Console.WriteLine("使用ESI文件 " + EsiPath);
            EsiReader reader = new EsiReader();
            reader.LoadEsi(EsiPath);

            var infoArr = reader.GetDeviceInfoArr();
            foreach (var info in infoArr)
            {
                Console.WriteLine("--------------------------------------");

                Console.WriteLine("\r\n devType:" + info.DeviceType + " AllObjectFromEsi:");
                info.Cia402ObjectArr.ForEach(x => Console.WriteLine(x.ToString()));

                Console.WriteLine();

                CreateFromCmdline(EsiPath, info.PId);
            }
        }

        /// <summary>
        /// Generates one device. Single throws if no device, or more than one, has this product
        /// code. The set is built from the default Tx and Rx lists; the dict is then written and
        /// registered before the CSVs, which use the same dict path as their base.
        /// </summary>
        private static void CreateFromCmdline(string EsiPath, uint ProductCode)
        {
            Console.WriteLine("使用ESI文件 " + EsiPath);

            // 读ESI文件
            EsiReader reader = new EsiReader();
            reader.LoadEsi(EsiPath);

            // 根据UnifiedDataSet生成Dict
            var info = reader.GetDeviceInfoArr().Single(x => x.PId == ProductCode);

            var pdoSpace = info.GetPdoSpace();

            UnifiedDataSet uniDataSet = UnifiedDataAdapter.BuildByEsiDeviceInfo(info, LambdaDefaultSupportedPdo.Tx, LambdaDefaultSupportedPdo.Rx);

            Console.WriteLine("\r\n devType:" + info.DeviceType + " AllObjectFromEsi:");
            info.Cia402ObjectArr.ForEach(x => Console.WriteLine(x.ToString()));

            Console.WriteLine();

            P5xDictCreator pdm = new P5xDictCreator(uniDataSet);

            pdm.SetOutputFolder(@".\BusServoConfig\");
            Console.WriteLine(pdm.BusservoIniPath);
            string d;
            pdm.OutputToDict(true, out d);
            pdm.OutputToCsv();
        }

        /// <summary>
        /// Follows the same output steps as the ESI path, but the UnifiedDataSet is read straight
        /// from a CSV, such as a .dict.unified.csv written by an earlier run.
        /// </summary>
        private static void CreateFromUnifiedDataCsv(string unifieddataCsvPath)
        {
            P5xDictCreator pdm = new P5xDictCreator(UnifiedDataAdapter.ReadUnifiedDataCsv(unifieddataCsvPath));
            pdm.SetOutputFolder(@".\BusServoConfig\");
            Console.WriteLine(pdm.BusservoIniPath);
            string d;
            pdm.OutputToDict(true, out d);
            pdm.OutputToCsv();
        }

        private static void ConverDictToDetailCsv(string dictPath)
        {
            P5xDictCreator.ConvertDictToDetailCsv(dictPath);
        }

        /// <summary>
        /// Round trip: writes a demo CSV, reads it back and writes it again as test.csv; comparing
        /// the two files shows whether reading and writing agree.
        /// </summary>
        private static void TestUnifiedDataWriteRead()
        {
            UnifiedDataAdapter.CreateDemoCsv("UnifiedDataDemo.CSV");
            UnifiedDataAdapter.WriteUnifiedDataCsv(UnifiedDataAdapter.ReadUnifiedDataCsv("UnifiedDataDemo.CSV"), "test.csv");
        }

        /// <summary>
        /// For one device chosen by a hex product code, reports its Rx and Tx PDO capacities and
        /// whether each default Tx and Rx object exists in the ESI. The {1:X2} format sets only a
        /// minimum width, so index 0x6041 prints as 6041 and sub-index 0 as 00.
        /// </summary>
        private static void TestDetectPDOCaption(string EsiPath, string ProductCodeWith0x)
        {
            Console.WriteLine("使用ESI文件 " + EsiPath);

            // 读ESI文件
            EsiReader reader = new EsiReader();
            reader.LoadEsi(EsiPath);

            EsiDeviceInfo info = reader.GetDeviceInfoArr().Single(x => x.PId == P5xDictLibs.DictHelper.UintFrom0xHex(ProductCodeWith0x));

            Console.WriteLine(string.Format("选择的Device是{0} PID:{1} VID:{2}", info.DeviceType, info.PId, info.VId));
            Console.WriteLine();

            int rxCapacity = info.GetCapacityOfRxPdo();
            int txCapacity = info.GetCapacityOfTxPdo();
            Console.WriteLine(string.Format("PDO最大容量: RX:{0} TX:{1}", rxCapacity, txCapacity));
            Console.WriteLine();

            foreach (var item in LambdaDefaultSupportedPdo.Tx)
            {
                var isExist = info.IsExistObject(item.Index, item.SubIndex);
                Console.WriteLine(string.Format("{0}Tx 0x{1:X2}.{2:X2} {3}", isExist ? "存在" : "缺失", item.Index, item.SubIndex, item.Name));
            }

            Console.WriteLine();

            foreach (var item in LambdaDefaultSupportedPdo.Rx)
            {
                var isExist = info.IsExistObject(item.Index, item.SubIndex);
                Console.WriteLine(string.Format("{0}Rx 0x{1:X2}.{2:X2} {3}", isExist ? "存在" : "缺失", item.Index, item.SubIndex, item.Name));
            }
        }

        /// <summary> 根据ESI直接输出dict文件 </summary>
        private static void Test1()
        {
            // Re-enters Main with a fixed ESI path and product code, taking the two-argument
            // branch; Test2 does the same with another device.
            Main(new List<string>() {
                @"E:\ESIs\Evletia_EP5E_EC_V01_04.xml",
                "0x50000001"
            }.ToArray());
        }

        /// <summary> 根据ESI直接输出dict文件 </summary>
        private static void Test2()
        {
            Main(new List<string>() {
                @"E:\ESIs\Bravevia_MultiAxesDrive_ECAT_WSD_M4.xml",
                "0x00142000"
            }.ToArray());
        }

        /// <summary> 由文件直接生成dict文件 </summary>
        private static void Test3()
        {
            // Re-enters Main through the formUnifiedCsv branch with a fixed CSV path.
            Main(new List<string>() {
                "formUnifiedCsv",
                @"E:\ESIs\unifieddataset\WSD_M4_EC_A53_142000.dict.unified.csv"
            }.ToArray());
        }
    }

    /// <summary>
    /// Default CiA 402 objects: Tx holds values the drive reports and Rx holds values it receives.
    /// The third argument of Cia402Item.New matches each object's CiA 402 bit width, such as 16 for
    /// Statusword and 32 for positions. Each getter access builds a new list, so callers may change
    /// it without affecting others.
    /// </summary>
    public class LambdaDefaultSupportedPdo
    {
        public static List<Cia402Libs.Cia402Item> Tx
        {
            get
            {
                return new List<Cia402Libs.Cia402Item>()
                {
                    Cia402Libs.Cia402Item.New(0x603F, 0, 16, "Error code"),
                    Cia402Libs.Cia402Item.New(0x6041, 0, 16, "Statusword"),
                    Cia402Libs.Cia402Item.New(0x6061, 0, 8, "Modes of operation display"),
                    Cia402Libs.Cia402Item.New(0x6064, 0, 32, "Position actual value"),
                    Cia402Libs.Cia402Item.New(0x606C, 0, 32, "Velocity actual value"),
                    Cia402Libs.Cia402Item.New(0x6077, 0, 16, "Torque actual value"),
                    Cia402Libs.Cia402Item.New(0x60B9, 0, 16, "Touch probe function"),
                    Cia402Libs.Cia402Item.New(0x60BA, 0, 32, "Touch probe position 1 (positive value)"),
                    Cia402Libs.Cia402Item.New(0x60F4, 0, 32, "Following error actual value")
                };
            }
        }

        public static List<Cia402Libs.Cia402Item> Rx
        {
            get
            {
                return new List<Cia402Libs.Cia402Item>()
                {
                    Cia402Libs.Cia402Item.New(0x6040, 0, 16, "Controlword"),
                    Cia402Libs.Cia402Item.New(0x6060, 0, 8, "Modes of operation"),
                    Cia402Libs.Cia402Item.New(0x607A, 0, 32, "Target position"),
                    Cia402Libs.Cia402Item.New(0x60FF, 0, 32, "Target velocity"),
                    Cia402Libs.Cia402Item.New(0x6071, 0, 16, "Target torque"),
                    Cia402Libs.Cia402Item.New(0x60B1, 0, 32, "Velocity offset"),
                    Cia402Libs.Cia402Item.New(0x60B8, 0, 16, "Touch probe function"),
                    Cia402Libs.Cia402Item.New(0x60B0, 0, 32, "POSITION_OFFSET"),
                    Cia402Libs.Cia402Item.New(0x60B2, 0, 16, "TORQUE_OFFSET"),
                };
            }
        }
    }

    /// <summary>
    /// Pairs a SyncManager object with one mapping object for an axis. Capacity queries the mapping
    /// object's PDO info on every read, so mappingObject must be set before Capacity or ToString is
    /// used. ToString prints both indexes in hex.
    /// </summary>
    public class PdoSpaceItem
    {
        public EsiToDict.Cia402Libs.Cia402PdoInfo.EnumCobjKind MapKind;
        public int AxisId;
        public EsiToDict.Cia402Libs.Cia402Object syncManager;
        public EsiToDict.Cia402Libs.Cia402Object mappingObject;

        public int Capacity
        {
            get
            {
                return mappingObject.GetPdoInfo().Capacity;
            }
        }

        override public string ToString()
        {
            return string.Format("SM:{0:X} MAP:{1:X} Axis:{2} Capacity:{3}", syncManager.Index, mappingObject.Index, AxisId, Capacity);
        }
    }
}
