/*
 * Turns the PDO rows of a UnifiedDataSet into a dict document, writes it as UTF-8 XML and can
 * register the device in the BusServoConfig ini. GetP5xDict first builds a connect event from
 * PdoArr, then an alarm event from AlarmRegArr. The connect pass finds group boundaries in IsHead
 * and IsEnd by comparing neighbouring rows, so rows that share a SyncManager or PdoMapping must be
 * contiguous. The same document can be flattened into a detail CSV, and an existing dict file can
 * be read back for the same purpose.
 */
using EsiToDict.BsCfgIniLibs;
using EsiToDict.P5xDictLibs;
using EsiToDict.UnifiedDataLayer;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

using DictNode = EsiToDict.P5xDictLibs.DictFileForXml.CEvent;
using ConfigNode = EsiToDict.P5xDictLibs.DictFileForXml.CEvent.CConfig;

using static EsiToDict.P5xDictLibs.DictNodeFactory;
using System.Xml.Serialization;

namespace EsiToDict
{
    /// <summary>
    /// 负责从UnifiedDataArr的数据生成dict文件，并注册到BusServoConfig.ini
    /// </summary>
    public class P5xDictCreator
    {
        public string BusservoIniPath { get => busservoConfigIni.IniFilePath; }

        public string BusservoIniDir { get; private set; } = "BusServoConfig\\";

        private BusservoConfigIni busservoConfigIni = new BusservoConfigIni("BusServoConfig\\");

        public P5xDictCreator(UnifiedDataSet unifieddataset)
        {
            this.UnifiedDataSet = unifieddataset;
        }

        public string LastWarning { get; private set; }

        public UnifiedDataSet UnifiedDataSet { get; }

        private List<UnifiedDataItem> PdoArr { get => UnifiedDataSet.PdoArr; }

        /// <summary>
        /// True when row currLineIdx starts a run of the named column. The name must be
        /// "SyncManager" or "PdoMapping"; any other name throws. A run starts at row 0 or where the
        /// value differs from the previous row, so mappings 0x1600, 0x1600, 0x1601 give heads at
        /// rows 0 and 2.
        /// </summary>
        private bool IsHead(int currLineIdx, string cellName)
        {
            if (currLineIdx == 0) { return true; }
            if (cellName == "SyncManager")
            {
                if (PdoArr[currLineIdx].SyncManager != PdoArr[currLineIdx - 1].SyncManager)
                {
                    return true;
                }
            }
            else if (cellName == "PdoMapping")
            {
                if (PdoArr[currLineIdx].PdoMapping != PdoArr[currLineIdx - 1].PdoMapping)
                {
                    return true;
                }
            }
            else { throw new NotImplementedException("程序不应该到达的区域"); }

            return false;
        }

        /// <summary>
        /// Mirrors IsHead: true on the last row or when the next row differs, so the same example
        /// ends runs at rows 1 and 2.
        /// </summary>
        private bool IsEnd(int currLineIdx, string cellName)
        {
            if (currLineIdx == PdoArr.Count - 1) { return true; }
            if (cellName == "SyncManager")
            {
                if (PdoArr[currLineIdx].SyncManager != PdoArr[currLineIdx + 1].SyncManager)
                {
                    return true;
                }
            }
            else if (cellName == "PdoMapping")
            {
                if (PdoArr[currLineIdx].PdoMapping != PdoArr[currLineIdx + 1].PdoMapping)
                {
                    return true;
                }
            }
            else { throw new NotImplementedException("程序不应该到达的区域"); }

            return false;
        }

        /// <summary>
        /// Moves the dict folder and the ini helper's folder together, so both start at
        /// "BusServoConfig\\" and stay matched; GetDictFullPath and OutputToDict read the new
        /// folder.
        /// </summary>
        public void SetOutputFolder(string busservoIniDir)
        {
            this.BusservoIniDir = busservoIniDir;
            this.busservoConfigIni.SetOutputFolder(busservoIniDir);
        }

        /// <summary>
        /// Always writes the dict file first. It then returns true if isRegisterToIni is false,
        /// otherwise the ini registration result; xml receives the serialized text either way.
        /// </summary>
        public bool OutputToDict(bool isRegisterToIni, out string xml)
        {
            if (!Directory.Exists(BusservoIniDir))
            {
                Directory.CreateDirectory(BusservoIniDir);
            }

            LastWarning = string.Empty;
            DictFileForXml p5xDict = GetP5xDict();
            xml = DictSerialize.ToXml(p5xDict);
            File.WriteAllText(GetDictFullPath(), xml, Encoding.UTF8);

            if (!isRegisterToIni) { return true; }

            return this.busservoConfigIni.RegisterToIni(UnifiedDataSet.DeviceName, UnifiedDataSet.VenderId,UnifiedDataSet.ProductCode);
        }

