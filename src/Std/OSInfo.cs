using System;
using System.IO;
using System.Linq;

namespace LogicPaletStd
{
    /// <summary>
    /// Tells the Linux distribution for the few style corrections that depend on it.
    /// </summary>
    public static class OSInfo
    {
        public enum EnumDistribution
        {
            Other,
            Lubuntu,
            Elementary
        }

        /// <summary>
        /// Elementary when /etc/os-release says ID=elementary, Lubuntu when the desktop session is
        /// Lubuntu (in any case), else Other.
        /// </summary>
        public static EnumDistribution LinuxDistribution
        {
            get
            {
                if (File.Exists("/etc/os-release") && File.ReadLines("/etc/os-release").Contains("ID=elementary"))
                {
                    return EnumDistribution.Elementary;
                }
                if (string.Equals(Environment.GetEnvironmentVariable("DESKTOP_SESSION"), "Lubuntu", StringComparison.OrdinalIgnoreCase))
                {
                    return EnumDistribution.Lubuntu;
                }
                return EnumDistribution.Other;
            }
        }
    }
}
