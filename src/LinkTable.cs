using System.Collections.Generic;

namespace QuameTix
{
    /// <summary>
    /// Link table of a project: lets one signal feed more than one protocol. Each link is a run of
    /// items that starts with the input item (the protocol and address the value comes from) and
    /// ends with an item marked isLast (where it goes). An object that uses the link table stores
    /// the index of the first item of its run instead of its bus address.
    /// </summary>
    public class LinkTable
    {
        private readonly List<LinkTableItem> _items = new List<LinkTableItem>();

        public List<LinkTableItem> Items
        {
            get { return _items; }
        }

        public void ClearTable()
        {
            _items.Clear();
        }

        /// <summary>
        /// Adds one item and returns its index. A run is built by calls that end with one where
        /// outputSignal is true.
        /// </summary>
        public int CreateNewLinkItem(int protocolIndex, int externalID, int conversionID, bool outputSignal)
        {
            LinkTableItem item = new LinkTableItem()
            {
                idxLink = _items.Count,
                idxProtocol = protocolIndex,
                idxExternal = externalID,
                idxConversion = conversionID,
                isLast = outputSignal
            };
            _items.Add(item);
            return item.idxLink;
        }

        /// <summary>
        /// Adds a run with one item for each linked id, all on the given protocol, each with its
        /// conversion, and returns the index of its first item.
        /// </summary>
        public int CreateLinkTableCollection(ushort protocolIndex, List<int> linkedIDs, List<int> conversionIDs)
        {
            int first = _items.Count;
            for (int i = 0; i < linkedIDs.Count; i++)
            {
                CreateNewLinkItem(protocolIndex, linkedIDs[i], (short)conversionIDs[i], i == linkedIDs.Count - 1);
            }
            return first;
        }

        /// <summary>
        /// Points the output item of the run that starts at linkIndex (its item marked isLast) at
        /// externalID.
        /// </summary>
        public void UpdateLinkTable(int linkIndex, int externalID)
        {
            for (int i = linkIndex; i < _items.Count; i++)
            {
                if (_items[i].isLast)
                {
                    _items[i].idxExternal = externalID;
                    return;
                }
            }
        }
    }
}