        /// <summary>
        /// Builds a new document on every call, so the dict file and the detail CSV are each
        /// rebuilt from the current data.
        /// </summary>
        private DictFileForXml GetP5xDict()
        {
            DictFileForXml dictfile = new DictFileForXml();

            dictfile.EventArr = new List<DictNode>();

            FillEventConnect(dictfile);
            FillEventAlarm(dictfile);

            return dictfile;
        }

        /// <summary>
        /// Emits configs in write order. For each SyncManager it zeroes the count. For each mapping
        /// it zeroes that count, writes the rows at sub-index 1, 2, ... and then sets the count.
        /// After a SyncManager's last mapping it writes the queued assignments and then its count.
        /// For example, SM 0x1C12 with 0x1600 (2 rows) and 0x1601 (1 row) gives 1C12:0=0, 1600:0=0,
        /// 1600:1, 1600:2, 1600:0=2, 1601:0=0, 1601:1, 1601:0=1, 1C12:1=0x1600, 1C12:2=0x1601,
        /// 1C12:0=2.
        /// </summary>
        private void FillEventConnect(DictFileForXml dictfile)
        {
            DictNode dn = new DictNode { Id = DictEventIdEnumArr.ID_CONNECT, ConfigArr = new List<ConfigNode>() };
            dictfile.EventArr.Add(dn);

            // insideIndex counts the mappings in the current SyncManager, starting at 1, and
            // becomes the assignment sub-index. insideSubIndex counts the rows in the current
            // mapping and becomes the entry sub-index.
            UInt32 insideIndex = 0;
            UInt32 insideSubIndex = 0;

            var pdoList = PdoArr;
            // Holds a SyncManager's assignments until all its mappings are written, so the
            // assignments follow the mapping contents instead of interleaving with them.
            var connectConfigListOfPerSM = new List<ConfigNode>();

            // 链接PDO到管理器

            for (int i = 0; i < pdoList.Count; i++)
            {
                UnifiedDataItem item = pdoList[i];
                ConfigNode c1;

                // SyncManager更新
                if (IsHead(i, "SyncManager"))
                {
                    insideIndex = 0;
                    c1 = CreateConnectConfig(item.SyncManager, 0, 1, 0);
                    c1.Description = "清零SyncManager";
                    dn.ConfigArr.Add(c1);

                    connectConfigListOfPerSM.Clear();
                }

                ConfigNode c2;
                // PdoMapping更新
                if (IsHead(i, "PdoMapping"))
                {
                    insideIndex++;
                    insideSubIndex = 0;
                    c2 = CreateConnectConfig(item.PdoMapping, 0, 1, 0);
                    c2.Description = "清零PdoMapping";
                    dn.ConfigArr.Add(c2);
                }

                insideSubIndex++;

                ConfigNode c3 = CreateConnectConfig(item.PdoMapping, insideSubIndex, 4, item.MappingVal);
                c3.Description = item.Description;
                dn.ConfigArr.Add(c3);

                if (IsEnd(i, "PdoMapping"))
                {
                    // pdomapping SetNum
                    ConfigNode c5 = CreateConnectConfig(item.PdoMapping, 0, 1, insideSubIndex);
                    c5.Description = "设定PdoMapping内容数量";
                    dn.ConfigArr.Add(c5);

                    // sm autocfg
                    ConfigNode c6 = CreateConnectConfig(item.SyncManager, insideIndex, 2, item.PdoMapping);
                    c6.Description = "向SM注册Map";
                    connectConfigListOfPerSM.Add(c6);
                }

                // Checked after the PdoMapping end. On a SyncManager's last row, this order queues
                // the final mapping's assignment before the queue is flushed.
                if (IsEnd(i, "SyncManager"))
                {
                    // 将本SM的Map注册配置添加到事件
                    dn.ConfigArr.AddRange(connectConfigListOfPerSM);
                    connectConfigListOfPerSM.Clear();

                    // sm SetNum
                    ConfigNode c7 = CreateConnectConfig(item.SyncManager, 0, 1, insideIndex);
                    c7.Description = "设定SyncManager内容数量";
                    dn.ConfigArr.Add(c7);
                }
            }
        }

