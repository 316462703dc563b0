using EsiToDict.Cia402Libs;
using EsiToDict.EsiFile;
using EsiToDict.P5xDictLibs;
using EsiToDict.UnifiedDataLayer;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace EsiToDict
{
	public class UnifiedDataAdapter
	{
		/// <summary>
		/// 将统一数据集合设定存储为文件
		/// </summary>
		/// <param name="UnifiedDataCsvPath"></param>
		public static void CreateDemoCsv(string UnifiedDataCsvPath)
		{
			WriteUnifiedDataCsv(
				new UnifiedDataSet()
				{
					DeviceName = "DemoEP5E-EC5",
					VenderId = 0x7DD,
					ProductCode = 0x50000001,
					AlarmRegArr = new List<uint>() { 0x603f },
					PdoArr = new List<UnifiedDataItem>(){
						new UnifiedDataItem{SyncManager= 0x1C12, PdoMapping = 0x1600, MappingVal = 0x60400010, Description = "此处可以做一些描述说明" },
						new UnifiedDataItem{SyncManager= 0x1C12, PdoMapping = 0x1600, MappingVal = 0x60600008, Description = "此处可以做一些描述说明" },
						new UnifiedDataItem{SyncManager= 0x1C13, PdoMapping = 0x1A00, MappingVal = 0x603F0010, Description = "此处可以做一些描述说明" },
						new UnifiedDataItem{SyncManager= 0x1C13, PdoMapping = 0x1A00, MappingVal = 0x60410010, Description = "此处可以做一些描述说明" },
					},
				},
				UnifiedDataCsvPath);
		}
		/// <summary>
		/// 将统一数据集合设定存储为文件
		/// </summary>
		/// <param name="dataset"></param>
		/// <param name="csvPath"></param>
		public static void WriteUnifiedDataCsv(UnifiedDataSet dataset, string csvPath)
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendLine(";不需要的信息可以整行删除");
			sb.AppendLine("DeviceName," + dataset.DeviceName);
			if (dataset.VenderId != UnifiedDataSet.EMPTY_UINT)
			{
				sb.AppendLine(string.Format("{0},0x{1:X}", "VenderId", dataset.VenderId));
			}
			if (dataset.ProductCode != UnifiedDataSet.EMPTY_UINT)
			{
				sb.AppendLine(string.Format("{0},0x{1:X}", "ProductCode", dataset.ProductCode));
			}
			if (dataset.AlarmRegArr.Count != 0)
			{
				var itsALst = from x in dataset.AlarmRegArr
							  select string.Format("0x{0:X}", x);
				sb.AppendLine("ReadAlarmRegistor," + string.Join(",", itsALst));
			}

			sb.AppendLine("PdoArr,");
			sb.AppendLine(";SyncManager,PdoMapping,MappingVal,Description");
			foreach (var item in dataset.PdoArr)
			{
				sb.AppendLine(string.Format("0x{0:X},0x{1:X},0x{2:X},{3}",
					item.SyncManager,
					item.PdoMapping,
					item.MappingVal,
					item.Description));
			}

			var fileBody = sb.ToString();
			File.WriteAllText(csvPath, fileBody, Encoding.UTF8);///BOM, utf8
		}
		/// <summary>
		/// 从配置文件中导入统一数据集合
		/// </summary>
		/// <param name="csvPath"></param>
		/// <returns></returns>
		public static UnifiedDataSet ReadUnifiedDataCsv(string csvPath)
		{
			var allLinesLst = File.ReadLines(csvPath, Encoding.UTF8).Select(x => x.Trim()).ToList();

			var rst = new UnifiedDataSet();

			string KEY_HEAD = "DeviceName,";
			var line = allLinesLst.SingleOrDefault(x => x.StartsWith(KEY_HEAD));
			if (line == null)
			{
				throw new EsiToDictException("UnifiedDataCsv<" + csvPath + ">文件中找不到" + KEY_HEAD + ". ");
			}
			rst.DeviceName = line.Substring(KEY_HEAD.Length);

			//---
			KEY_HEAD = "VenderId,";
			line = allLinesLst.SingleOrDefault(x => x.StartsWith(KEY_HEAD));
			if (line != null)
			{
				var strItem = line.Substring(KEY_HEAD.Length).Trim();
				if (!(strItem.ToLower().StartsWith("0x")))
					throw new EsiToDictException("UnifiedDataCsv<" + csvPath + ">文件中<" + line + ">没有按照0x开头 ");
				rst.VenderId = DictHelper.UintFrom0xHex(strItem);
			}
			else
			{
				rst.VenderId = UnifiedDataSet.EMPTY_UINT;
			}

			//----
			KEY_HEAD = "ProductCode,";
			line = allLinesLst.SingleOrDefault(x => x.StartsWith(KEY_HEAD));
			if (line != null)
			{
				var strItem = line.Substring(KEY_HEAD.Length).Trim();
				if (!(strItem.ToLower().StartsWith("0x")))
					throw new EsiToDictException("UnifiedDataCsv<" + csvPath + ">文件中<" + line + ">没有按照0x开头 ");
				rst.ProductCode = DictHelper.UintFrom0xHex(strItem);
			}
			else
			{
				rst.ProductCode = UnifiedDataSet.EMPTY_UINT;
			}

			//---
			KEY_HEAD = "ReadAlarmRegistor,";
			line = allLinesLst.SingleOrDefault(x => x.StartsWith(KEY_HEAD));
			if (line != null)
			{
				var hexArrStr = line.Substring(KEY_HEAD.Length).Trim();
				rst.AlarmRegArr = new List<uint>();
				hexArrStr.Split(',').ToList().ForEach(hexItem =>
				{
					if (hexItem.Trim() == "")//2017-10-21，修改可以让报警寄存器项有空值，此模式一般用于CANOpen类型的产品，读取寄存器时会一口气读64个寄存器.
					{
						rst.AlarmRegArr.Add(UnifiedDataSet.EMPTY_UINT);//空值
						return;
					}
					if (!(hexItem.ToLower().StartsWith("0x")))
						throw new EsiToDictException("UnifiedDataCsv<" + csvPath + ">文件中<" + line + ">没有按照0x开头 ");
					rst.AlarmRegArr.Add(DictHelper.UintFrom0xHex(hexItem));
				});
			}
			else
			{
				rst.AlarmRegArr = new List<uint>();
			}

			//--
			KEY_HEAD = "PdoArr,";
			var linePdoArrPos = allLinesLst.IndexOf(KEY_HEAD);
			if (linePdoArrPos == -1)
			{
				throw new EsiToDictException("UnifiedDataCsv<" + csvPath + ">文件中找不到 PdoArr 开始标记");
			}
			var pdoArrLst = allLinesLst.Skip(linePdoArrPos + 1).Where(x => !(x.StartsWith(";")) && x.Split(',').Length >= 3).ToList();
			foreach (var pdoItemline in pdoArrLst)
			{
				string[] itsALst = pdoItemline.Split(',');
				UnifiedDataItem newIt = new UnifiedDataItem();
				newIt.SyncManager = DictHelper.UintFrom0xHex(itsALst[0]);
				newIt.PdoMapping = DictHelper.UintFrom0xHex(itsALst[1]);
				newIt.MappingVal = DictHelper.UintFrom0xHex(itsALst[2]);
				newIt.Description = string.Join(",", itsALst.Skip(3));
				rst.PdoArr.Add(newIt);
			}

			return rst;
		}

		/// <summary>
		/// 将识别出来的EsiDeviceInfo翻译成为统一通用的数据集合。
		/// </summary>
		/// <param name="dev"></param>
		/// <returns></returns>
		public static UnifiedDataSet BuildByEsiDeviceInfo(EsiDeviceInfo dev,
			List<Cia402Item> txPdoLambdaSupported,
			List<Cia402Item> rxPdoLambdaSupported)
		{
			UnifiedDataSet dat = new UnifiedDataSet();
			dat.DeviceName = dev.DeviceType;
			dat.VenderId = dev.VId;
			dat.ProductCode = dev.PId;

			//驱动报警寄存器
			for (int i = 0; i < dev.CountOfAxis; i++)
			{
				//EP5E驱动器定义
				uint alarmRegIdx = (uint)(0x603f + i * 0x800);
				dat.AlarmRegArr.Add(dev.IsExistObject(alarmRegIdx) ? alarmRegIdx : UnifiedDataSet.EMPTY_UINT);
			}

			//订制PDO
			//-
			int axisId = 0;
			var pdoLst = dev.GetPdoSpace();
			while (axisId < dev.CountOfAxis)
			{
				#region RxPDO
				//RxPDO
				var rxPdoEnumer = rxPdoLambdaSupported.GetEnumerator();
				foreach (var pdoItem in pdoLst.Where(x => x.AxisId == axisId && x.MapKind == Cia402PdoInfo.EnumCobjKind.RxPdo).ToList())
				{
					for (int repeatCnt = 0; repeatCnt < pdoItem.Capacity; repeatCnt++)
					{
						if (!rxPdoEnumer.MoveNext())
						{
							break;
						}
						var current = rxPdoEnumer.Current;
						var idx = (uint)(current.Index + axisId * 0x800);
						dat.PdoArr.Add(
							new UnifiedDataItem
							{
								SyncManager = pdoItem.syncManager.Index,
								PdoMapping = pdoItem.mappingObject.Index,
								MappingVal = (idx << 16) | (current.SubIndex << 8) | ((uint)current.BitSize),
								Description = current.Name
							});
					}
				}
				#endregion
				axisId++;
			}
			//-
			axisId = 0;
			while (axisId < dev.CountOfAxis)
			{
				#region TxPDO
				//TxPDO
				var txPdoEnumer = txPdoLambdaSupported.GetEnumerator();
				foreach (var pdoItem in pdoLst.Where(x => x.AxisId == axisId && x.MapKind == Cia402PdoInfo.EnumCobjKind.TxPdo).ToList())
				{
					for (int repeatCnt = 0; repeatCnt < pdoItem.Capacity; repeatCnt++)
					{
						if (!txPdoEnumer.MoveNext())
						{
							break;
						}
						var current = txPdoEnumer.Current;
						var idx = (uint)(current.Index + axisId * 0x800);
						dat.PdoArr.Add(
							new UnifiedDataItem
							{
								SyncManager = pdoItem.syncManager.Index,
								PdoMapping = pdoItem.mappingObject.Index,
								MappingVal = (idx << 16) | (current.SubIndex << 8) | ((uint)current.BitSize),
								Description = current.Name
							});
					}
				}
				#endregion
				axisId++;
			}

			return dat;
		}
	}

}

