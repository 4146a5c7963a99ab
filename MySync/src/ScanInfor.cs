/*
 * Fills a caller-supplied HardWares object with hardware identifiers read from WMI, and offers
 * helpers for digit sums and for a registry walk. The constructor runs six WMI queries in turn and
 * keeps one trimmed property from the first instance each returns. If a query returns nothing, its
 * field is left as it was. loopForKey descends through keyNames level by level and leaves the
 * deepest key it opens in targetKey.
 */
using Microsoft.Win32;
using System;
using System.Management;

namespace MySync
{
    public class ScanInfor
    {
        /// <summary>
        /// Set by loopForKey only when it reaches index 3 of keyNames; this can be null if that
        /// last subkey could not be opened.
        /// </summary>
        private RegistryKey targetKey = null;
        /// <summary>
        /// Lowercase path segments, read in order by loopForKey; subkey names are lowercased before
        /// they are compared with these.
        /// </summary>
        private string[] keyNames = new string[] { "system", "currentcontrolset", "enum", "ide" };

        /// <summary>
        /// 采集硬件信息
        /// </summary>
        /// <param name="hd">硬件集合类</param>
        public ScanInfor(ref HardWares hd)
        {
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("select * from Win32_PhysicalMedia");
            foreach (ManagementObject queryObj in searcher.Get())
            {
                // Only the first instance is read. A null SerialNumber makes ToString throw, and
                // that exception leaves the constructor.
                hd.mediaSerialNo = queryObj["SerialNumber"].ToString().Trim();
                break;
            }

            searcher = new ManagementObjectSearcher("select * from Win32_Processor");
            foreach (ManagementObject queryObj in searcher.Get())
            {
                // Only the processor query catches errors, storing a fixed marker string in place
                // of the id.
                try
                {
                    hd.processorId = queryObj["ProcessorId"].ToString().Trim();
                    break;
                }
                catch (Exception)
                {
                    hd.processorId = "getProcessorIdFailure";
                    break;
                }
            }
            searcher = new ManagementObjectSearcher("select * from Win32_OperatingSystem");
            foreach (ManagementObject queryObj in searcher.Get())
            {
                hd.systemBuildNo = queryObj["BuildNumber"].ToString().Trim();
                break;
            }
            searcher = new ManagementObjectSearcher("select * from Win32_USBController");
            foreach (ManagementObject queryObj in searcher.Get())
            {
                hd.USBDeviceID = queryObj["DeviceID"].ToString().Trim();
                break;
            }
            searcher = new ManagementObjectSearcher("select * from Win32_CDROMDrive");
            foreach (ManagementObject queryObj in searcher.Get())
            {
                hd.CDROMSerialNo = queryObj["DeviceID"].ToString().Trim();
                break;
            }
            searcher = new ManagementObjectSearcher("select * from Win32_BaseBoard");
            foreach (ManagementObject queryObj in searcher.Get())
            {
                hd.BaseBordSerialNo = queryObj["SerialNumber"].ToString().Trim();
                break;
            }
        }
        /// <summary>
        /// 递归求和函数
        /// </summary>
        public static int plus(string comeStr)
        {
            // Each character must be a decimal digit, or Convert throws; an empty string returns
            // 0.
            int sum = 0;
            char tempChar;
            foreach (var item in comeStr)
            {
                tempChar = item;
                sum += Convert.ToInt32(tempChar.ToString());
            }
            int returnSum = sum;
            // Repeats the sum until one digit remains, e.g. "9875" gives 29, then 11, then 2.
            if (sum > 9)
            {
                returnSum = plus(sum.ToString());
            }
            return returnSum;
        }
        /// <summary>
        /// 查找磁盘序列号（递归函数）
        /// </summary>
        private void loopForKey(int i, RegistryKey upKey)
        {
            RegistryKey tempKey;
            tempKey = upKey.OpenSubKey(keyNames[i]);
            // Index 3 is the last segment, "ide", so recursion stops once it is opened.
            if (i == 3)
            {
                targetKey = tempKey;
                return;
            }
            string[] subKeyNames = tempKey.GetSubKeyNames();
            foreach (var item in subKeyNames)
            {
                // Each child whose lowercased name equals the next segment is recursed into, so a
                // match at a later level overwrites targetKey.
                if (item.ToLower() == keyNames[i + 1])
                {
                    loopForKey(i + 1, tempKey);
                }
            }
            return;
        }
    }
}
