/*
 * Shows a dialog with four drop-down lists per side of a signal and, for BACnet internal
 * protocols, a MAP table number. The constructors fill each list from the shared filter and
 * operation lists and preselect the entries named by the given conversion objects. When Accept is
 * clicked, Collect builds new conversion objects from the lists and Accept stores them with the
 * MAP index, then sets saveResults. On Cancel the properties keep the objects passed in, and
 * MAPIndex stays -1.
 */
using MetroFramework.Forms;
using QuameTix.Enums;
using QuameTix.Protocols.BAC;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace QuameTix
{
    /// <summary>
    /// Picks the filters and operations of the project's conversion lists that apply to one signal, on its
    /// internal and on its external side, and the BACnet MAP table of the internal object. Each id is the
    /// position of the conversion in the project's list; the leading filter of a side runs before its
    /// operations, the trailing filter (inverted) after them.
    /// </summary>
    public class frmSelectConversion : MetroForm
    {
        /// <summary>
        /// This entry is item 0 of every list, so a list's SelectedIndex is one more than the
        /// conversion's position; SelectedIndex 3 means the conversion at position 2.
        /// </summary>
        private const string NONE = "-";

        private readonly List<Conversion> _filters;
        private readonly List<Conversion> _operations;
        private readonly ComboBox[] _internalBoxes;
        private readonly ComboBox[] _externalBoxes;
        private readonly NumericUpDown _mapIndex;

        /// <summary>
        /// Only Accept sets this to true, so it stays false when the dialog is cancelled or closed.
        /// </summary>
        public bool saveResults;

        public ConversionObject InternalObject { get; private set; }

        public ConversionObject ExternalObject { get; private set; }

        public int MAPIndex { get; private set; } = -1;

        public frmSelectConversion(List<Conversion> filters, List<Conversion> operations, ConversionObject internalObject,
            ConversionObject externalObject, Internal_Protocol internalProtocol, External_Protocol externalProtocol)
        {
            // A null list is replaced by an empty one, so its drop-down lists offer only NONE.
            _filters = filters ?? new List<Conversion>();
            _operations = operations ?? new List<Conversion>();
            InternalObject = internalObject;
            ExternalObject = externalObject;

            Text = "Conversions";
            Size = new Size(560, 330);
            StartPosition = FormStartPosition.CenterParent;

            _internalBoxes = AddSide(IntesisProtocols.GetProtocolName(internalProtocol), 20, internalObject);
            _externalBoxes = AddSide(IntesisProtocols.GetProtocolName(externalProtocol), 280, externalObject);

            // The control is always created, because Accept reads it. When it is not shown, its
            // value stays -1 unless the BACnet constructor changes it.
            _mapIndex = new NumericUpDown { Minimum = -1, Maximum = 254, Value = -1, Location = new Point(130, 225), Width = 80 };
            if (internalProtocol == Internal_Protocol.BACNET)
            {
                Controls.Add(new Label { Text = "MAP table", Location = new Point(20, 228), AutoSize = true });
                Controls.Add(_mapIndex);
            }

            Button accept = new Button { Text = "Accept", Location = new Point(340, 260), DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = "Cancel", Location = new Point(440, 260), DialogResult = DialogResult.Cancel };
            // The Click handler runs before ShowDialog returns, so the results are stored before
            // the caller can read them.
            accept.Click += (s, e) => Accept();
            Controls.Add(accept);
            Controls.Add(cancel);
            AcceptButton = accept;
            CancelButton = cancel;
        }

        /// <summary>
        /// For a BACnet server object: the MAP table of mapTables it uses (mapIndex, -1 or 255 for
        /// none), which only multistate objects can change.
        /// </summary>
        public frmSelectConversion(List<Conversion> filters, List<Conversion> operations, ConversionObject internalObject,
            ConversionObject externalObject, Internal_Protocol internalProtocol, External_Protocol externalProtocol,
            List<BACnetMAPState> mapTables, int mapIndex, bool isMultistate)
            : this(filters, operations, internalObject, externalObject, internalProtocol, externalProtocol)
        {
            // Maximum is the last valid table index. With 3 tables it is 2; with no tables it is
            // -1, so only "none" can be picked.
            _mapIndex.Maximum = Math.Max(-1, (mapTables?.Count ?? 0) - 1);
            // Values out of range fall back to -1, such as 255 or a number past the last table.
            // Setting Value outside Minimum and Maximum would throw.
            _mapIndex.Value = mapIndex >= 0 && mapIndex <= _mapIndex.Maximum ? mapIndex : -1;
            // A disabled control still keeps its value, and Accept still returns that value.
            _mapIndex.Enabled = isMultistate;
        }

        /// <summary>
        /// One column of the window: the leading filter, two operations and the trailing filter of a side.
        /// </summary>
        private ComboBox[] AddSide(string title, int left, ConversionObject convObject)
        {
            Controls.Add(new Label { Text = title, Location = new Point(left, 70), AutoSize = true });
            // Positions 0 and 3 list filters and positions 1 and 2 list operations; Select and
            // Collect depend on this order.
            string[] captions = { "Filter", "Operation 1", "Operation 2", "Inverted filter" };
            ComboBox[] boxes = new ComboBox[captions.Length];
            for (int i = 0; i < captions.Length; i++)
            {
                Controls.Add(new Label { Text = captions[i], Location = new Point(left, 98 + i * 30), AutoSize = true });
                boxes[i] = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(left + 100, 95 + i * 30), Width = 140 };
                boxes[i].Items.Add(NONE);
                foreach (Conversion conversion in (i == 0 || i == 3) ? _filters : _operations)
                {
                    boxes[i].Items.Add(conversion.Description);
                }
                boxes[i].SelectedIndex = 0;
                Controls.Add(boxes[i]);
            }

            List<ConversionId> filterIDs = convObject?.filterIDs ?? new List<ConversionId>();
            List<ConversionId> operationIDs = convObject?.operationIDs ?? new List<ConversionId>();
            // Only the first non-inverted filter, the first inverted filter and the first two
            // operations are preselected. Collect writes back only what the lists hold, so any
            // further IDs are not kept after Accept.
            Select(boxes[0], _filters, filterIDs.FirstOrDefault(f => !f.IsInverted));
            Select(boxes[3], _filters, filterIDs.FirstOrDefault(f => f.IsInverted));
            Select(boxes[1], _operations, operationIDs.ElementAtOrDefault(0));
            Select(boxes[2], _operations, operationIDs.ElementAtOrDefault(1));
            return boxes;
        }

        /// <summary>
        /// Selects item ConversionIndex + 1, so index 0 selects item 1. A null id or an index
        /// outside the list leaves the list at NONE.
        /// </summary>
        private static void Select(ComboBox box, List<Conversion> conversions, ConversionId id)
        {
            if (id == null)
            {
                return;
            }
            int position = id.ConversionIndex;
            if (position >= 0 && position < conversions.Count)
            {
                box.SelectedIndex = position + 1;
            }
        }

        /// <summary>
        /// Builds a new object and keeps the original's typeDescriptor and rwMode; rwMode is the
        /// enum default when there is no original. Filter IDs go in the order leading then
        /// inverted. For example, SelectedIndex 2 in the first list yields ConversionIndex 1.
        /// </summary>
        private static ConversionObject Collect(ComboBox[] boxes, ConversionObject original)
        {
            ConversionObject result = new ConversionObject
            {
                typeDescriptor = original?.typeDescriptor,
                rwMode = original?.rwMode ?? default(ConvReadWrite),
                filterIDs = new List<ConversionId>(),
                operationIDs = new List<ConversionId>()
            };
            if (boxes[0].SelectedIndex > 0)
            {
                result.filterIDs.Add(new ConversionId { ConversionIndex = (short)(boxes[0].SelectedIndex - 1) });
            }
            if (boxes[3].SelectedIndex > 0)
            {
                result.filterIDs.Add(new ConversionId { ConversionIndex = (short)(boxes[3].SelectedIndex - 1), IsInverted = true });
            }
            // Operation 1 is added before Operation 2. If only Operation 2 is chosen, it becomes
            // the single entry at position 0.
            for (int i = 1; i <= 2; i++)
            {
                if (boxes[i].SelectedIndex > 0)
                {
                    result.operationIDs.Add(new ConversionId { ConversionIndex = (short)(boxes[i].SelectedIndex - 1) });
                }
            }
            return result;
        }

        private void Accept()
        {
            // Replaces each side with the object Collect builds; the objects passed to the
            // constructor are not changed by this form.
            InternalObject = Collect(_internalBoxes, InternalObject);
            ExternalObject = Collect(_externalBoxes, ExternalObject);
            // The NumericUpDown value is a decimal, and it always holds a whole number between -1
            // and Maximum.
            MAPIndex = (int)_mapIndex.Value;
            saveResults = true;
        }
    }
}