namespace EsiToDict.UnifiedDataLayer
{
	public class UnifiedDataSet
	{
		public const uint EMPTY_UINT = uint.MaxValue;//0xFFFFFFFF

		public string DeviceName = string.Empty;
		public uint VenderId = EMPTY_UINT;
		public uint ProductCode = EMPTY_UINT;
		public List<uint> AlarmRegArr = new List<uint>();
		public List<UnifiedDataItem> PdoArr = new List<UnifiedDataItem>();
	}

	public class UnifiedDataItem
	{
		public uint SyncManager { get; set; }
		public uint PdoMapping { get; set; }
		public uint MappingVal { get; set; }
		public string Description { get; set; }

		public override string ToString()
		{
			return string.Format("{0:X},{1:X},{2:X}"
				, SyncManager, PdoMapping, MappingVal
				);
		}
	}
}

namespace EsiToDict.P5xDictLibs
{
	static class DictEventIdEnumArr
	{
		static public readonly DictFileForXml.CEvent.CId ID_CONNECT = new DictFileForXml.CEvent.CId { tag = "connect", value = 0 };//U+25b6 ▶
		static public readonly DictFileForXml.CEvent.CId ID_INIT_ABS = new DictFileForXml.CEvent.CId { tag = "ini abs", value = 1 };//U+25C6 ◆
		static public readonly DictFileForXml.CEvent.CId ID_READ_ALARM = new DictFileForXml.CEvent.CId { tag = "read alarm", value = 2 };
		static public readonly DictFileForXml.CEvent.CId ID_READ_WARN = new DictFileForXml.CEvent.CId { tag = "read warn", value = 3 };//U+25B3 △
		static public readonly DictFileForXml.CEvent.CId ID_EEPROM = new DictFileForXml.CEvent.CId { tag = "eeprom", value = 4 };//U+2139 ℹ

