using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Text;

namespace QuameTix.JalvirixUtils
{
    /// <summary>
    /// Conversions between the texts the user or the gateway gives and the values and bytes the
    /// program keeps: checked numbers, hexadecimal byte strings, addresses with ports and texts
    /// that must fit a byte size.
    /// </summary>
    public static class TypeUtils
    {
        /// <summary>
        /// The value of one "KEY[value]" field of a gateway line: "ADDRESS[12]" gives "12", and
        /// "DESC[a[b]]" gives "a[b]". A field without brackets is returned as it is.
        /// </summary>
        public static string ParseParameter(this string parameter)
        {
            if (parameter == null) return "";
            int start = parameter.IndexOf('[');
            int end = parameter.LastIndexOf(']');
            if (start < 0 || end <= start) return parameter.Trim();
            return parameter.Substring(start + 1, end - start - 1);
        }

        /// <summary>
        /// True when the text is a whole number between min and max, both included.
        /// </summary>
        public static bool CheckInteger(string value, out int result, int min, int max)
        {
            return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) && result >= min && result <= max;
        }

        public static bool CheckUInt16(string value, out ushort result, int min, int max)
        {
            return ushort.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) && result >= min && result <= max;
        }

        /// <summary>
        /// True when the text is a number between min and max, both included. A decimal point or a
        /// decimal comma is accepted.
        /// </summary>
        public static bool CheckFloat(this string value, out float result, float min, float max)
        {
            result = 0;
            if (string.IsNullOrEmpty(value)) return false;
            if (!float.TryParse(value.Trim().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out result))
                return false;
            return result >= min && result <= max;
        }

        /// <summary>
        /// "0A1B" gives { 0x0A, 0x1B }. Spaces are ignored; an odd count of digits or a character
        /// that is not hexadecimal throws FormatException.
        /// </summary>
        public static byte[] StringToByteArray(string hex)
        {
            hex = (hex ?? "").Replace(" ", "");
            if (hex.Length % 2 != 0)
                throw new FormatException("Odd count of hexadecimal digits: " + hex);
            byte[] bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
                bytes[i] = byte.Parse(hex.Substring(2 * i, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            return bytes;
        }

        /// <summary>
        /// { 0x0A, 0x1B } gives "0A1B".
        /// </summary>
        public static string ByteArrayToString(this byte[] bytes)
        {
            if (bytes == null) return "";
            StringBuilder sb = new StringBuilder(bytes.Length * 2);
            foreach (byte b in bytes)
                sb.Append(b.ToString("X2"));
            return sb.ToString();
        }

        /// <summary>
        /// True for an even count of hexadecimal digits; an empty text is an empty array.
        /// </summary>
        public static bool IsValidHexByteArray(string hex)
        {
            return hex == "" || (hex != null && hex.Length % 2 == 0 && OnlyHexInString(hex, -1));
        }

        /// <summary>
        /// True when every character is a hexadecimal digit and, for a length other than -1, there
        /// are exactly that many.
        /// </summary>
        public static bool OnlyHexInString(string text, int length)
        {
            if (string.IsNullOrEmpty(text)) return false;
            if (length != -1 && text.Length != length) return false;
            foreach (char c in text)
            {
                if (!Uri.IsHexDigit(c)) return false;
            }
            return true;
        }

        /// <summary>
        /// The four bytes of an IPv4 address followed by the port, big-endian: "192.168.1.10" and
        /// 47808 give C0 A8 01 0A BA C0.
        /// </summary>
        public static byte[] IpPortToByteArray(string ip, int port)
        {
            byte[] address = IPAddress.Parse(ip).GetAddressBytes();
            byte[] result = new byte[address.Length + 2];
            Buffer.BlockCopy(address, 0, result, 0, address.Length);
            result[address.Length] = (byte)((port >> 8) & 0xFF);
            result[address.Length + 1] = (byte)(port & 0xFF);
            return result;
        }

        /// <summary>
        /// The reverse of IpPortToByteArray for a MAC written in hexadecimal: "C0A8010ABAC0" gives
        /// 192.168.1.10 and 47808. False for any text that is not twelve hexadecimal digits.
        /// </summary>
        public static bool ConvertHexStringToIPPort(string hex, out string ip, out ushort port)
        {
            ip = "";
            port = 0;
            if (!OnlyHexInString(hex, 12)) return false;
            byte[] bytes = StringToByteArray(hex);
            ip = new IPAddress(new byte[] { bytes[0], bytes[1], bytes[2], bytes[3] }).ToString();
            port = (ushort)((bytes[4] << 8) | bytes[5]);
            return true;
        }

        /// <summary>
        /// Splits "address:port" into its parts; without ":port" the default port is given. False
        /// when the address is empty or not a valid IP address or host name, or the port is not a
        /// number from 1 to 65535.
        /// </summary>
        public static bool ConvertStringToIPPort(string text, out string address, out int port, int defaultPort)
        {
            address = "";
            port = defaultPort;
            if (string.IsNullOrWhiteSpace(text)) return false;
            string[] parts = text.Trim().Split(':');
            if (parts.Length > 2) return false;
            if (parts.Length == 2 && (!int.TryParse(parts[1], out port) || port < 1 || port > 65535))
                return false;
            if (Uri.CheckHostName(parts[0]) == UriHostNameType.Unknown)
                return false;
            address = parts[0];
            return true;
        }

        /// <summary>
        /// "address:port", the text ConvertStringToIPPort reads back. A port of 0 or less leaves
        /// the address alone.
        /// </summary>
        public static string ConvertIPPortToString(string address, int port)
        {
            return port > 0 ? address + ":" + port : address;
        }

        /// <summary>
        /// The same for a port kept as text, as a project file keeps it; text that is no number
        /// leaves the address alone.
        /// </summary>
        public static string ConvertIPPortToString(string address, string port)
        {
            int value;
            return ConvertIPPortToString(address, int.TryParse(port, out value) ? value : 0);
        }

        /// <summary>
        /// The text cut to at most maxLength characters.
        /// </summary>
        public static string TruncateString(string text, int maxLength)
        {
            if (text == null || text.Length <= maxLength) return text;
            return text.Substring(0, maxLength);
        }

        /// <summary>
        /// The text cut so that its UTF-8 bytes fit maxBytes, without splitting a character: a
        /// text that already fits is returned unchanged.
        /// </summary>
        public static string GetStringWithTruncate(string text, int maxBytes)
        {
            if (string.IsNullOrEmpty(text)) return text;
            int length = text.Length;
            while (length > 0 && Encoding.UTF8.GetByteCount(text.Substring(0, length)) > maxBytes)
            {
                length--;
                // A surrogate pair is one character: it stays whole or goes whole.
                if (length > 0 && char.IsHighSurrogate(text[length - 1])) length--;
            }
            return text.Substring(0, length);
        }

        /// <summary>
        /// True when the UTF-8 bytes of the text fit maxBytes.
        /// </summary>
        public static bool CheckByteLength(this string text, int maxBytes)
        {
            return Encoding.UTF8.GetByteCount(text ?? "") <= maxBytes;
        }

        /// <summary>
        /// True when every character is 7-bit ASCII.
        /// </summary>
        public static bool IsASCII(string text)
        {
            foreach (char c in text ?? "")
            {
                if (c > 127) return false;
            }
            return true;
        }

        /// <summary>
        /// True when the text is a whole number from min to max, both included.
        /// </summary>
        public static bool CheckUInt32(this string value, out uint result, uint min, uint max)
        {
            return uint.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) && result >= min && result <= max;
        }

        /// <summary>
        /// True for "-" (no value) or a whole number from min to max.
        /// </summary>
        public static bool CheckUIntAndDash(this string value, out uint result, uint min, uint max)
        {
            result = 0;
            return value == "-" || value.CheckUInt32(out result, min, max);
        }

        /// <summary>
        /// True for "-" (no value) or a number from min to max.
        /// </summary>
        public static bool CheckFloatAndDash(this string value, out float result, float min, float max)
        {
            result = 0;
            return value == "-" || value.CheckFloat(out result, min, max);
        }

        /// <summary>
        /// True when the value is of one of the given types and reads as a boolean: a Boolean, or a
        /// text "True" or "False".
        /// </summary>
        public static bool CheckBoolean(this object value, out bool result, List<Type> types)
        {
            result = false;
            if (value == null || !types.Contains(value.GetType()))
                return false;
            if (value is bool)
            {
                result = (bool)value;
                return true;
            }
            return bool.TryParse(value.ToString(), out result);
        }

        public static void SwapListItems<T>(this List<T> list, int indexA, int indexB)
        {
            T item = list[indexA];
            list[indexA] = list[indexB];
            list[indexB] = item;
        }
    }
}
