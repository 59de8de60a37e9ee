using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace QuameTix
{
    /// <summary>
    /// A tree whose check boxes have three states. Checking or unchecking a node does the same to
    /// all its children; a parent shows Checked when all its children are checked, Unchecked when
    /// none is, and Mixed otherwise. A node's Checked is true only in the Checked state, and every
    /// change of it raises BeforeCheck and AfterCheck: first for the node changed, then for its
    /// children, then for its parents. The check box is the node's state image; a click on it or
    /// the space bar toggles it, Mixed going to Checked. Nodes can be selected together with
    /// Control (one more) and Shift (a run of siblings), and are kept in SelectedNodes.
    /// </summary>
    public class TriStateTreeView : TreeView
    {
        public enum CheckState
        {
            Unchecked = 0,
            Checked = 1,
            Mixed = 2
        }

        private const int WM_PAINT = 0x000F;

        private List<TreeNode> _selectedNodes = new List<TreeNode>();
        private readonly List<TreeNode> _highlightedNodes = new List<TreeNode>();
        private TreeNode _selectionAnchor;
        private bool _changingChecks;

        /// <summary>
        /// True while a check change made with the space bar is being raised.
        /// </summary>
        public bool SpaceBarPressed { get; private set; }

        /// <summary>
        /// The selected nodes, each listed once: a node that a caller adds after selecting it in code
        /// (which has listed it already) is not listed twice.
        /// </summary>
        public List<TreeNode> SelectedNodes
        {
            get { return _selectedNodes = _selectedNodes.Distinct().ToList(); }
            set { _selectedNodes = value ?? new List<TreeNode>(); }
        }

        public TriStateTreeView()
        {
            CheckBoxes = false;
            StateImageList = CreateCheckImages();
        }

        public CheckState GetChecked(TreeNode node)
        {
            if (node.Checked) return CheckState.Checked;
            return node.StateImageIndex == (int)CheckState.Mixed ? CheckState.Mixed : CheckState.Unchecked;
        }

        /// <summary>
        /// Sets the node's state. Checked and Unchecked go down to every child; the parents then
        /// take the state their children give them.
        /// </summary>
        public void SetChecked(TreeNode node, CheckState state)
        {
            bool wasChanging = _changingChecks;
            _changingChecks = true;
            try
            {
                ApplyState(node, state);
                if (state != CheckState.Mixed)
                    ApplyToChildren(node, state);
                UpdateParents(node.Parent);
            }
            finally
            {
                _changingChecks = wasChanging;
            }
        }

        /// <summary>
        /// The state a parent takes from its children.
        /// </summary>
        public CheckState GetStateFromChildren(TreeNode parent)
        {
            if (parent.Nodes.Count == 0) return GetChecked(parent);
            bool anyChecked = false, anyUnchecked = false;
            foreach (TreeNode child in parent.Nodes)
            {
                CheckState childState = GetChecked(child);
                if (childState == CheckState.Mixed) return CheckState.Mixed;
                if (childState == CheckState.Checked) anyChecked = true;
                else anyUnchecked = true;
            }
            if (anyChecked && anyUnchecked) return CheckState.Mixed;
            return anyChecked ? CheckState.Checked : CheckState.Unchecked;
        }

        private void ApplyToChildren(TreeNode node, CheckState state)
        {
            foreach (TreeNode child in node.Nodes)
            {
                ApplyState(child, state);
                ApplyToChildren(child, state);
            }
        }

        private void UpdateParents(TreeNode parent)
        {
            for (; parent != null; parent = parent.Parent)
                ApplyState(parent, GetStateFromChildren(parent));
        }

        /// <summary>
        /// The state image is set before Checked, so that AfterCheck handlers read the new state,
        /// and again after it, because setting Checked redraws the node's state image as a plain
        /// check box.
        /// </summary>
        private void ApplyState(TreeNode node, CheckState state)
        {
            node.StateImageIndex = (int)state;
            bool isChecked = state == CheckState.Checked;
            if (node.Checked != isChecked)
                node.Checked = isChecked;
            node.StateImageIndex = (int)state;
        }

        /// <summary>
        /// A check change made by setting a node's Checked outside SetChecked is spread to its
        /// children and parents once the node's own handlers have run.
        /// </summary>
        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            if (!_changingChecks && e.Node != null)
                e.Node.StateImageIndex = (int)(e.Node.Checked ? CheckState.Checked : CheckState.Unchecked);
            base.OnAfterCheck(e);
            if (!_changingChecks && e.Node != null)
                SetChecked(e.Node, e.Node.Checked ? CheckState.Checked : CheckState.Unchecked);
        }

        public void ToggleChecked(TreeNode node)
        {
            SetChecked(node, GetChecked(node) == CheckState.Checked ? CheckState.Unchecked : CheckState.Checked);
        }

        protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
        {
            if (e.Button == MouseButtons.Left && HitTest(e.Location).Location == TreeViewHitTestLocations.StateImage)
                ToggleChecked(e.Node);
            else if (e.Button == MouseButtons.Left && e.Node == SelectedNode && (ModifierKeys & (Keys.Control | Keys.Shift)) == Keys.None)
            {
                // A click on the node already selected raises no AfterSelect: it becomes the selection here.
                _selectedNodes = new List<TreeNode> { e.Node };
                _selectionAnchor = e.Node;
                HighlightSelection();
            }
            base.OnNodeMouseClick(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space && SelectedNode != null)
            {
                SpaceBarPressed = true;
                try
                {
                    ToggleChecked(SelectedNode);
                }
                finally
                {
                    SpaceBarPressed = false;
                }
                e.Handled = true;
            }
            base.OnKeyDown(e);
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            if (e.Node != null)
            {
                if ((ModifierKeys & Keys.Control) == Keys.Control)
                {
                    if (!_selectedNodes.Contains(e.Node)) _selectedNodes.Add(e.Node);
                }
                else if ((ModifierKeys & Keys.Shift) == Keys.Shift && _selectionAnchor != null && _selectionAnchor.Parent == e.Node.Parent)
                {
                    int from = System.Math.Min(_selectionAnchor.Index, e.Node.Index);
                    int to = System.Math.Max(_selectionAnchor.Index, e.Node.Index);
                    TreeNodeCollection siblings = e.Node.Parent == null ? Nodes : e.Node.Parent.Nodes;
                    _selectedNodes = siblings.Cast<TreeNode>().Where(n => n.Index >= from && n.Index <= to).ToList();
                }
                else
                {
                    _selectedNodes = new List<TreeNode> { e.Node };
                    _selectionAnchor = e.Node;
                }
                HighlightSelection();
            }
            base.OnAfterSelect(e);
        }

        /// <summary>
        /// The selected nodes other than the current one are shown in the selection colours, and
        /// nodes that left the selection get the tree's colours back.
        /// </summary>
        private void HighlightSelection()
        {
            foreach (TreeNode node in _highlightedNodes.Where(n => !_selectedNodes.Contains(n) || n == SelectedNode))
            {
                node.BackColor = Color.Empty;
                node.ForeColor = Color.Empty;
            }
            _highlightedNodes.Clear();
            foreach (TreeNode node in _selectedNodes.Where(n => n != SelectedNode && n.TreeView == this))
            {
                node.BackColor = SystemColors.Highlight;
                node.ForeColor = SystemColors.HighlightText;
                _highlightedNodes.Add(node);
            }
        }

        /// <summary>
        /// Nodes added since the last paint get the state image of their Checked value, so that
        /// every node shows its check box.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_PAINT)
                ShowMissingCheckBoxes(Nodes);
            base.WndProc(ref m);
        }

        private void ShowMissingCheckBoxes(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.StateImageIndex < 0)
                    node.StateImageIndex = (int)(node.Checked ? CheckState.Checked : CheckState.Unchecked);
                if (node.IsExpanded)
                    ShowMissingCheckBoxes(node.Nodes);
            }
        }

        private static ImageList CreateCheckImages()
        {
            ImageList images = new ImageList { ImageSize = new Size(16, 16), ColorDepth = ColorDepth.Depth32Bit };
            ButtonState[] looks = { ButtonState.Normal, ButtonState.Checked, ButtonState.Checked };
            for (int i = 0; i < looks.Length; i++)
            {
                Bitmap bitmap = new Bitmap(16, 16);
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    Rectangle box = new Rectangle(2, 2, 13, 13);
                    if (i == (int)CheckState.Mixed)
                        ControlPaint.DrawMixedCheckBox(g, box, looks[i] | ButtonState.Flat);
                    else
                        ControlPaint.DrawCheckBox(g, box, looks[i] | ButtonState.Flat);
                }
                images.Images.Add(bitmap);
            }
            return images;
        }
    }
}
