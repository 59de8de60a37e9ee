using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace QuameTix.Forms.Controls
{
    /// <summary>
    /// Editing control of GroupedComboBoxCell. The first item of each group is drawn twice as high,
    /// its group's heading in bold above it; every item's text is indented under its heading.
    /// </summary>
    public class GroupedComboBoxEditingControl : DataGridViewComboBoxEditingControl
    {
        private const int INDENT = 12;

        public string GroupMember { get; set; }

        public GroupedComboBoxEditingControl()
        {
            DrawMode = DrawMode.OwnerDrawVariable;
        }

        /// <summary>
        /// The group of an item, read from its GroupMember property; "" without one.
        /// </summary>
        public string GetGroup(object item)
        {
            if (item == null || string.IsNullOrEmpty(GroupMember)) return "";
            PropertyDescriptor property = TypeDescriptor.GetProperties(item).Find(GroupMember, true);
            return property == null ? "" : System.Convert.ToString(property.GetValue(item));
        }

        /// <summary>
        /// True when the item opens a new group, so a heading is drawn above it.
        /// </summary>
        public bool StartsGroup(int index)
        {
            if (index < 0 || index >= Items.Count) return false;
            string group = GetGroup(Items[index]);
            if (group.Length == 0) return false;
            return index == 0 || GetGroup(Items[index - 1]) != group;
        }

        protected override void OnMeasureItem(MeasureItemEventArgs e)
        {
            int height = Font.Height + 2;
            e.ItemHeight = StartsGroup(e.Index) ? 2 * height : height;
            base.OnMeasureItem(e);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (e.Index < 0 || e.Index >= Items.Count)
            {
                base.OnDrawItem(e);
                return;
            }

            Rectangle itemBounds = e.Bounds;
            bool inList = (e.State & DrawItemState.ComboBoxEdit) == 0;
            if (inList && StartsGroup(e.Index))
            {
                Rectangle heading = new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height / 2);
                e.Graphics.FillRectangle(SystemBrushes.Window, heading);
                using (Font bold = new Font(Font, FontStyle.Bold))
                    TextRenderer.DrawText(e.Graphics, GetGroup(Items[e.Index]), bold, heading, SystemColors.GrayText,
                        TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
                itemBounds = new Rectangle(e.Bounds.X, heading.Bottom, e.Bounds.Width, e.Bounds.Height - heading.Height);
            }

            bool selected = (e.State & DrawItemState.Selected) == DrawItemState.Selected;
            e.Graphics.FillRectangle(selected ? SystemBrushes.Highlight : SystemBrushes.Window, itemBounds);
            Rectangle textBounds = inList && GroupMember != null
                ? new Rectangle(itemBounds.X + INDENT, itemBounds.Y, itemBounds.Width - INDENT, itemBounds.Height)
                : itemBounds;
            TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), Font, textBounds,
                selected ? SystemColors.HighlightText : SystemColors.WindowText,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            base.OnDrawItem(e);
        }
    }
}
