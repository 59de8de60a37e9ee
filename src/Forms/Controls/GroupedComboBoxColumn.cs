namespace QuameTix.Forms.Controls
{
    /// <summary>
    /// A grid column whose cells are drop-down lists with their items in groups
    /// (GroupedComboBoxCell).
    /// </summary>
    public class GroupedComboBoxColumn : DropDownColumnBase
    {
        public GroupedComboBoxColumn()
        {
            CellTemplate = new GroupedComboBoxCell();
        }
    }
}