		#region device param edit
		/// <summary>
		/// U+1F359 饭团
		/// 获得参数总个数
		/// </summary>
		static public readonly DictFileForXml.CEvent.CId ID_GET_REG_COUNT = new DictFileForXml.CEvent.CId { tag = "get reg count", value = 6 };
		static public readonly DictFileForXml.CEvent.CId ID_WRITE_REG_CODEL = new DictFileForXml.CEvent.CId { tag = "write reg codeL", value = 7 };
		/// <summary>
		/// U+210E ℎ
		/// </summary>
		static public readonly DictFileForXml.CEvent.CId ID_WRITE_REG_CODEH = new DictFileForXml.CEvent.CId { tag = "write reg codeH", value = 8 };
		/// <summary>
		/// ✔ 2714
		/// </summary>
		static public readonly DictFileForXml.CEvent.CId ID_WRITE_REG_CONFIRM = new DictFileForXml.CEvent.CId { tag = "write reg confirm", value = 9 };
		/// <summary>
		/// ⏳U+23F3
		/// </summary>
		static public readonly DictFileForXml.CEvent.CId ID_GET_REG_REMAIN_TIME = new DictFileForXml.CEvent.CId { tag = "get reg remain time", value = 10 };
		/// <summary>
		/// U+2705 ✅
		/// </summary>
		static public readonly DictFileForXml.CEvent.CId ID_GET_INI_ABS_RESULT = new DictFileForXml.CEvent.CId { tag = "get ini abs result", value = 11 };
		static public readonly DictFileForXml.CEvent.CId ID_DRIVER_SN = new DictFileForXml.CEvent.CId { tag = "get driver sn", value = 12 };
		/// <summary>
		/// U+2713 ✓
		/// </summary>
		static public readonly DictFileForXml.CEvent.CId ID_DRIVER_HARD_VERSION = new DictFileForXml.CEvent.CId { tag = "get driver hard version", value = 13 };
		static public readonly DictFileForXml.CEvent.CId ID_GET_DRIVER_SOFT_VERSION = new DictFileForXml.CEvent.CId { tag = "get driver soft version", value = 14 };
		/// <summary>
		/// U+1F3C1 🏁ChequeredFlag
		/// </summary>
		static public readonly DictFileForXml.CEvent.CId ID_GET_REG_RESULT = new DictFileForXml.CEvent.CId { tag = "get reg result", value = 15 };
		#endregion

