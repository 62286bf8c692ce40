using System;
using System.IO;
using System.Linq;
using Microsoft.Win32;

namespace MivoVo.Utils
{
    /// <summary>
    /// Rozpoznaje maszynę wirtualną po producencie i modelu komputera podanym przez BIOS.
    /// </summary>
    public static class VirtualMachineDetector
    {
        private static readonly string[] Hypervisors = { "VMware", "VirtualBox", "QEMU", "KVM", "Xen", "Hyper-V", "Virtual Machine", "Parallels", "Bochs" };

        /// <summary>
        /// Zwraca true, gdy maszyna jest wirtualna; reason podaje wtedy nazwę hipernadzorcy.
        /// </summary>
        public static bool Assert(out string reason)
        {
            string system = string.Join(" ", GetSystemDescription());
            reason = Hypervisors.FirstOrDefault(name => system.IndexOf(name, StringComparison.InvariantCultureIgnoreCase) >= 0);
            return reason != null;
        }

        private static string[] GetSystemDescription()
        {
            using (RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("HARDWARE\\DESCRIPTION\\System\\BIOS"))
            {
                if (key != null)
                    return new[] { key.GetValue("SystemManufacturer") as string, key.GetValue("SystemProductName") as string };
            }
            // Poza Windows opis daje DMI jądra Linuksa.
            return new[] { "sys_vendor", "product_name" }
                .Select(name => Path.Combine("/sys/class/dmi/id", name))
                .Select(path => File.Exists(path) ? File.ReadAllText(path).Trim() : null)
                .ToArray();
        }
    }
}
