using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;



namespace QuameTix
{
    /// <summary>
    /// Reads and writes a Windows INI file through the kernel32 profile API, using the path given
    /// at construction.
    /// </summary>
    public class JalvirixIni
    {
        public static class NativeMethods
        {
            [DllImport("kernel32", CharSet = CharSet.None, ExactSpelling = false, EntryPoint = "WritePrivateProfileString")]
            private static extern long _WritePrivateProfileString([MarshalAs(UnmanagedType.LPStr)] string section, [MarshalAs(UnmanagedType.LPStr)] string key, [MarshalAs(UnmanagedType.LPStr)] string val, [MarshalAs(UnmanagedType.LPStr)] string filePath);
            [DllImport("kernel32", CharSet = CharSet.None, ExactSpelling = false, EntryPoint = "GetPrivateProfileString")]
            private static extern int _GetPrivateProfileString([MarshalAs(UnmanagedType.LPStr)] string section, [MarshalAs(UnmanagedType.LPStr)] string key, [MarshalAs(UnmanagedType.LPStr)] string def, StringBuilder retVal, int size, [MarshalAs(UnmanagedType.LPStr)] string filePath);
            /// <summary>
            /// These overloads pass 0 as a null section or key, which makes the API list all
            /// section names or all key names as strings ending in zero bytes.
            /// </summary>
            [DllImport("kernel32", CharSet = CharSet.None, ExactSpelling = false, EntryPoint = "GetPrivateProfileString")]
            private static extern int _GetPrivateProfileString(string Section, int Key, string Value, [MarshalAs(UnmanagedType.LPArray)] byte[] Result, int Size, string FileName);
            [DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
            private static extern int _GetPrivateProfileString(int Section, string Key, string Value, [MarshalAs(UnmanagedType.LPArray)] byte[] Result, int Size, string FileName);

            public static long WritePrivateProfileString(string section, string key, string val, string filePath)
            {
                return _WritePrivateProfileString(section, key, val, filePath);
            }
            public static int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath)
            {
                return _GetPrivateProfileString(section, key, def, retVal, size, filePath);
            }
            public static int GetPrivateProfileString(string Section, int Key, string Value, [MarshalAs(UnmanagedType.LPArray)] byte[] Result, int Size, string FileName)
            {
                return _GetPrivateProfileString(Section, Key, Value, Result, Size, FileName);
            }
            public static int GetPrivateProfileString(int Section, string Key, string Value, [MarshalAs(UnmanagedType.LPArray)] byte[] Result, int Size, string FileName)
            {
                return _GetPrivateProfileString(Section, Key, Value, Result, Size, FileName);
            }
        }

        private string path;
        #region Constructor
        public JalvirixIni(string INIPath)
        {
            path = INIPath;
        }
        #endregion

        /// <summary>
        /// A null Key deletes the whole section, and a null Value deletes the key.
        /// </summary>
        public void IniWriteValue(string Section, string Key, string Value)
        {
            NativeMethods.WritePrivateProfileString(Section, Key, Value, path);
        }

        public string IniReadValue(string Section, string Key, string defaultVal = "")
        {
            // Values longer than 254 characters are cut off, since the buffer also has to hold the
            // closing zero.
            StringBuilder buffer = new StringBuilder(255);
            NativeMethods.GetPrivateProfileString(Section, Key, defaultVal, buffer, 255, path);
            return buffer.ToString();
        }

        public string[] GetSectionNames()
        {
            // Doubles the buffer, 500, 1000, 2000 and so on, until the list fits. The API returns
            // size - 2 when it truncates, so a result below that means the whole list was read.
            for (int maxsize = 500; true; maxsize *= 2)
            {
                byte[] bytes = new byte[maxsize];
                int size = NativeMethods.GetPrivateProfileString(0, "", "", bytes, maxsize, path);

                if (size < maxsize - 2)
                {
                    // Drops the final zero before splitting so no empty entry is left at the end.
                    // A file with no sections still returns one empty string. Bytes are decoded as
                    // UTF-8 even though the imports use the ANSI form.
                    string[] sections = Encoding.UTF8.GetString(bytes, 0, size - (size > 0 ? 1 : 0)).Split(new char[] { '\0' });
                    return sections;
                }
            }
        }

        public string[] GetEntryNames(string section)
        {
            for (int maxsize = 500; true; maxsize *= 2)
            {
                byte[] bytes = new byte[maxsize];
                int size = NativeMethods.GetPrivateProfileString(section, 0, "", bytes, maxsize, path);

                if (size < maxsize - 2)
                {
                    string[] entries = Encoding.UTF8.GetString(bytes, 0, size - (size > 0 ? 1 : 0)).Split(new char[] { '\0' });
                    return entries;
                }
            }
        }
    }
}
