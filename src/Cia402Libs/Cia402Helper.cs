using EsiToDict.P5xDictLibs;
using System.Globalization;

namespace EsiToDict.Cia402Libs
{
    public static class Cia402Helper
    {
        /// <summary>
        /// Reads a number as the ESI writes it (#x1C12), as the command line and the CSVs write it
        /// (0x50000001), or as plain decimal. An absent value gives 0.
        /// </summary>
        public static uint RawNum2Uint(string rawNum)
        {
            if (rawNum == null)
                return 0;

            var text = rawNum.Trim();
            if (text.StartsWith("#x") || text.ToLower().StartsWith("0x"))
                return uint.Parse(text.Substring(2), NumberStyles.HexNumber);

            return uint.Parse(text);
        }

        public static string To0xHex(uint num)
        {
            return DictHelper.To0xHex(num);
        }
    }
}
