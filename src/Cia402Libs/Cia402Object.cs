/*
 * Holds one ESI object with its index, type and sub-items, and builds a Cia402PdoInfo from its
 * current values on request.
 */
using System.Collections.Generic;

namespace EsiToDict.Cia402Libs
{
    /// <summary>
    /// ESI中定义的一个Object
    /// </summary>
    public class Cia402Object
    {
        public EsiDeviceInfo Owner { get; set; }
        public uint Index { get; set; }
        public string Name { get; set; }
        public int BitSize { get; set; }
        public string RawDataType { get; set; }
        public Cia402DataType DataType { get; set; }
        public List<Cia402Item> ItemArr { get; set; }
        public bool IsPdoFixed { get; set; }

        /// <summary>
        /// A new info is built on every call, so it follows the current Index, BitSize and Owner;
        /// Owner supplies SlotPdoIncrement for mapping objects.
        /// </summary>
        public Cia402PdoInfo GetPdoInfo()
        {
            return new Cia402PdoInfo(this);
        }

        public override string ToString()
        {
            return string.Format("0x{0:X4} {1} Type:{2} BitSize:{3} IsPdoFixed:{4}", Index, Name, RawDataType, BitSize, IsPdoFixed);
        }
    }
}
