/*
 * Draws a left-aligned vertical tab list by hand. Each paint builds an offscreen bitmap and fills
 * a white column for the tabs. The selected tab gets a thin bar in the corporate colour and a bold
 * black caption, while other captions are drawn in bold grey, and the bitmap is then copied to the
 * screen. The constructor fixes the tab size at 44 by 136.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace QuameTix
{
	internal class CustomTabControlLeft : TabControl
	{
		public int MouseOverTab;

        public CustomTabControlLeft()
        {
            this.SetStyle(ControlStyles.UserPaint |
                          System.Windows.Forms.ControlStyles.ResizeRedraw |
                          System.Windows.Forms.ControlStyles.AllPaintingInWmPaint |
                          ControlStyles.DoubleBuffer, true);
            this.DoubleBuffered = true;
            this.SizeMode = TabSizeMode.Fixed;
            // With Fixed size every tab uses this ItemSize. OnPaint uses ItemSize.Height + 4, here
            // 140 px, as the width of the white tab column.
            this.ItemSize = new Size(44, 136);
        }
        protected override void CreateHandle()
        {
            // Alignment is forced to Left once the handle exists, overriding any earlier value.
            base.CreateHandle(); this.Alignment = System.Windows.Forms.TabAlignment.Left;
        }

        public Pen ToPen(Color color)
        {
            return new Pen(color);
        }

        public Brush ToBrush(Color color)
        {
            return new SolidBrush(color);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Color corporativecolor = JalvirixOem.CorporativeColor;
            SolidBrush corporativesb = new SolidBrush(corporativecolor);
            Color BlackColor = Color.Black;
            Color WhiteColor = Color.White;
            Color darkgray = Color.FromArgb(168, 168, 168);
            Color tagcolor = Color.White;
            SolidBrush TextColor = new SolidBrush(Color.Black);
            SolidBrush InactiveTextColor = new SolidBrush(Color.FromArgb(168, 168, 168));

            Bitmap bmp = new Bitmap(this.Width, this.Height);

            Graphics g = Graphics.FromImage(bmp);

            // The selected page's background is set to white on each paint; any exception from
            // that assignment is ignored so drawing continues.
            if (SelectedTab != null)
            {
                try { SelectedTab.BackColor = Color.White; }
                catch { }
            }
            g.Clear(Color.White);
            g.FillRectangle(new SolidBrush(tagcolor), new Rectangle(0, 0, ItemSize.Height + 4, this.Height));

            for (int i = 0; i <= TabCount - 1; i++)
            {
                if (i == SelectedIndex)
                {
                    // For a tab 44 px tall at Y 2, the accent bar A starts at Y 10 and is 44 - 20
                    // = 24 px tall, leaving 10 px above and below it. B is the tab grown 2 px left
                    // and up and 4 px wider.
                    Rectangle B = new Rectangle(new Point(GetTabRect(i).Location.X - 2, GetTabRect(i).Location.Y - 2), new Size(GetTabRect(i).Width + 4, GetTabRect(i).Height + 1));

                    Rectangle A = new Rectangle(new Point(GetTabRect(i).Location.X - 2, GetTabRect(i).Location.Y + 8), new Size(6, GetTabRect(i).Height - 20));
                    //UNUSED ColorBlend
                    ColorBlend myBlend = new ColorBlend();
                    Color[] color2 = { WhiteColor, WhiteColor, WhiteColor };
                    float[] position = { 0f, .5f, 1f };

                    myBlend.Colors = color2;
                    myBlend.Positions = position;

                    g.FillRectangle(new SolidBrush(Color.White), B);
                    g.DrawRectangle(new Pen(corporativecolor), A);
                    g.FillRectangle(corporativesb, A);


                    // Captions start 30 px right of the tab edge, which clears the 6 px accent
                    // bar, and are centred vertically in the tab.
                    Rectangle TextRectangle = B;
                    TextRectangle.Location = new Point(B.Location.X + 30, B.Location.Y);
                    TextRectangle.Width = B.Width - 30;
                    g.DrawString(this.TabPages[i].Text, new Font(this.Font.FontFamily, this.Font.Size, FontStyle.Bold), TextColor, TextRectangle, new StringFormat() { LineAlignment = StringAlignment.Center, Alignment = StringAlignment.Near });
                }
                else
                {
                    Rectangle A = new Rectangle(new Point(this.GetTabRect(i).Location.X - 2, GetTabRect(i).Location.Y - 2), new Size(GetTabRect(i).Width + 3, GetTabRect(i).Height + 1));

                    Rectangle TextRectangle = A;
                    TextRectangle.Location = new Point(A.Location.X + 30, A.Location.Y);
                    TextRectangle.Width = A.Width - 30;
                    g.DrawString(this.TabPages[i].Text, new Font(this.Font.FontFamily, this.Font.Size, FontStyle.Bold), InactiveTextColor, TextRectangle, new StringFormat() { LineAlignment = StringAlignment.Center, Alignment = StringAlignment.Near });

                }
            }
            Image img = bmp;

            // A single blit of the composed bitmap; both GDI objects are then disposed because
            // they are rebuilt on each paint.
            e.Graphics.DrawImage(img, 0, 0);
            g.Dispose();
            bmp.Dispose();
        }
    }
}
