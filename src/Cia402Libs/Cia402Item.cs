namespace EsiToDict.Cia402Libs
{
    /// <summary>
    /// Object的一个子对象(SubIndex)
    /// </summary>
    public class Cia402Item
    {
        public Cia402Object Cia402Obj { get; set; }
        public uint Index => Cia402Obj.Index;
        public uint SubIndex { get; set; }
        public string Name { get; set; }
        public int BitSize { get; set; }
        public string DataType { get; set; }

        /// <summary>
        /// An item that no ESI object holds; it gets an object of its own that carries the index.
        /// </summary>
        public static Cia402Item New(uint index, uint subIndex, int bitSize, string name)
        {
            return new Cia402Item()
            {
                Cia402Obj = new Cia402Object() { Index = index },
                SubIndex = subIndex,
                BitSize = bitSize,
                Name = name,
            };
        }
    }
}
