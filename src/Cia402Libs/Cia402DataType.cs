/*
 * Holds one data type read from an ESI: its name, its total bit size, and the sub-items laid out
 * inside it, each with its own index, bit size, bit offset and raw type name.
 */
using System.Collections.Generic;

namespace EsiToDict.Cia402Libs
{
    /// <summary>
    /// 一个ESI中定义的DataType
    /// </summary>
    public class Cia402DataType
    {
        public string Name { get; set; }
        public int BitSize { get; set; }
        public List<SubItem> SubItemArr { get; set; }

        public class SubItem
        {
            public uint SubIdx { get; set; }
            public string Name { get; set; }
            public int BitSize { get; set; }
            public int BitOffs { get; set; }
            public string RawDataType { get; set; }
        }
    }
}
