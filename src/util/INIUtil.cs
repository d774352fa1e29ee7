/*
 * Reads and writes values in an INI file through the Windows private profile functions, always
 * against the file path given when the object was created. The path is a public field, so changing
 * it redirects every later read and write.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace JovialNotepad.util
{
    public class INIUtil
    {
        public String path;

        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal,
            int size, string filePath);

        public INIUtil(string INIPath)
        {
            path = INIPath;
        }

        public void IniWriteValue(string Section, string Key, string Value)
        {
            WritePrivateProfileString(Section, Key, Value, this.path);
        }

        public string IniReadValue(string Section, string Key)
        {
            // The size of 255 includes the terminating NUL, so values longer than 254 characters
            // come back truncated.
            var temp = new StringBuilder(255);
            // A missing section, key or file returns the default of "", so callers cannot tell an
            // absent key from an empty value.
            int i = GetPrivateProfileString(Section, Key, "", temp, 255, this.path);
            return temp.ToString();
        }
    }
}
