using Microsoft.Win32;

namespace ChaseWord
{
    /// <summary>Registers a file type with the shell: the extension, its description, icon and open command.</summary>
    public static class FileTypeRegister
    {
        /// <summary>True when the extension (".ncwd") has a key under HKEY_CLASSES_ROOT.</summary>
        public static bool FileTypeRegistered(string extendName)
        {
            using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(extendName))
            {
                return key != null;
            }
        }

        /// <summary>
        /// Writes HKCR\.ext = ext_FileType and, under HKCR\ext_FileType, the description, DefaultIcon and
        /// shell\open\command that starts ExePath with the file.
        /// </summary>
        public static void RegisterFileType(FileTypeRegInfo regInfo)
        {
            string typeName = regInfo.ExtendName.TrimStart('.') + "_FileType";
            using (RegistryKey extKey = Registry.ClassesRoot.CreateSubKey(regInfo.ExtendName))
            {
                extKey.SetValue("", typeName);
            }
            using (RegistryKey typeKey = Registry.ClassesRoot.CreateSubKey(typeName))
            {
                typeKey.SetValue("", regInfo.Description ?? "");
                using (RegistryKey iconKey = typeKey.CreateSubKey("DefaultIcon"))
                {
                    iconKey.SetValue("", regInfo.IconPath + ",0");
                }
                using (RegistryKey commandKey = typeKey.CreateSubKey(@"shell\open\command"))
                {
                    commandKey.SetValue("", "\"" + regInfo.ExePath + "\" \"%1\"");
                }
            }
        }
    }
}
