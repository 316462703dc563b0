using EsiToDict.P5xDictLibs;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace EsiToDict.BsCfgIniLibs
{
    /// <summary>
    /// BusServoConfig.ini: one section per registered dict, named as the dict file is.
    /// </summary>
    public class BusservoConfigIni
    {
        private const string INI_FILE_NAME = "BusServoConfig.ini";

        private string folder;

        public BusservoConfigIni(string busservoIniDir)
        {
            SetOutputFolder(busservoIniDir);
        }

        public void SetOutputFolder(string busservoIniDir)
        {
            this.folder = busservoIniDir;
        }

        public string IniFilePath { get => Path.Combine(folder, INI_FILE_NAME); }

        public bool IsIniExists()
        {
            return File.Exists(IniFilePath);
        }

        /// <summary>
        /// Writes the device's section, replacing an earlier one of the same name and keeping the
        /// others. Creates the INI when there is none.
        /// </summary>
        public bool RegisterToIni(string deviceName, uint vendorId, uint productCode)
        {
            string dictName = DictHelper.GenerateDictName(deviceName, vendorId, productCode);
            string header = "[" + dictName + "]";

            var lines = IsIniExists() ? File.ReadAllLines(IniFilePath).ToList() : new List<string>();
            int start = lines.FindIndex(x => x.Trim() == header);
            if (start >= 0)
            {
                int end = lines.FindIndex(start + 1, x => x.Trim().StartsWith("["));
                lines.RemoveRange(start, (end < 0 ? lines.Count : end) - start);
            }

            lines.Add(header);
            lines.Add("DeviceName=" + deviceName);
            lines.Add("VenderId=" + DictHelper.To0xHex(vendorId));
            lines.Add("ProductCode=" + DictHelper.To0xHex(productCode));
            lines.Add("Dict=" + dictName + ".dict");

            File.WriteAllLines(IniFilePath, lines);
            return true;
        }
    }
}
