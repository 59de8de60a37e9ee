using System.Collections.Generic;
using System.Windows.Forms;
using QuameTix.JalvirixUtils;
using Xunit;

namespace QuameTix.Tests
{
    public class UtilsTests
    {
        [Fact]
        public void NumericBoxTakesOnlyNumbersThatFitItsLimits()
        {
            using (var box = new NumericBoxEx { Minimum = 10, Maximum = 255, DecimalPlaces = 0 })
            {
                Assert.True(box.AcceptsText("2"));      // below Minimum while still being typed
                Assert.True(box.AcceptsText("255"));
                Assert.False(box.AcceptsText("256"));
                Assert.False(box.AcceptsText("-1"));    // no sign with a positive Minimum
                Assert.False(box.AcceptsText("1a"));
                Assert.False(box.AcceptsText("12" + System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator));
            }
            using (var box = new NumericBoxEx { Minimum = -50, Maximum = 50, DecimalPlaces = 1 })
            {
                string sep = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                Assert.True(box.AcceptsText("-"));
                Assert.True(box.AcceptsText("-49" + sep + "5"));
                Assert.False(box.AcceptsText("-51"));
                Assert.False(box.AcceptsText("1" + sep + "25"));   // two decimals, one allowed
            }
        }

        [Fact]
        public void TriStateTreeCascadesDownAndShowsMixedParents()
        {
            using (var tree = new TriStateTreeView())
            {
                TreeNode root = tree.Nodes.Add("root");
                TreeNode a = root.Nodes.Add("a");
                TreeNode b = root.Nodes.Add("b");
                TreeNode b1 = b.Nodes.Add("b1");
                var order = new List<string>();
                tree.AfterCheck += (s, e) => order.Add(e.Node.Text);

                tree.SetChecked(root, TriStateTreeView.CheckState.Checked);
                Assert.Equal(new[] { "root", "a", "b", "b1" }, order);
                Assert.True(b1.Checked);

                tree.SetChecked(a, TriStateTreeView.CheckState.Unchecked);
                Assert.Equal(TriStateTreeView.CheckState.Mixed, tree.GetChecked(root));
                Assert.False(root.Checked);

                b1.Checked = false;   // a change made outside SetChecked spreads too
                Assert.Equal(TriStateTreeView.CheckState.Unchecked, tree.GetChecked(b));
                Assert.Equal(TriStateTreeView.CheckState.Unchecked, tree.GetChecked(root));
            }
        }
    }
}