        /// <summary>
        /// With no registers there is no event. With one register the event is a read followed by
        /// OP_REG_OUT. With more, it is an opening OP_REG_MOV, then for each register i an
        /// OP_REG_JE and an OP_REG_JNE with i as the second operand plus a read, then a closing
        /// OP_REG_MOV. Three registers give 1 + 3*3 + 1 = 11 configs.
        /// </summary>
        private void FillEventAlarm(DictFileForXml dictfile)
        {
            if (UnifiedDataSet.AlarmRegArr.Count == 0) { return; }
            DictNode dn = new DictNode { Id = DictEventIdEnumArr.ID_READ_ALARM, ConfigArr = new List<ConfigNode>() };
            dictfile.EventArr.Add(dn);

            ConfigNode c;
            if (UnifiedDataSet.AlarmRegArr.Count == 1)
            {
                c = CreateReadConfig(UnifiedDataSet.AlarmRegArr.Single(), 0, 2, 8);
                dn.ConfigArr.Add(c);

                c = CreateLambdaOpConfig(EnumOperation.OP_REG_OUT, 0, 0, 0, 0);
                dn.ConfigArr.Add(c);
                return;
            }

           
                c = CreateLambdaOpConfig(EnumOperation.OP_REG_MOV, 1, 1, 2, 0);
                dn.ConfigArr.Add(c);

                for (uint i = 0; i < UnifiedDataSet.AlarmRegArr.Count; i++)
                {
                    c = CreateLambdaOpConfig(EnumOperation.OP_REG_JE, 1, i, 0, 1);
                    dn.ConfigArr.Add(c);

                    c = CreateLambdaOpConfig(EnumOperation.OP_REG_JNE, 1, i, 0, 1);
                    dn.ConfigArr.Add(c);

                    c = CreateReadConfig(UnifiedDataSet.AlarmRegArr[(int)i], 0, 2, 8);
                    dn.ConfigArr.Add(c);
                }

                c = CreateLambdaOpConfig(EnumOperation.OP_REG_MOV, 1, 0, 0, 0);
                dn.ConfigArr.Add(c);
          
        }

        /// <summary>
        /// Both file names extend one base path, the dict path by default, so X.dict gives
        /// X.dict.unified.csv and X.dict.detail.csv. The detail CSV comes from a rebuilt document,
        /// so OutputToDict need not run first.
        /// </summary>
        public void OutputToCsv(string dictPath = null)
        {
            OutputUnifiedDataSetToCsv(dictPath);
            OutputDetailToCsv(dictPath);
        }

        public void OutputUnifiedDataSetToCsv(string dictPath = null)
        {
            string uniFileName = (dictPath ?? GetDictFullPath()) + ".unified.csv";
            UnifiedDataAdapter.WriteUnifiedDataCsv(this.UnifiedDataSet, uniFileName);
        }

        public void OutputDetailToCsv(string dictPath = null)
        {
            string csvFileName = (dictPath ?? GetDictFullPath()) + ".detail.csv";
            OutputDetailToCsv(GetP5xDict(), csvFileName);
        }

        /// <summary>
        /// Writes one row per config of every event: event id value and tag, the operation segment
        /// and its description, each remaining segment, then the config description. Row width
        /// therefore follows each config's segment count.
        /// </summary>
        private static void OutputDetailToCsv(DictFileForXml p5xdict, string csvFullPath)
        {
            StringBuilder builder = new StringBuilder();

            builder.AppendLine("event_id,event_desc,operation,op_desc,op1,op2,mask,ex,,desc");
            builder.AppendLine("event_id,event_desc,operation,op_desc,idx,subidx,size,val,mask,desc");

            foreach (var ev in p5xdict.EventArr)
            {
                foreach (var cfg in ev.ConfigArr)
                {
                    builder.Append($"{ev.Id.value},{ev.Id.tag}");

                    string operation = cfg.SegArr[0].value;
                    builder.Append("," + operation);

                    // SegArr[0] is parsed by UintFrom0xHex and cast to EnumOperation only to look
                    // up its description text.
                    string opDesc = OperationEnumHelper.GetDescription((EnumOperation)DictHelper.UintFrom0xHex(operation));
                    builder.Append("," + opDesc);

                    for (int i = 1; i < cfg.SegArr.Count; i++)
                    {
                        builder.Append("," + cfg.SegArr[i].value);
                    }

                    builder.Append("," + cfg.Description);
                    builder.AppendLine();
                }
            }

            string text = builder.ToString();
            File.WriteAllText(csvFullPath, text, Encoding.UTF8);
            Console.WriteLine("输出到csv文件:" + csvFullPath);
        }

        public string GetDictFullPath()
        {
            string dictName = DictHelper.GenerateDictName(UnifiedDataSet.DeviceName, UnifiedDataSet.VenderId, UnifiedDataSet.ProductCode);
            return Path.Combine(BusservoIniDir, dictName + ".dict");
        }

        public static bool IsIniExists( string busservoIniDir)
        {
            BusservoConfigIni bini = new BusservoConfigIni(busservoIniDir);
            return bini.IsIniExists();
        }

        /// <summary>
        /// Deserializes an existing dict file and writes its detail CSV beside it as dictPath +
        /// ".csv", keeping the dict file open until the CSV is written.
        /// </summary>
        public static void ConvertDictToDetailCsv(string dictPath)
        {
            using (FileStream fs = new FileStream(dictPath, FileMode.Open, FileAccess.Read))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(DictFileForXml));
                DictFileForXml p5xdict = (DictFileForXml)serializer.Deserialize(fs);
                OutputDetailToCsv(p5xdict, dictPath + ".csv");
            }
        }
    }
}
