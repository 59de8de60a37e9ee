using System;
using System.Collections.Generic;
using System.Text;

namespace QuameTix
{
    /// <summary>
    /// Encodes and decodes the tagged binary format of the gateway configuration (XBL). Every
    /// element is written as a tag field, a length field and its content:
    /// - tag field: one byte, bit 7 set for an array (specialTag) and bits 0-6 the tag id; a tag id
    ///   of 0x7F or more is written as 0x7F (plus bit 7) followed by the id in two bytes;
    /// - length field: one byte, bit 7 set when the content holds further elements (a container
    ///   node, or an array whose items hold elements) and bits 0-6 the length; a length of 0x7F or
    ///   more is written as 0x7F (plus bit 7) followed by the length in four bytes;
    /// - array content: the item count in two bytes, then each item as its length in four bytes and
    ///   its bytes.
    /// Multi-byte numbers are big-endian.
    /// </summary>
    public static class XBLParser
    {
        private const byte FLAG = 0x80;
        private const byte EXTENDED = 0x7F;

        private static readonly Encoding TextEncoding = Encoding.GetEncoding(28591);

        #region Numbers

        public static ushort ReverseBytes(ushort value)
        {
            return (ushort)((value & 0xFF) << 8 | (value & 0xFF00) >> 8);
        }

        public static short ReverseBytes(short value)
        {
            return (short)ReverseBytes((ushort)value);
        }

        public static uint ReverseBytes(uint value)
        {
            return (value & 0x000000FFu) << 24 | (value & 0x0000FF00u) << 8 |
                   (value & 0x00FF0000u) >> 8 | (value & 0xFF000000u) >> 24;
        }

        public static int ReverseBytes(int value)
        {
            return (int)ReverseBytes((uint)value);
        }

        private static byte[] BigEndian(uint value, int size)
        {
            byte[] result = new byte[size];
            for (int i = size - 1; i >= 0; i--)
            {
                result[i] = (byte)(value & 0xFF);
                value >>= 8;
            }
            return result;
        }

        private static uint ReadBigEndian(byte[] data, ref int offset, int size)
        {
            if (offset + size > data.Length)
            {
                throw new FormatException("XBL data ends inside a field");
            }
            uint value = 0;
            for (int i = 0; i < size; i++)
            {
                value = (value << 8) | data[offset++];
            }
            return value;
        }

        #endregion

        #region Strings

        /// <summary>
        /// The text cut to maxLength characters, padded with zero bytes to exactly fixLength bytes.
        /// </summary>
        public static byte[] ConvertStringToByteArrayFixLen(string text, int maxLength, int fixLength)
        {
            byte[] result = new byte[fixLength];
            byte[] bytes = TextEncoding.GetBytes(Truncate(text, maxLength));
            Buffer.BlockCopy(bytes, 0, result, 0, Math.Min(bytes.Length, fixLength));
            return result;
        }

        /// <summary>
        /// The text cut to maxLength characters and ended by a zero byte, with at most maxBytes
        /// bytes in all (the zero byte included).
        /// </summary>
        public static byte[] ConvertStringToByteArrayNull(string text, int maxLength, int maxBytes)
        {
            byte[] bytes = TextEncoding.GetBytes(Truncate(text, maxLength));
            int length = Math.Min(bytes.Length, Math.Max(maxBytes - 1, 0));
            byte[] result = new byte[length + 1];
            Buffer.BlockCopy(bytes, 0, result, 0, length);
            return result;
        }

        /// <summary>
        /// The text of a zero-padded or zero-ended field, up to its first zero byte.
        /// </summary>
        public static string ConvertByteArrayFixedToString(byte[] data)
        {
            if (data == null)
            {
                return "";
            }
            int length = Array.IndexOf(data, (byte)0);
            return TextEncoding.GetString(data, 0, length < 0 ? data.Length : length);
        }

        private static string Truncate(string text, int maxLength)
        {
            if (string.IsNullOrEmpty(text))
            {
                return "";
            }
            return text.Length > maxLength ? text.Substring(0, maxLength) : text;
        }

        #endregion

        #region Encoding

