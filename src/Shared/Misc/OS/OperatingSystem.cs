/*
 * Reads the OS version string through a WMI query on Win32_OperatingSystem and splits it into
 * three numbers held by an OperatingSystem instance. CreateSystemInfo returns null rather than
 * throwing when anything fails, so callers must check for null.
 */
using System;

namespace GalviDex.Shared.Misc.OS {
    public class OperatingSystem {
        public static OperatingSystem CreateSystemInfo() {
            try {
                System.Management.ManagementObjectSearcher mos = new System.Management.ManagementObjectSearcher(@"root\CIMV2", "SELECT * FROM Win32_OperatingSystem");

                uint version = 0;
                uint subVersion = 0;
                uint build = 0;

                // The query must return exactly one object; Get() is called again by the foreach
                // below, so the query runs twice.
                if (mos.Get().Count != 1) {
                    throw new FormatException();
                }
                foreach (System.Management.ManagementObject queryObj in mos.Get()) {
                    // The version must have exactly three dot-separated unsigned parts, e.g.
                    // "10.0.19045" gives 10, 0 and 19045, while "10.0" or a four-part string is
                    // rejected.
                    string[] version_split = queryObj["Version"].ToString().Split('.');

                    if (version_split.Length != 3) {
                        throw new FormatException();
                    }

                    if (!uint.TryParse(version_split[0], out version)) {
                        throw new FormatException();
                    }

                    if (!uint.TryParse(version_split[1], out subVersion)) {
                        throw new FormatException();
                    }

                    if (!uint.TryParse(version_split[2], out build)) {
                        throw new FormatException();
                    }
                }
                return new OperatingSystem { Version = version, SubVersion = subVersion, BuildNumber = build };
            } catch {
                return null;
            }
        }

        public uint Version { get; set; }
        public uint SubVersion { get; set; }
        public uint BuildNumber { get; set; }

        public override string ToString() {
            // Rebuilds the same dotted three-part form that was parsed.
            return $"{Version}.{SubVersion}.{BuildNumber}";
        }
    }
}
