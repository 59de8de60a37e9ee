/*
 * Sizes each top-level menu's drop-down to fit its widest item text and widest shortcut text, then
 * paints drop-down item text and shortcut text at fixed offsets inside that width. Initialize sets
 * the widths once, and OnRenderItemText later paints into them. Both use the same icon and padding
 * fields, so changing a field moves both the layout and the drawing. The base renderer takes its
 * selection and press colours from the MyColors table.
 */
namespace QuameTix
{
    using MetroFramework.Forms;
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public class MyToolStripProfessionalRenderer : ToolStripProfessionalRenderer
    {
        /// <summary>
        /// Width in pixels (22) reserved on the left of each drop-down item for its image column;
        /// the text starts after this plus paddingIconToText.
        /// </summary>
        protected int iconwidth = 0x16;
        protected int paddingIconToText = 4;
        protected int paddingShortCutToBoarder = 20;
        protected int paddingTextToShortCut = 20;

        /// <summary>
        /// Passing MyColors to the base constructor makes every professional-renderer fill and
        /// border use that table.
        /// </summary>
        public MyToolStripProfessionalRenderer() : base(new MyColors())
        {
        }

        protected override void Initialize(ToolStrip toolStrip)
        {
            base.Initialize(toolStrip);
            // Only top-level ToolStripMenuItems are sized; any other item type is skipped.
            foreach (ToolStripItem topItem in toolStrip.Items)
            {
                ToolStripMenuItem item = topItem as ToolStripMenuItem;
                // Non-menu items and menus with no drop-down entries keep their default autosized
                // layout.
                if (item != null && item.HasDropDownItems)
                {
                    float a = 0f;
                    float num2 = 0f;
                    float num3 = 0f;
                    float num4 = 0f;
                    foreach (ToolStripItem dropDownItem in item.DropDownItems)
                    {
                        ToolStripMenuItem item2 = dropDownItem as ToolStripMenuItem;
                        // Separators and other non-menu entries are not measured, but they still
                        // receive the final width in the loop further down.
                        if (item2 != null)
                        {
                            ToolStripMenuItem item3 = item2;
                            Size size = TextRenderer.MeasureText(item3.Text, item2.Font);
                            num3 = size.Width;
                            size = TextRenderer.MeasureText(item3.ShortcutKeyDisplayString, item2.Font);
                            num4 = size.Width;
                            a = Math.Max(a, num3);
                            num2 = Math.Max(num2, num4);
                        }
                    }
                    // Sizing happens only when some entry's text measured wider than zero;
                    // otherwise the drop-down keeps autosizing.
                    if (a > 0f)
                    {
                        // Example: text 100 wide and shortcut 50 wide give 22 + 4 + 100 + 1 + 20 +
                        // 50 + 1 + 20 = 218 pixels.
                        int num5 = ((((this.iconwidth + this.paddingIconToText) + Convert.ToInt32(a)) + 1) + this.paddingTextToShortCut) + Convert.ToInt32(num2) + 1 + this.paddingShortCutToBoarder;
                        // Requires the drop-down to be a ToolStripDropDownMenu; any other type
                        // throws here.
                        ToolStripDropDownMenu dropDown = (ToolStripDropDownMenu)item.DropDown;
                        // AutoSize must be off, or the layout engine would recompute the width and
                        // discard the value set here.
                        dropDown.AutoSize = false;
                        dropDown.Width = num5;
                        // Every entry, separators included, gets the same width so highlights span
                        // the whole menu.
                        foreach (ToolStripItem item4 in item.DropDownItems)
                        {
                            item4.AutoSize = false;
                            item4.Width = num5;
                        }
                    }
                }
            }
        }

        protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
        {
            // Only menu items shown inside a drop-down are custom drawn; top-level items and other
            // item types use the base drawing.
            if (e.Item.IsOnDropDown && (e.Item is ToolStripMenuItem))
            {
                ToolStripMenuItem item = (ToolStripMenuItem)e.Item;
                string text = item.Text;
                string shortcutKeyDisplayString = item.ShortcutKeyDisplayString;
                TextType shortcut = TextType.Text;
                // The renderer is called once for the label and once for the shortcut; matching
                // the item's own Text identifies the label pass, and any other text is treated as
                // the shortcut.
                if (e.Text == text)
                {
                    Rectangle contentRectangle = item.ContentRectangle;
                    shortcut = TextType.Text;
                    // The label is drawn one pixel below the content top, and two more pixels
                    // lower when the item has an image.
                    int num = contentRectangle.Top + 1;
                    if (item.Image != null)
                    {
                        num += 2;
                    }
                    contentRectangle = item.ContentRectangle;
                    Rectangle rect = new Rectangle(contentRectangle.Left + this.iconwidth + this.paddingIconToText, num, item.Width - this.iconwidth - this.paddingIconToText, item.Height);
                    e.Graphics.DrawString(text, item.Font, new SolidBrush(item.ForeColor), rect);
                }
                else
                {
                    shortcut = TextType.Shortcut;
                    // All shortcuts in one drop-down are right-aligned in a shared column as wide
                    // as the widest sibling shortcut. The width is measured with
                    // Graphics.MeasureString here, but with TextRenderer in Initialize.
                    ToolStrip currentParent = item.GetCurrentParent();
                    float num2 = 0f;
                    foreach (object obj2 in currentParent.Items)
                    {
                        if (obj2 is ToolStripMenuItem)
                        {
                            ToolStripMenuItem item2 = (ToolStripMenuItem)obj2;
                            string s = item2.ShortcutKeyDisplayString;
                            SizeF ef = e.Graphics.MeasureString(s, item2.Font);
                            if (ef.Width > num2)
                            {
                                num2 = ef.Width;
                            }
                        }
                    }
                    int num3 = Convert.ToInt32(num2) + 1;
                    // Nothing is drawn when no sibling shortcut has any measured width.
                    if (num2 > 0f)
                    {
                        Rectangle contentRectangle;
                        // With the 218-pixel item from above and a widest shortcut of 50, num3 is
                        // 51 and x = 218 - 51 - 20 = 147.
                        int x = (item.Width - num3) - this.paddingShortCutToBoarder;
                        contentRectangle = item.ContentRectangle;
                        Rectangle rectangle3 = new Rectangle(x, contentRectangle.Top + 1, num3, item.Height);
                        e.Graphics.DrawString(shortcutKeyDisplayString, item.Font, new SolidBrush(item.ForeColor), rectangle3);
                    }
                }
            }
            else
            {
                base.OnRenderItemText(e);
            }
        }

        private enum TextType
        {
            Text,
            Shortcut
        }
    }

    /// <summary>
    /// Selected and pressed items use the JalvirixOem brand colours; menu and item borders are
    /// transparent, so no outline is drawn.
    /// </summary>
    public class MyColors : ProfessionalColorTable
    {
        /// <summary>
        /// The selected and pressed gradients below begin and end on the same colour, so they
        /// render as solid fills.
        /// </summary>
        public override Color MenuItemSelected
        {
            get
            {
                return Color.FromArgb(240, 240, 240);
            }
        }

        public override Color MenuItemSelectedGradientBegin
        {
            get
            {
                return JalvirixOem.CorporativeColorDark;
            }
        }

        public override Color MenuItemSelectedGradientEnd
        {
            get
            {
                return JalvirixOem.CorporativeColorDark;
            }
        }

        public override Color MenuItemPressedGradientBegin
        {
            get
            {
                return JalvirixOem.CorporativeColorPressed;
            }
        }

        public override Color MenuItemPressedGradientEnd
        {
            get
            {
                return JalvirixOem.CorporativeColorPressed;
            }
        }

        public override Color MenuBorder
        {
            get
            {
                return Color.Transparent;
            }
        }

        public override Color MenuItemBorder
        {
            get
            {
                return Color.Transparent;
            }
        }
    }
}
