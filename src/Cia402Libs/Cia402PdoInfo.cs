namespace EsiToDict.Cia402Libs
{
    /// <summary>
    /// What an object is for the process data: its kind, the axis it belongs to, and how much it
    /// can hold.
    /// </summary>
    public class Cia402PdoInfo
    {
        public enum EnumCobjKind
        {
            RxSyncManager,
            TxSyncManager,
            RxPdo,
            TxPdo,
            Other,
        }

        public EnumCobjKind CobjKind { get; }

        public uint AxisId { get; }

        /// <summary>
        /// A sync manager: how many mapping objects it takes; a mapping object: how many entries.
        /// Counted from the BitSize, since sub-index 0 takes 16 bits, an SM entry 16 and a mapping
        /// entry 32.
        /// </summary>
        public int Capacity { get; }

        public Cia402PdoInfo(Cia402Object cobj)
        {
            uint index = cobj.Index;
            if (index == 0x1C12 || index == 0x1C13)
            {
                CobjKind = index == 0x1C12 ? EnumCobjKind.RxSyncManager : EnumCobjKind.TxSyncManager;
                Capacity = (cobj.BitSize - 16) / 16;
            }
            else if (index >= 0x1600 && index <= 0x17FF || index >= 0x1A00 && index <= 0x1BFF)
            {
                uint first = index < 0x1A00 ? 0x1600u : 0x1A00u;
                CobjKind = index < 0x1A00 ? EnumCobjKind.RxPdo : EnumCobjKind.TxPdo;
                AxisId = (index - first) / cobj.Owner.SlotPdoIncrement;
                Capacity = (cobj.BitSize - 16) / 32;
            }
            else
            {
                CobjKind = EnumCobjKind.Other;
                // 每个轴的对象相隔0x800
                if (index >= 0x6000 && index <= 0x9FFF)
                    AxisId = (index - 0x6000) / 0x800;
            }
        }
    }
}
