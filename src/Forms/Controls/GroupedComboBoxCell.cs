using System;
using System.Windows.Forms;

namespace QuameTix.Forms.Controls
{
    /// <summary>
    /// A drop-down list cell whose items are shown under group headings. The items come, as in any
    /// combo box cell, from Items or from DataSource with DisplayMember and ValueMember; GroupMember
    /// names the item property that gives its group. Items of one group are expected together.
    /// </summary>
    public class GroupedComboBoxCell : DataGridViewComboBoxCell
    {
        public string GroupMember { get; set; }

        public override Type EditType
        {
            get { return typeof(GroupedComboBoxEditingControl); }
        }

        public override object Clone()
        {
            GroupedComboBoxCell cell = (GroupedComboBoxCell)base.Clone();
            cell.GroupMember = GroupMember;
            return cell;
        }

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            GroupedComboBoxEditingControl editor = DataGridView.EditingControl as GroupedComboBoxEditingControl;
            if (editor == null) return;
            editor.GroupMember = GroupMember;
            editor.DrawMode = DrawMode.OwnerDrawVariable;
        }
    }
}
