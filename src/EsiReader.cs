/*
 * Reads an EtherCAT ESI XML file and turns each described device into an EsiDeviceInfo with its
 * object dictionary. LoadEsi must run first, because every other method reads the deserialized
 * document it stores. GetDeviceInfoArr builds the devices. For each one it collects the data types
 * and reads the objects, drops objects whose type is undefined, expands the rest into sub-items
 * and marks objects listed as fixed PDOs. LastWarning is cleared when loading or building starts
 * and afterwards holds only the most recent warning.
 */
using EsiToDict.Cia402Libs;
using EsiToDict.EsiFile;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace EsiToDict
{
    public class EsiReader
    {
        /// <summary>
        /// The deserialized document, set by LoadEsi; it stays null until then, and the other
        /// methods use it without a check.
        /// </summary>
        EtherCATInfo _infoInEsi;

        /// <summary>
        /// 清空方法中先削空LastWarning
        /// </summary>
        public string LastWarning { get; private set; }

        /// <summary>
        /// 从指定目录加载1 ESI 文件
        /// </summary>
        /// <param name="esiPath"></param>
        public void LoadEsi(string esiPath)
        {
            LastWarning = string.Empty;
            // The stream is opened read-only and is closed by the using block even when
            // deserialization throws.
            using (var fsiRead = new FileStream(esiPath, FileMode.Open, FileAccess.Read))
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(EtherCATInfo));
                // Malformed XML or a root that does not match EtherCATInfo makes XmlSerializer
                // throw InvalidOperationException, which leaves any previous document in place.
                _infoInEsi = (EtherCATInfo)xmlSerializer.Deserialize(fsiRead);
            }

            System.Console.WriteLine("成功读入ESI文件" + esiPath);
        }

        /// <summary>
        /// 得到所有的Device这个名称
        /// </summary>
        /// <returns></returns>
        private List<string> GetDeviceNameArr()
        {
            // Returns one name per device, in file order; duplicate type names are kept.
            var names = _infoInEsi.Descriptions.Devices.Select(x => x.Type.Value).ToList();
            Console.WriteLine("获得Device名有" + string.Join("; ", names));
            return names;
        }

        /// <summary>
        /// 清空方法中先削空LastWarning
        /// </summary>
        public List<EsiDeviceInfo> GetDeviceInfoArr()
        {
            LastWarning = string.Empty;

            var tarrRst = new List<EsiDeviceInfo>();

            foreach (var esiDev in _infoInEsi.Descriptions.Devices)
            {
                // The vendor ID comes from the file-level Vendor element, so every device from one
                // file shares it.
                var devInfoItem = new EsiDeviceInfo()
                {
                    DeviceType = esiDev.Type.Value,
                    VId = Cia402Helper.RawNum2Uint(_infoInEsi.Vendor.Id),
                    PId = Cia402Helper.RawNum2Uint(esiDev.Type.ProductCode),
                    Revision = Cia402Helper.RawNum2Uint(esiDev.Type.RevisionNo),
                    SlotPdoIncrement = CalcSlotPdoIncrement(esiDev),
                };

                tarrRst.Add(devInfoItem);
            }

            foreach (var deviceInfo in tarrRst)
            {
                // Objects are filled in a second pass. GetAllEsiObject throws
                // DeviceTypeDuplicationException when a type name is not unique, so one such
                // device aborts the whole call and nothing is returned.
                deviceInfo.Cia402ObjectArr = GetAllEsiObject(deviceInfo);
            }

            Console.WriteLine("获得Device名有" + string.Join("; ", _infoInEsi.Descriptions.Devices.Select(x => x.Type.Value)));

            return tarrRst;
        }

        /// <summary>
        /// 计算SlotPdoIncrement
        /// </summary>
        internal uint CalcSlotPdoIncrement(EtherCATInfoDescriptionsDevice dev)
        {
            uint rt;
            // A missing Slots element, or a value that uint.TryParse rejects, gives 10. For
            // example, "5" gives 5, while null, "-1" or a prefixed hex form give 10.
            return (uint.TryParse(dev.Slots?.SlotPdoIncrement, out rt) ? rt : 10);
        }

        /// <summary>
        /// 得到本ESI文件中此ESI对象中的Object数组
        /// </summary>
        /// <param name="devInfo"></param>
        /// <returns></returns>
        private List<Cia402Object> GetAllEsiObject(EsiDeviceInfo devInfo)
        {
            var name = devInfo.DeviceType;
            // Data types are read first, and this call throws when the device type does not match
            // exactly one device.
            var allDataTypeArr = GetAllDataType(name);

            // 取得此硬件的Dictionary
            var esiTheDevice = _infoInEsi.Descriptions.Devices.Single(x => x.Type.Value == name);

            // 取得本设备的Object数组

            List<Cia402Object> esiObjArr = new List<Cia402Object>();
            foreach (var item in esiTheDevice.Profile)
            {
                // Only profile items that are dictionaries carry objects; any other profile
                // content is skipped.
                var itemRaw = item.Item as DictionaryType;
                if (itemRaw == null)
                    continue;

                //本行读入了包括0x1606,0x1a06,0x1a00,0x1c12,0x1c13,0x6000这样的所有ESI定义的对象，
                //不要求哪个有，哪个没有，以ESI中的定义出现的为准 
                foreach (var objRaw in itemRaw.Objects)
                {
                    string indexS = objRaw.Index.Value;
                    // The index text goes through RawNum2Uint, and only the first Name entry is
                    // used; First throws if the object has none.
                    var cia402Object = new Cia402Object()
                    {
                        Owner = devInfo,
                        Index = Cia402Helper.RawNum2Uint(indexS),
                        Name = objRaw.Name.First().Value,
                        BitSize = objRaw.BitSize,
                        RawDataType = objRaw.Type,
                    };

                    esiObjArr.Add(cia402Object);
                }
            }

            #region 对每一个ESIObject,其对应的数据类型存在与否检测

            foreach (var esiObj in esiObjArr)
            {
                // Matches by type name across all profiles and throws if two collected data types
                // share that name.
                var dt = allDataTypeArr.SingleOrDefault(y => y.Name == esiObj.RawDataType);
                // 如果esiObj中使用了不规范的datatype，记录警告
                if (dt == null)
                {
                    string warningMsg = "ESI文件不合规,其Object<" + esiObj.Name + "><" + Cia402Helper.To0xHex(esiObj.Index) + ">使用了未定义的Type<" + esiObj.RawDataType + ">";
                    System.Console.WriteLine(warningMsg);
                    // Each missing type overwrites LastWarning, so only the last one survives.
                    LastWarning = warningMsg;
                }
                esiObj.DataType = dt;
            }

            // Objects with an undefined type are dropped here, so GetAllEsiItem can rely on
            // DataType being set.
            esiObjArr.RemoveAll(x => x.DataType == null);



            #endregion

            foreach (var esiObj in esiObjArr)
            {
                esiObj.ItemArr = GetAllEsiItem(esiObj);
            }

            // 处理PdoMapping,将 <Fixed>1</Fixed>属性值为1的Object标记为IsPdoFixed
            GetFixedPdoMapping(name).ForEach(x =>
            {
                // A fixed PDO index that is not among the kept objects, for example one dropped
                // for an unknown type, marks nothing.
                esiObjArr.Where(y => x == y.Index).ToList().ForEach(y => y.IsPdoFixed = true);
            });

            return esiObjArr;

        }

        /// <summary>
        /// 得到Object的每个子对象
        /// </summary>
        /// <param name="esiObj"></param>
        /// <returns></returns>
        private List<Cia402Item> GetAllEsiItem(Cia402Object esiObj)
        {
            List<Cia402Item> tarrRst = new List<Cia402Item>();
            var tdataType = esiObj.DataType;

            // A type with no sub-items yields one item at sub-index 0 that carries the object's
            // own name, size and type.
            if (tdataType.SubItemArr == null || tdataType.SubItemArr.Count == 0)
            {
                //返回包含这个Obj的Item
                var curItem = new Cia402Item()
                {
                    Cia402Obj = esiObj,
                    Name = esiObj.Name,
                    BitSize = esiObj.BitSize,
                    SubIndex = 0,//数据名从0开始计数
                    DataType = esiObj.RawDataType,
                };
                tarrRst.Add(curItem);
            }
            else
            {
                //遍历subitem构建成数组
                foreach (var subItem in tdataType.SubItemArr)
                {
                    // Creates one item per sub-item, in the data type's order, and takes the
                    // sub-index, name, size and type from the sub-item rather than from the
                    // object.
                    var curItem = new Cia402Item()
                    {
                        Cia402Obj = esiObj,
                        Name = subItem.Name,
                        BitSize = subItem.BitSize,
                        SubIndex = subItem.SubIdx,//数据名从0开始计数
                        DataType = subItem.RawDataType,
                    };
                    tarrRst.Add(curItem);
                }
            }

            return tarrRst;

        }

        /// <summary>
        /// 先假定src文件为合规的ESI文件
        /// </summary>
        /// <returns></returns>
        public List<Cia402DataType> GetAllDataType(string deviceType)
        {
            // Matches by type name. Zero matches throw DeviceTypeDuplicationException after
            // setting LastWarning, and so do several.
            var theDevices = _infoInEsi.Descriptions.Devices.Where(x => x.Type.Value == deviceType).ToList();

            if (theDevices.Count != 1)
            {
                string errMsg = "检测到ESI中出现了重复的DeviceType:" + deviceType + ",请采用合规ESI";
                LastWarning = errMsg;
                Console.WriteLine(errMsg);
                throw new DeviceTypeDuplicationException(deviceType);
            }

            var device = theDevices.Single();

            var rstArr = new List<Cia402DataType>();
            //ESI的文件设计的结构是devType->Profile[],因此必须搜索完所有的Profile,但许多设备只有1个Profile
            foreach (var profile in device.Profile)
            {
                // Data types from every dictionary profile go into one list, so a name defined in
                // two profiles appears twice.
                if (!(profile.Item is DictionaryType profileRaw))
                    continue;

                foreach (var dataType in profileRaw.DataTypes)
                {
                    var dt = new Cia402DataType()
                    {
                        Name = dataType.Name,
                        BitSize = dataType.BitSize,
                        SubItemArr = GetSubDataType(dataType.Items)
                    };

                    rstArr.Add(dt);
                }
            }

            return rstArr;
        }

        /// <summary>
        /// 得到DataType的SubItem列表
        /// </summary>
        private List<Cia402DataType.SubItem> GetSubDataType(object[] items)
        {
            // Returns null, not an empty list, when the type has no Items; GetAllEsiItem treats
            // both as a type without sub-items.
            if (items == null)
                return null;

            var rst = new List<Cia402DataType.SubItem>();
            foreach (var item in items)
            {
                // Entries that are not SubItemType are skipped.
                var itemRaw = item as SubItemType;
                if (itemRaw == null)
                    continue;
                // SubIdx is converted through RawNum2Uint, as object indexes are.
                var subItem = new Cia402DataType.SubItem()
                {
                    SubIdx = Cia402Helper.RawNum2Uint(itemRaw.SubIdx),
                    Name = itemRaw.Name,
                    BitSize = itemRaw.BitSize,
                    BitOffs = itemRaw.BitOffs,
                    RawDataType = itemRaw.Type,
                };

                rst.Add(subItem);
            }

            return rst;
        }

        /// <summary>
        /// 得到Fixed的Mapping的Index列表
        /// </summary>
        private List<uint> GetFixedPdoMapping(string deviceType)
        {
            // Throws unless exactly one device has this type.
            var device = _infoInEsi.Descriptions.Devices.Single(x => x.Type.Value == deviceType);
            var listFixedPdoObj = new List<uint>();

            if (device.RxPdo != null)
            {
                // Rx fixed indexes are added first and then Tx ones. An index listed twice is
                // harmless, because marking an object fixed twice has the same effect.
                var fixedPdoItem = device.RxPdo.Where(x => x.Fixed).Select(x => Cia402Helper.RawNum2Uint(x.Index.Value));
                listFixedPdoObj.AddRange(fixedPdoItem);
            }

            if (device.TxPdo != null)
            {
                var fixedPdoItem = device.TxPdo.Where(x => x.Fixed).Select(x => Cia402Helper.RawNum2Uint(x.Index.Value));
                listFixedPdoObj.AddRange(fixedPdoItem);
            }

            return listFixedPdoObj;
        }

        #region 构造函数和析构函数

        /// <summary>
        /// Nothing is set up here; LoadEsi must be called before any other method.
        /// </summary>
        public EsiReader()
        {
        }

        #endregion
    }
}
