/*
 * Reads and writes key/value pairs in a Windows INI file through the kernel32 private-profile
 * functions, and maps a missing or blank section name to "Default". Deletion goes through Write,
 * with a null value removing a key and a null key removing a whole section.
 */
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace Solridex.Editor.Spellchecking.Sentry
{
    class IniFile
    {
        #region Read and write methods that wrap the native Win32 API

        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        static extern long WritePrivateProfileString(string section, string key, string value, string filePath);
        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        static extern int GetPrivateProfileString(string section, string key, string defValue, StringBuilder value, int size, string filePath);

        private string GetSectionName(string section)
        {
            if (string.IsNullOrWhiteSpace(section)) return DEFAULT_SECTION_NAME;
            return section;
        }
        #endregion

        private readonly string DEFAULT_SECTION_NAME = "Default";

        private readonly string _path;

        public IniFile(string path)
        {
            // Resolved to an absolute path once, so later changes to the current directory do not
            // change which file is used.
            _path = Path.GetFullPath(path);

        }

        public string Read(string key, string section = null)
        {
            // Values are read into a 1024-character buffer, and a missing key yields an empty
            // string.
            var sb = new StringBuilder(1024);

            GetPrivateProfileString(GetSectionName(section), key, string.Empty, sb, sb.Capacity, _path);

            return sb.ToString();
        }

        public void Write(string key, string value, string section = null)
        {
            WritePrivateProfileString(GetSectionName(section), key, value, _path);
        }

        public void DeleteKey(string key, string section = null)
        {
            Write(key, null, GetSectionName(section));
        }

        public void DeleteSection(string section = null)
        {
            Write(null, null, GetSectionName(section));
        }

        public bool KeyExists(string key, string section = null)
        {
            // A key stored with an empty value also reports false.
            return Read(key, GetSectionName(section)).Length > 0;
        }
    }
}
