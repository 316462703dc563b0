/*
 * Exceptions raised by the ESI reader; the duplication variant keeps the device type for callers.
 */
using System;

namespace EsiToDict
{
    public class EsiToDictException : Exception
    {
        public EsiToDictException(string errmsg) : base(errmsg)
        {

        }
    }
    public class DeviceTypeDuplicationException : EsiToDictException
    {
        public string DeviceType { get; }
        /// <summary>
        /// The type also appears in the message, but the property lets callers read it without
        /// parsing text.
        /// </summary>
        public DeviceTypeDuplicationException(string deviceType) : base("检测到ESI中出现了重复的DeviceType:" + deviceType)
        {
            DeviceType = deviceType;
        }
    }

}