		static public readonly DictFileForXml.CEvent.CId ID_FACTORY_RESET = new DictFileForXml.CEvent.CId { tag = "Factory Reset", value = 16 };
		static public readonly DictFileForXml.CEvent.CId ID_FACTORY_RESET_GET_STATE = new DictFileForXml.CEvent.CId { tag = "Factory Reset Get State", value = 17 };

	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	[XmlRoot("configs")]
	public class DictFileForXml
	{
		[XmlElement("event")]
		public List<CEvent> EventArr { get; set; }

		public class CEvent
		{
			[XmlElement("id")]
			public CId Id { get; set; }

			[XmlElement("config")]
			public List<CConfig> ConfigArr { get; set; }

			public class CId
			{
				[XmlAttribute]
				public String tag { get; set; }

				[XmlText]
				public int value { get; set; }
			}

			public class CConfig
			{
				[XmlElement("seg")]
				public List<CSeg> SegArr { get; set; }

				/// <summary>
				/// this field is for knowing clearly.
				/// </summary>
				[XmlIgnore]
				public String Description { get; set; }

				public class CSeg
				{
					[XmlAttribute]
					public String tag { get; set; }

					public int offset { get; set; }

					public int size { get; set; }

					public string value { get; set; }

					public override string ToString()
					{
						return
							string.Format("tag:{0} offset:{1} size:{2} val:{3}",
							tag, offset, size, value);
					}
				}
			}
		}
	}

