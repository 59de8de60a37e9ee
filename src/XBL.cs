/*
 * Holds parsed XBL data. XblElement keeps a tag id, a length, two flags and the raw bytes. XblNode
 * adds a child list that XBLParser.parse fills for containers with content. XblArray adds per-item
 * slots for either nested element lists or raw byte arrays.
 */
using System;
using System.Collections.Generic;

namespace QuameTix
{
    // Array instruction is a special element since it will contain
    // other pieces of a xbl program. 
    public class XblArray : XblElement
    {
        public List<XblElement>[] _items;
        byte[][] _binaryItems;
        bool _containsXBL;

        public List<XblElement>[] items
        {
            get { return _items; }
            set { _items = value; }
        }
        public byte[][] binItems
        {
            get { return _binaryItems; }
        }
        public bool containsXBL
        {
            get { return _containsXBL; }
            set { _containsXBL = value; }
        }

        //constructor
        public XblArray(uint tagId, uint len, byte[] content, bool containsXBL, int numItems) : base(tagId, true, len, false, content)
        {
            // Arrays are built with specialTag true and specialLen false. Element lists are
            // allocated only when containsXBL is set, while the binary slots always get numItems
            // null entries.
            _containsXBL = containsXBL;
            if(containsXBL)
                _items = new List<XblElement>[numItems];
            _binaryItems = new byte[numItems][];
        }

        /// <summary>
        /// Grows the element-list slots by size and keeps existing entries, so 3 slots plus 2 gives
        /// 5 with the last two null. It needs _items, which exists only when containsXBL was set.
        /// </summary>
        public void incrementItems(uint size)
        {
            List<XblElement>[] newItems = new List<XblElement>[_items.Length + (long)size];
            Array.Copy(_items, 0, newItems, 0, _items.Length);
            _items = newItems;
        }
    }

    public class XblElement
    {
        uint _tagId;
        bool _specialTag;
        bool _specialLen;
        uint _len;
        byte[] _rawContent;

        public uint tagId { get { return _tagId; } set { _tagId = value; } }
        public bool specialTag { get { return _specialTag; } set { _specialTag = value; } }
        public uint len { get { return _len; } set { _len = value; } }
        public bool specialLen { get { return _specialLen; } set { _specialLen = value; } }
        public byte[] rawContent { get { return _rawContent; } set { _rawContent = value; } }

        public XblElement(uint tagId, bool specialTag, uint len, bool specialLen, byte[] content)
        {
            _tagId = tagId;
            _specialTag = specialTag;
            _len = len;
            _specialLen = specialLen;
            _rawContent = content;
        }
    }

    // tag node
    public class XblNode : XblElement
    {
        readonly List<XblElement> _children;

        public List<XblElement> Items
        {
            get { return _children; }
        }

        public XblNode(uint tagId, uint len, byte[] content, bool isContainer = false) : base(tagId, false, len, isContainer, content)
        {
            // isContainer is stored as specialLen. The empty list stays for non-containers and
            // null content; otherwise it is replaced by the parser's result.
            _children = new List<XblElement>();

            // if this tag has specialLen is parseable
            if (isContainer && content != null)
                _children = XBLParser.parse(content);
        }
    }
}
