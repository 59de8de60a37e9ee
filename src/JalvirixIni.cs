/*
 * Reads and writes INI settings for one file path. JalvirixIni's methods go through NativeMethods,
 * which calls the kernel32 profile functions on Windows NT and otherwise hands each call to
 * ProfileFile. ProfileFile re-reads the whole file as lines on every call and rewrites it on every
 * write. The two list overloads of GetPrivateProfileString differ by which argument is an int: an
 * int section lists section names, and an int key lists a section's keys. The names come back as
 * zero-separated bytes, which GetSectionNames and GetEntryNames split, doubling the buffer until
 * the list fits.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using System.Collections.Generic;
using System.IO;
using System.Linq;



namespace QuameTix
{
    public class JalvirixIni
    {
        /// <summary>
        /// Each wrapper chooses between kernel32 and ProfileFile on every call from HasKernel32;
        /// the imports pass strings as single-byte ANSI text.
        /// </summary>
        public static class NativeMethods
        {
            [DllImport("kernel32", CharSet = CharSet.None, ExactSpelling = false, EntryPoint = "WritePrivateProfileString")]
            private static extern long _WritePrivateProfileString([MarshalAs(UnmanagedType.LPStr)] string section, [MarshalAs(UnmanagedType.LPStr)] string key, [MarshalAs(UnmanagedType.LPStr)] string val, [MarshalAs(UnmanagedType.LPStr)] string filePath);
            [DllImport("kernel32", CharSet = CharSet.None, ExactSpelling = false, EntryPoint = "GetPrivateProfileString")]
            private static extern int _GetPrivateProfileString([MarshalAs(UnmanagedType.LPStr)] string section, [MarshalAs(UnmanagedType.LPStr)] string key, [MarshalAs(UnmanagedType.LPStr)] string def, StringBuilder retVal, int size, [MarshalAs(UnmanagedType.LPStr)] string filePath);
            /// <summary>
            /// Callers pass 0 in the int slot of this and the next import in place of a key or
            /// section name, asking for a list of names instead of one value.
            /// </summary>
            [DllImport("kernel32", CharSet = CharSet.None, ExactSpelling = false, EntryPoint = "GetPrivateProfileString")]
            private static extern int _GetPrivateProfileString(string Section, int Key, string Value, [MarshalAs(UnmanagedType.LPArray)] byte[] Result, int Size, string FileName);
            [DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
            private static extern int _GetPrivateProfileString(int Section, string Key, string Value, [MarshalAs(UnmanagedType.LPArray)] byte[] Result, int Size, string FileName);

            /// <summary>
            /// Where kernel32 is not there (Mono on other systems), ProfileFile does the same work
            /// on the file.
            /// </summary>
            private static readonly bool HasKernel32 = Environment.OSVersion.Platform == PlatformID.Win32NT;

            public static long WritePrivateProfileString(string section, string key, string val, string filePath)
            {
                if (!HasKernel32)
                    return ProfileFile.Write(section, key, val, filePath);
                return _WritePrivateProfileString(section, key, val, filePath);
            }
            public static int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath)
            {
                if (!HasKernel32)
                {
                    // A missing file, section or key falls back to def, then to an empty string.
                    string value = ProfileFile.Read(filePath, section, key) ?? def ?? "";
                    // The value is cut to size - 1 characters, so one place stays free as in the
                    // native buffer; with size 255, at most 254 characters are kept.
                    retVal.Clear().Append(value.Length < size ? value : value.Substring(0, size - 1));
                    return retVal.Length;
                }
                return _GetPrivateProfileString(section, key, def, retVal, size, filePath);
            }
            /// <summary>
            /// Lists the key names of Section; Key and Value reach kernel32 only, and the fallback
            /// ignores them.
            /// </summary>
            public static int GetPrivateProfileString(string Section, int Key, string Value, [MarshalAs(UnmanagedType.LPArray)] byte[] Result, int Size, string FileName)
            {
                if (!HasKernel32)
                    return ProfileFile.List(ProfileFile.Keys(FileName, Section), Result, Size);
                return _GetPrivateProfileString(Section, Key, Value, Result, Size, FileName);
            }
            /// <summary>
            /// Lists every section name in the file; Section and Key are used by kernel32 only.
            /// </summary>
            public static int GetPrivateProfileString(int Section, string Key, string Value, [MarshalAs(UnmanagedType.LPArray)] byte[] Result, int Size, string FileName)
            {
                if (!HasKernel32)
                    return ProfileFile.List(ProfileFile.Sections(FileName), Result, Size);
                return _GetPrivateProfileString(Section, Key, Value, Result, Size, FileName);
            }
        }

        /// <summary>
        /// The profile API's work on an INI file: sections in [brackets], key=value lines, names
        /// compared without case.
        /// </summary>
        private static class ProfileFile
        {
            /// <summary>
            /// A missing file reads as no lines, so reads find nothing and Write creates the file;
            /// Lines and Write both use Encoding.Default.
            /// </summary>
            private static List<string> Lines(string file)
            {
                return File.Exists(file) ? File.ReadAllLines(file, Encoding.Default).ToList() : new List<string>();
            }

            /// <summary>
            /// A null section matches any header; otherwise the text between the brackets is
            /// trimmed and compared without case, so "[ Main ]" matches "main".
            /// </summary>
            private static bool IsSection(string line, string section)
            {
                string t = line.Trim();
                return t.StartsWith("[") && t.EndsWith("]") && (section == null || string.Equals(t.Substring(1, t.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase));
            }

            /// <summary>
            /// Returns the trimmed text before the first '='; a line with no '=', an '=' in first
            /// place or a leading ';' gives null, and " Port = 80" gives "Port".
            /// </summary>
            private static string KeyOf(string line)
            {
                int eq = line.IndexOf('=');
                return eq > 0 && !line.TrimStart().StartsWith(";") ? line.Substring(0, eq).Trim() : null;
            }

            /// <summary>
            /// The lines of the section (its header at start), or start -1.
            /// </summary>
            private static void Find(List<string> lines, string section, out int start, out int end)
            {
                // Only the first header with that name counts; end is the next header of any name,
                // or the line count when the section runs to the end of the file, so the body is
                // start + 1 to end - 1.
                start = lines.FindIndex(l => IsSection(l, section));
                end = start < 0 ? -1 : lines.FindIndex(start + 1, l => IsSection(l, null));
                if (start >= 0 && end < 0)
                    end = lines.Count;
            }

            public static string Read(string file, string section, string key)
            {
                List<string> lines = Lines(file);
                Find(lines, section, out int start, out int end);
                // The condition also tests start, so a missing section (start -1) runs no pass; if
                // a key repeats, its first line wins.
                for (int i = start + 1; start >= 0 && i < end; i++)
                {
                    if (string.Equals(KeyOf(lines[i]), key, StringComparison.OrdinalIgnoreCase))
                        return lines[i].Substring(lines[i].IndexOf('=') + 1).Trim();
                }
                return null;
            }

            public static List<string> Sections(string file)
            {
                return Lines(file).Where(l => IsSection(l, null)).Select(l => l.Trim().Trim('[', ']').Trim()).ToList();
            }

            public static List<string> Keys(string file, string section)
            {
                List<string> lines = Lines(file);
                Find(lines, section, out int start, out int end);
                // Blank, comment and other lines without a key are dropped from the body.
                return start < 0 ? new List<string>() : lines.GetRange(start + 1, end - start - 1).Select(KeyOf).Where(k => k != null).ToList();
            }

            /// <summary>
            /// A null key removes the section, a null value the key.
            /// </summary>
            public static long Write(string section, string key, string value, string file)
            {
                List<string> lines = Lines(file);
                Find(lines, section, out int start, out int end);
                // A null key removes the header and the whole body; the lines of the following
                // sections stay.
                if (key == null)
                {
                    if (start >= 0)
                        lines.RemoveRange(start, end - start);
                }
                else
                {
                    // A missing section is added at the end of the file as a header with an empty
                    // body; start and end are set so that the key goes right after it.
                    if (start < 0)
                    {
                        lines.Add("[" + section + "]");
                        start = lines.Count - 1;
                        end = lines.Count;
                    }
                    // Searches only the body lines, whose count is end - start - 1, for the key,
                    // without regard to case.
                    int at = lines.FindIndex(start + 1, end - start - 1, l => string.Equals(KeyOf(l), key, StringComparison.OrdinalIgnoreCase));
                    if (value == null && at >= 0)
                        lines.RemoveAt(at);
                    else if (value != null && at >= 0)
                        lines[at] = key + "=" + value;
                    else if (value != null)
                        lines.Insert(end, key + "=" + value);
                }
                // The file is rewritten on every call, even when nothing changed, such as removing
                // a key that is absent.
                File.WriteAllLines(file, lines, Encoding.Default);
                return 1;
            }

            /// <summary>
            /// Names one after another, each ending in a zero byte, and a last zero; the count
            /// leaves out that last zero.
            /// </summary>
            public static int List(List<string> names, byte[] result, int size)
            {
                byte[] bytes = Encoding.UTF8.GetBytes(string.Concat(names.Select(n => n + "\0")));
                // At most size - 2 bytes are copied, and bytes of result past count are left as
                // they were; with size 500 and 600 bytes of names, count is 498, which makes
                // GetSectionNames try again with 1000.
                int count = Math.Min(bytes.Length, size - 2);
                Array.Copy(bytes, result, count);
                return count;
            }
        }

        private string path;
        #region Constructor
        public JalvirixIni(string INIPath)
        {
            path = INIPath;
        }
        #endregion

        public void IniWriteValue(string Section, string Key, string Value)
        {
            NativeMethods.WritePrivateProfileString(Section, Key, Value, path);
        }

        public string IniReadValue(string Section, string Key, string defaultVal = "")
        {
            // Values longer than 254 characters come back cut, on both the kernel32 and the
            // ProfileFile path.
            StringBuilder buffer = new StringBuilder(255);
            NativeMethods.GetPrivateProfileString(Section, Key, defaultVal, buffer, 255, path);
            return buffer.ToString();
        }

        public string[] GetSectionNames()
        {
            // Starts with 500 bytes and doubles; a length of maxsize - 2 means the list was cut to
            // fit, so the loop only returns once the length is below that, using a new buffer on
            // every try.
            for (int maxsize = 500; true; maxsize *= 2)
            {
                byte[] bytes = new byte[maxsize];
                int size = NativeMethods.GetPrivateProfileString(0, "", "", bytes, maxsize, path);

                if (size < maxsize - 2)
                {
                    // Drops the last zero before splitting, so "A\0B\0" gives ["A", "B"]; a file
                    // with no sections gives one empty string.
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
                // The int 0 in the key slot selects the key-list overload for this section.
                int size = NativeMethods.GetPrivateProfileString(section, 0, "", bytes, maxsize, path);

                if (size < maxsize - 2)
                {
                    // As in GetSectionNames, a missing or empty section gives an array holding one
                    // empty string.
                    string[] entries = Encoding.UTF8.GetString(bytes, 0, size - (size > 0 ? 1 : 0)).Split(new char[] { '\0' });
                    return entries;
                }
            }
        }
    }
}