	public class DictHelper
	{
		public static string GenerateDictName(string typeValue, uint vendorId, uint productCode)
		{
			var type16 = (typeValue.Length > 16) ? typeValue.Substring(0, 16) : typeValue;
			var vendorIdStr = string.Format("{0:X}", vendorId);
			var productCodeStr = string.Format("{0:X}", productCode);

			vendorIdStr = vendorIdStr.TrimStart(new char[] { '0' });
			productCodeStr = productCodeStr.TrimStart(new char[] { '0' });
			return System.Text.RegularExpressions.Regex.Replace(
				System.Text.RegularExpressions.Regex.Replace(
					(type16 + "_" + vendorIdStr + "_" + productCodeStr)
					, "\\s", "_")
				, "\\/", "_")
				;
		}
		public static string To0xHex(uint num)
		{
			return string.Format("0x{0:X}", num);
		}
		public static uint UintFrom0xHex(string strHex)
		{
			return Cia402Helper.RawNum2Uint(strHex);
		}
	}

	class DictNodeFactory
	{
		public static DictFileForXml.CEvent.CConfig.CSeg CreateCSeg(int offset, int size, uint val, string tag)
		{
			return new DictFileForXml.CEvent.CConfig.CSeg
			{
				offset = offset,
				size = size,
				value = DictHelper.To0xHex(val),
				tag = tag
			};
		}
		public static DictFileForXml.CEvent.CConfig.CSeg CreateCSeg(int offset, int size, EnumOperation op, string tag)
		{
			return CreateCSeg(offset, size, (uint)op, tag);
		}
		/// <summary>
		/// 创建用于寄存器运算的脚本节点
		/// </summary>
		/// <param name="op"></param>
		/// <param name="op1"></param>
		/// <param name="op2"></param>
		/// <param name="mask"></param>
		/// <param name="ex"></param>
		/// <returns></returns>
		public static DictFileForXml.CEvent.CConfig CreateLambdaOpConfig(EnumOperation op, UInt32 op1, UInt32 op2, UInt32 mask, UInt32 ex)
		{
			return new DictFileForXml.CEvent.CConfig
			{
				SegArr = new List<DictFileForXml.CEvent.CConfig.CSeg>
				{
					CreateCSeg(2, 2, op, "operation"),//id
					CreateCSeg(4, 4, op1,"op1"),
					CreateCSeg(8, 4, op2,"op2"),
					CreateCSeg(12, 2, mask,"mask"),//mask,
					CreateCSeg(14, 2, ex,"ex"),//ex
				}
			};
		}
		public static DictFileForXml.CEvent.CConfig CreateSdoRWConfig(UInt32 idx, UInt32 subIdx, Boolean IsSdoWrite, UInt32 size, UInt32 val, UInt32 mask)
		{
			return new DictFileForXml.CEvent.CConfig()
			{
				SegArr = new List<DictFileForXml.CEvent.CConfig.CSeg>
				{//seg            1  2  3    9     10        11    12    13    14    15
                 //host read ff03 01 32 00 09 1010 01 02 fefb 00 06 00 00 00 00 0f0f
                 //host read ff03 02 32 00 09 1011 01 02 fefb 00 06 00 00 00 00 0f0f
                 //host read ff03 03 32 00 09 1012 01 02 fefb 00 06 00 00 00 00 0f0f
					CreateCSeg(2, 2, IsSdoWrite ? EnumOperation.OP_WRITE_SDO : EnumOperation.OP_READ_SDO, "operation"),
					CreateCSeg(4, 2, idx,"Index"),
					CreateCSeg(6, 1, subIdx, "SubIndex"),
					CreateCSeg(7, 1, size,"size"),
					CreateCSeg(8, 4, val, "val"),
					CreateCSeg(12, 2, mask, "mask")
				}
			};
		}
		/// <summary>
		/// 创建用于读取一个寄存器参数的设定
		/// </summary>
		/// <param name="idx"></param>
		/// <param name="subIdx"></param>
		/// <param name="size"></param>
		/// <param name="mask"></param>
		/// <returns></returns>
		public static DictFileForXml.CEvent.CConfig CreateReadConfig(UInt32 idx, UInt32 subIdx, UInt32 size, UInt32 mask)
		{
			return CreateSdoRWConfig(idx, subIdx, false, size, 0, mask);
		}
		public static DictFileForXml.CEvent.CConfig CreateConnectConfig(UInt32 idx, UInt32 subIdx, UInt32 size, UInt32 val)
		{
			return CreateSdoRWConfig(idx, subIdx, true, size, val, 0);
		}
	}