        /// <summary>
        /// The bytes of one element: tag field, length field and content.
        /// </summary>
        public static byte[] Serialize(XblElement element)
        {
            List<byte> result = new List<byte>();
            bool hasElements = element.specialLen || (element is XblArray && ((XblArray)element).containsXBL);
            AppendField(result, element.tagId, element.specialTag, 2);
            // A container node is written with its items; an array never updated has no items and
            // is written with its count, 0.
            byte[] content = element is XblNode && element.specialLen ? SerializeList(((XblNode)element).Items)
                : element.rawContent ?? new byte[element is XblArray ? 2 : 0];
            AppendField(result, (uint)content.Length, hasElements, 4);
            result.AddRange(content);
            return result.ToArray();
        }

        private static void AppendField(List<byte> buffer, uint value, bool flag, int extendedSize)
        {
            byte first = flag ? FLAG : (byte)0;
            if (value < EXTENDED)
            {
                buffer.Add((byte)(first | value));
            }
            else
            {
                buffer.Add((byte)(first | EXTENDED));
                buffer.AddRange(BigEndian(value, extendedSize));
            }
        }

        private static byte[] SerializeList(List<XblElement> elements)
        {
            List<byte> result = new List<byte>();
            if (elements != null)
            {
                foreach (XblElement element in elements)
                {
                    result.AddRange(Serialize(element));
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// Writes the children of a container node into its content and sets its length.
        /// </summary>
        public static void UpdateNodeLenghtAndData(ref XblNode node)
        {
            node.rawContent = SerializeList(node.Items);
            node.len = (uint)node.rawContent.Length;
        }

        /// <summary>
        /// Writes item index of the array into its binary slot, then rebuilds the array content
        /// from all slots (an item not set yet is written empty).
        /// </summary>
        public static void UpdateArrayLenghtAndData(ref XblArray array, int index)
        {
            if (array.containsXBL)
            {
                array.binItems[index] = SerializeList(array.items[index]);
            }
            List<byte> content = new List<byte>();
            content.AddRange(BigEndian((uint)array.binItems.Length, 2));
            foreach (byte[] item in array.binItems)
            {
                byte[] bytes = item ?? new byte[0];
                content.AddRange(BigEndian((uint)bytes.Length, 4));
                content.AddRange(bytes);
            }
            array.rawContent = content.ToArray();
            array.len = (uint)array.rawContent.Length;
        }

        #endregion

        #region Decoding

        /// <summary>
        /// Reads the elements written one after another in data. Containers and arrays of elements
        /// are read down to their leaves.
        /// </summary>
        public static List<XblElement> parse(byte[] data)
        {
            List<XblElement> result = new List<XblElement>();
            int offset = 0;
            while (offset < data.Length)
            {
                bool isArray, hasElements;
                uint tagId = ReadField(data, ref offset, 2, out isArray);
                uint length = ReadField(data, ref offset, 4, out hasElements);
                if (offset + length > data.Length)
                {
                    throw new FormatException("XBL element longer than its data");
                }
                byte[] content = new byte[length];
                Buffer.BlockCopy(data, offset, content, 0, (int)length);
                offset += (int)length;

                if (isArray)
                {
                    result.Add(ParseArray(tagId, content, hasElements));
                }
                else
                {
                    result.Add(new XblNode(tagId, length, content, hasElements));
                }
            }
            return result;
        }

        private static XblArray ParseArray(uint tagId, byte[] content, bool containsXBL)
        {
            int offset = 0;
            int count = (int)ReadBigEndian(content, ref offset, 2);
            XblArray array = new XblArray(tagId, (uint)content.Length, content, containsXBL, count);
            for (int i = 0; i < count; i++)
            {
                int length = (int)ReadBigEndian(content, ref offset, 4);
                if (offset + length > content.Length)
                {
                    throw new FormatException("XBL array item longer than its data");
                }
                byte[] item = new byte[length];
                Buffer.BlockCopy(content, offset, item, 0, length);
                offset += length;
                array.binItems[i] = item;
                if (containsXBL)
                {
                    array.items[i] = parse(item);
                }
            }
            return array;
        }

        private static uint ReadField(byte[] data, ref int offset, int extendedSize, out bool flag)
        {
            if (offset >= data.Length)
            {
                throw new FormatException("XBL data ends inside a field");
            }
            byte first = data[offset++];
            flag = (first & FLAG) != 0;
            uint value = (uint)(first & EXTENDED);
            if (value == EXTENDED)
            {
                value = ReadBigEndian(data, ref offset, extendedSize);
            }
            return value;
        }

        #endregion
    }
}
