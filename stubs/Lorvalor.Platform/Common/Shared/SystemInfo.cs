// Stands in for the Lorvalor platform library Lorvalor.Platform.Common.

using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace Lorvalor.Platform.Common.Shared
{
    public static class SystemInfo
    {
        public class General
        {
            public static General Instance { get; } = new General();

            private General()
            {
            }

            /// <summary>
            /// Reads the current memory figures from the operating system on every call.
            /// </summary>
            public MemoryInfo Memory => new MemoryInfo(Environment.OSVersion.Platform == PlatformID.Win32NT
                ? ReadWindowsTotalPhys()
                : ReadProcMemTotal());

            private static ulong ReadWindowsTotalPhys()
            {
                var status = new MemoryStatusEx { Length = (uint)Marshal.SizeOf(typeof(MemoryStatusEx)) };
                if (!GlobalMemoryStatusEx(ref status))
                    throw new Win32Exception(Marshal.GetLastWin32Error());

                return status.TotalPhys;
            }

            // The line reads like "MemTotal:       16314972 kB".
            private static ulong ReadProcMemTotal()
            {
                var line = File.ReadLines("/proc/meminfo").First(l => l.StartsWith("MemTotal:"));
                var parts = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                return ulong.Parse(parts[1]) * 1024;
            }

            [DllImport("kernel32.dll", SetLastError = true)]
            private static extern bool GlobalMemoryStatusEx(ref MemoryStatusEx buffer);

            [StructLayout(LayoutKind.Sequential)]
            private struct MemoryStatusEx
            {
                public uint Length;
                public uint MemoryLoad;
                public ulong TotalPhys;
                public ulong AvailPhys;
                public ulong TotalPageFile;
                public ulong AvailPageFile;
                public ulong TotalVirtual;
                public ulong AvailVirtual;
                public ulong AvailExtendedVirtual;
            }
        }

        public class MemoryInfo
        {
            internal MemoryInfo(ulong totalPhys)
            {
                TotalPhys = totalPhys;
            }

            /// <summary>
            /// Total physical memory in bytes.
            /// </summary>
            public ulong TotalPhys { get; }
        }
    }
}