	static class OperationEnumHelper
	{
		static public string GetDescription(this EnumOperation op)
		{
			switch (op)
			{
				case EnumOperation.OP_WRITE_SDO:
					return "Write Sdo";
				case EnumOperation.OP_READ_SDO:
					return "Read Sdo";
				case EnumOperation.OP_REG_FIRST:
					return "First Reg";
				case EnumOperation.OP_REG_OUT:
					return "Output Reg";
				case EnumOperation.OP_REG_MOV:
					return "reg[op1] = op2";
				case EnumOperation.OP_REG_ADD:
					return "reg[op1] = reg[op1] + op2";
				case EnumOperation.OP_REG_MUL:
					return "reg[op1] = reg[op1] * op2";
				case EnumOperation.OP_REG_DIV:
					return "reg[op1] = reg[op1] / op2";
				case EnumOperation.OP_REG_AND:
					return "reg[op1] = reg[op1] & op2";
				case EnumOperation.OP_REG_OR:
					return "reg[op1] = reg[op1] | op2";
				case EnumOperation.OP_REG_XOR:
					return "reg[op1] = reg[op1] ^ op2";
				case EnumOperation.OP_REG_SHL:
					return "reg[op1] = reg[op1] << op2";
				case EnumOperation.OP_REG_SHR:
					return "reg[op1] = reg[op1] >> op2";
				case EnumOperation.OP_REG_JE:
					return "jmp equel";
				case EnumOperation.OP_REG_JNE:
					return "jmp not equel";
				case EnumOperation.OP_REG_SLEEP:
					return "sleep(reg[op1] us)";
				case EnumOperation.OP_REG_LAST:
					return "Last Reg";
			}
			return "";
		}
	}
}

namespace EsiToDict.P5xDictLibs
{
	static class DictSerialize
	{
		public static string SerializeToXmlString<T>(T obj)
		{
			var serializer = new XmlSerializer(typeof(T));
			using (var sw = new StringWriterWithEncoding(Encoding.UTF8))//全局UTF8
			{
				var settings = new XmlWriterSettings();
				settings.Encoding = Encoding.UTF8;
				settings.Indent = true;

				using (XmlWriter writer = XmlWriter.Create(sw, settings))
				{
					serializer.Serialize(writer, obj);
					return sw.ToString();
				}
			}
		}

		/// <summary>
		/// 将字典文件节点转化成为XML文本.
		/// </summary>
		/// <param name="dictFileForXml"></param>
		/// <returns></returns>
		public static string ToXml(this DictFileForXml dictFileForXml)
		{
			return SerializeToXmlString(dictFileForXml);
		}

		public class StringWriterWithEncoding : StringWriter
		{
			private readonly Encoding encoding;

