// Replacement for the Registry add-on library of the BASIC compiler: reads and writes registry keys
// under a chosen root, handed on to Microsoft.Win32.Registry (Mono keeps a file-based registry).
using Microsoft.Win32;

namespace Registry
{
    public class Registry
    {
        RegistryKey root = global::Microsoft.Win32.Registry.CurrentUser;

        // 0x80000000 classes root, 0x80000001 current user, 0x80000002 local machine, 0x80000003 users.
        public void RootKey(uint hive)
        {
            root = RegistryKey.OpenBaseKey((RegistryHive)unchecked((int)hive), RegistryView.Default);
        }

        public object GetValue(string key, string name)
        {
            using (RegistryKey k = root.OpenSubKey(key.TrimEnd('\\')))
                return k == null ? null : k.GetValue(name);
        }

        public string[] GetSubKeyNames(string key)
        {
            using (RegistryKey k = root.OpenSubKey(key.TrimEnd('\\')))
                return k == null ? new string[0] : k.GetSubKeyNames();
        }

        public string[] GetValueNames(string key)
        {
            using (RegistryKey k = root.OpenSubKey(key.TrimEnd('\\')))
                return k == null ? new string[0] : k.GetValueNames();
        }

        public void CreateSubKey(string parent, string key)
        {
            parent = parent.TrimEnd('\\');
            root.CreateSubKey(parent == "" ? key : parent + "\\" + key).Close();
        }

        public void SetStringValue(string key, string name, string value)
        {
            using (RegistryKey k = root.CreateSubKey(key.TrimEnd('\\')))
                k.SetValue(name, value, RegistryValueKind.String);
        }
    }
}
