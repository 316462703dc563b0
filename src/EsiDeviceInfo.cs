/*
 * Holds one device read from an ESI file: identity numbers, the slot PDO increment and its object
 * dictionary, which the reader assigns after construction. Lookups search the object list by index
 * and sub-index. GetPdoSpace splits each sync manager's capacity evenly across axes and pairs it
 * with each axis's mapping objects, and the capacity getters sum that result. Cia402ObjectArr must
 * be assigned before CountOfAxis or any lookup is used.
 */
using EsiToDict.Cia402Libs;
using System.Collections.Generic;
using System.Linq;

namespace EsiToDict
{
    /// <summary>
    /// 对应为一个设备，因为部分设备可能有多个轴
    /// </summary>
    public class EsiDeviceInfo
    {
        //---------------------------------------------Device Type信息区---------------------------------------
        #region DeviceType
        public string DeviceType { get; set; }
        public uint VId { get; set;  }
        public uint PId { get; set; }
        public uint Revision { get; set; }
        #endregion

        //---------------------------------------------Device的Axis信息区---------------------------------------
        #region Axis
        /// <summary>
        /// 此设备支持几个轴,需要有一套TxPdoSM和RxPdoSM
        /// </summary>
        int countOfAxis = -1;
        public int CountOfAxis
        {
            get
            {
                // A negative value means the count is not yet computed. The distinct AxisId values
                // over all objects are counted once and kept, so later changes to Cia402ObjectArr
                // are not reflected. Example: objects with AxisId 0, 0, 1 give 2.
                if (countOfAxis < 0)
                    countOfAxis = Cia402ObjectArr.Select(x => x.GetPdoInfo().AxisId).Distinct().Count();
                return countOfAxis;
            }
        }
        #endregion

        /// <summary>
        /// Flattens every object's items into one list, in object order and then item order.
        /// </summary>
        internal List<Cia402Item> GetCia402ItemArr()
        {
            var rst = new List<Cia402Item>();
            foreach (var obj in Cia402ObjectArr)
            {
                rst.AddRange(obj.ItemArr);
            }
            return rst;
        }

        /// <summary>
        /// 该设备的所有Object
        /// </summary>
        internal List<Cia402Object> Cia402ObjectArr { get; set; }

        /// <summary>
        /// True only when one object has the given index and also an item with the given sub-index;
        /// an index match alone is not enough.
        /// </summary>
        public bool IsExistObject(uint pdoIndx, uint pdoSubIndx)
        {
            return Cia402ObjectArr.Exists(x => x.Index == pdoIndx && x.ItemArr.Exists(y => y.SubIndex == pdoSubIndx));
        }

        public bool IsExistObject(uint pdoIndx)
        {
            return Cia402ObjectArr.Exists(x => x.Index == pdoIndx);
        }

        // 7186固定为RxSyncManager,7187固定为TxSyncManager
        internal Cia402Object RxSyncManager => Cia402ObjectArr.SingleOrDefault(x => x.Index == 7186);
        /// <summary>
        /// SingleOrDefault returns null when no object has the index and throws when several do.
        /// Decimal 7186 and 7187 equal 0x1C12 and 0x1C13.
        /// </summary>
        internal Cia402Object TxSyncManager => Cia402ObjectArr.SingleOrDefault(x => x.Index == 7187);

        /// <summary>
        /// SlotPdoIncrement= : 从ESI读取，如果未定义此量，取值为10,Xml可能会定义这个值
        /// </summary>
        public uint SlotPdoIncrement
        {
            get;
            internal set;
        }

        public int GetCapacityOfTxPdo()
        {
            return GetCapacityOfPdo(isTxPdo: true);
        }

        public int GetCapacityOfRxPdo()
        {
            return GetCapacityOfPdo(isTxPdo: false);
        }

        internal int GetCapacityOfPdo(bool isTxPdo)
        {
            var mapKind = isTxPdo ? Cia402Libs.Cia402PdoInfo.EnumCobjKind.TxPdo : Cia402Libs.Cia402PdoInfo.EnumCobjKind.RxPdo;
            // Sums the Capacity of every pair GetPdoSpace builds for the requested direction, so
            // it is zero when no pair exists.
            return GetPdoSpace().Where(x => x.MapKind == mapKind).Sum(pdoSpaceItem => pdoSpaceItem.Capacity);
        }

        /// <summary>
        /// 分析源ESI后得到的空间信息，包含了PdoXxx中的TxPdo|RxPdo,PdoAssign中的TxMapping|RxMapping
        /// </summary>
        /// <returns></returns>
        public List<PdoSpaceItem> GetPdoSpace()
        {
            var rst = new List<PdoSpaceItem>();
            var cs = new List<Cia402Libs.Cia402PdoInfo.EnumCobjKind>()
            {
                Cia402PdoInfo.EnumCobjKind.TxSyncManager,
                Cia402PdoInfo.EnumCobjKind.RxSyncManager
            };

            foreach (var smKind in cs)
            {
                // Single throws unless exactly one object reports this sync manager kind.
                var SM = Cia402ObjectArr.Single(x => x.GetPdoInfo().CobjKind == smKind);
                var mapKind = smKind == Cia402PdoInfo.EnumCobjKind.RxSyncManager ? Cia402PdoInfo.EnumCobjKind.RxPdo : Cia402PdoInfo.EnumCobjKind.TxPdo;
                // This is integer division: a capacity of 8 on 2 axes gives 4 per axis, and 7
                // gives 3, leaving the remainder unused.
                int capacityPerAxis = SM.GetPdoInfo().Capacity / CountOfAxis;
                for (int idxAxis = 0; idxAxis < CountOfAxis; idxAxis++)
                {
                    var cobjList = Cia402ObjectArr.Where(cobj => idxAxis == cobj.GetPdoInfo().AxisId && cobj.GetPdoInfo().CobjKind == mapKind).ToList();
                    // An axis with no mapping objects ends the loop for this sync manager, so
                    // later axes are skipped too.
                    if (!cobjList.Any())
                        break;

                    // At most capacityPerAxis mapping objects are kept per axis, in list order;
                    // extra ones get no space item.
                    cobjList.Take(System.Math.Min(capacityPerAxis, cobjList.Count)).ToList().ForEach(cobj =>
                    {
                        rst.Add(new PdoSpaceItem()
                        {
                            MapKind = mapKind,
                            AxisId = idxAxis,
                            syncManager = SM,
                            mappingObject = cobj
                        });
                    });
                }
            }

            return rst;
        }
    }
}