			public StringWriterWithEncoding(Encoding encoding)
			{
				this.encoding = encoding;
			}
			public override Encoding Encoding
			{
				get
				{
					return encoding;
				}
			}
		}

	}
}

namespace EsiToDict.EsiFile
{
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
	[System.SerializableAttribute()]
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
	[System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
	public class EtherCATInfo
	{

		private string[] infoReferenceField;

		private EtherCATInfoVendor vendorField;

		private EtherCATInfoDescriptions descriptionsField;

		private string versionField;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("InfoReference")]
		public string[] InfoReference
		{
			get
			{
				return this.infoReferenceField;
			}
			set
			{
				this.infoReferenceField = value;
			}
		}

		/// <remarks/>
		public EtherCATInfoVendor Vendor
		{
			get
			{
				return this.vendorField;
			}
			set
			{
				this.vendorField = value;
			}
		}

		/// <remarks/>
		public EtherCATInfoDescriptions Descriptions
		{
			get
			{
				return this.descriptionsField;
			}
			set
			{
				this.descriptionsField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string Version
		{
			get
			{
				return this.versionField;
			}
			set
			{
				this.versionField = value;
			}
		}
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
	public class EtherCATInfoVendor : VendorType
	{

		private int fileVersionField;

		private bool fileVersionFieldSpecified;

		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public int FileVersion
		{
			get
			{
				return this.fileVersionField;
			}
			set
			{
				this.fileVersionField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool FileVersionSpecified
		{
			get
			{
				return this.fileVersionFieldSpecified;
			}
			set
			{
				this.fileVersionFieldSpecified = value;
			}
		}
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class VendorType
	{

		private string idField;

		private NameType[] nameField;

		private NameType[] commentField;

		private NameType[] uRLField;

		private string descriptionURLField;

		private object itemField;

		private ItemChoiceType itemElementNameField;

		private VendorSpecificType vendorSpecificField;

		private string uniqueNameField;

		/// <remarks/>
		public string Id
		{
			get
			{
				return this.idField;
			}
			set
			{
				this.idField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("Name")]
		public NameType[] Name
		{
			get
			{
				return this.nameField;
			}
			set
			{
				this.nameField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("Comment")]
		public NameType[] Comment
		{
			get
			{
				return this.commentField;
			}
			set
			{
				this.commentField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("URL")]
		public NameType[] URL
		{
			get
			{
				return this.uRLField;
			}
			set
			{
				this.uRLField = value;
			}
		}

		/// <remarks/>
		public string DescriptionURL
		{
			get
			{
				return this.descriptionURLField;
			}
			set
			{
				this.descriptionURLField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("Image16x14", typeof(string))]
		[System.Xml.Serialization.XmlElementAttribute("ImageData16x14", typeof(byte[]), DataType = "hexBinary")]
		[System.Xml.Serialization.XmlElementAttribute("ImageFile16x14", typeof(string))]
		[System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
		public object Item
		{
			get
			{
				return this.itemField;
			}
			set
			{
				this.itemField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public ItemChoiceType ItemElementName
		{
			get
			{
				return this.itemElementNameField;
			}
			set
			{
				this.itemElementNameField = value;
			}
		}

		/// <remarks/>
		public VendorSpecificType VendorSpecific
		{
			get
			{
				return this.vendorSpecificField;
			}
			set
			{
				this.vendorSpecificField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string UniqueName
		{
			get
			{
				return this.uniqueNameField;
			}
			set
			{
				this.uniqueNameField = value;
			}
		}
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.3081.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class NameType
	{
		public NameType()
		{
			this.lcIdField = "1033";
		}
		private string lcIdField;

		private string valueField;

		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute(DataType = "integer")]
		[System.ComponentModel.DefaultValueAttribute("1033")]
		public string LcId
		{
			get
			{
				return this.lcIdField;
			}
			set
			{
				this.lcIdField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlTextAttribute()]
		public string Value
		{
			get
			{
				return this.valueField;
			}
			set
			{
				this.valueField = value;
			}
		}
	}
}
