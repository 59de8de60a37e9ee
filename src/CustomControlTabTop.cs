/*
 * Draws a top-aligned tab strip entirely by hand. Each paint renders into an offscreen bitmap,
 * fills a light header band, draws every tab as an icon with its caption underneath, and then
 * copies the bitmap to the screen in one call. The public compressedMode flag switches the band
 * between 90 and 30 pixels high on the next paint; hasBeenCompressed remembers which height was
 * last applied, and mutex guards that switch. MouseOverTab, set by outside code, picks which
 * unselected tab gets the highlighted look. Icons come from SelectImageFromIndex by tab position,
 * so only the first five tabs have one.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace QuameTix
{
	internal class CustomControlTabTop : TabControl
	{
		/// <summary>
		/// Index of the tab drawn with the hover style. It is only read here, so a change shows up
		/// on the next paint.
		/// </summary>
		public int MouseOverTab;
        /// <summary>
        /// True requests the short 30-pixel layout that shows icons only; false requests the
        /// 90-pixel layout with captions. Either takes effect at the next OnPaint.
        /// </summary>
        public bool compressedMode;
        /// <summary>
        /// Records which height OnPaint last applied, so ItemSize is reassigned only when
        /// compressedMode differs from it. Because it starts false, an uncompressed control keeps
        /// its initial height until it is first compressed.
        /// </summary>
        public bool hasBeenCompressed;
        /// <summary>
        /// Cleared while OnPaint changes ItemSize and set again afterwards, so a nested paint
        /// entered during that change skips the height switch.
        /// </summary>
        public bool mutex = true;
        
        public CustomControlTabTop()
		{
			// UserPaint hands all drawing to OnPaint, ResizeRedraw repaints the whole control on
			// resize, AllPaintingInWmPaint skips the separate background erase, and double
			// buffering works together with the bitmap in OnPaint.
			this.SetStyle(ControlStyles.UserPaint |
			              System.Windows.Forms.ControlStyles.ResizeRedraw |
			              System.Windows.Forms.ControlStyles.AllPaintingInWmPaint |
			              System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer, true);
			// Fixed size makes every tab exactly ItemSize, which OnPaint relies on when it centres
			// icons using ItemSize.Width.
			this.SizeMode = TabSizeMode.Fixed;
		}
		
		protected override void CreateHandle()
		{
            // Alignment is forced to Top once the handle exists, overriding whatever value was set
            // before.
            base.CreateHandle();     this.Alignment = System.Windows.Forms.TabAlignment.Top;
		}

        /// <summary>
        /// Each call returns a new Pen that the caller owns and must dispose.
        /// </summary>
        public Pen ToPen(Color color)
        {
            return new Pen(color);
        }
        
        /// <summary>
        /// Each call returns a new SolidBrush that the caller owns and must dispose.
        /// </summary>
        public Brush ToBrush(Color color)
        {
            return new SolidBrush(color);
        }
        
        /// <summary>
        /// Every message, including the one value singled out below, ends in the base TabControl
        /// handler, so the default tab behaviour is unchanged.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == 0x0084)
            {
                Point a = new Point(m.LParam.ToInt32() & 0xffff, m.LParam.ToInt32() >> 16);
                a = PointToClient(a);

                base.WndProc(ref m);
                return;
            }

            base.WndProc(ref m);
        }

        protected override void OnPaint( PaintEventArgs e)
		{

            // Layout stays suspended while ItemSize may change below; both the early return and
            // the normal end resume it.
            this.SuspendLayout();
            //UNUSED d
            Rectangle d = this.GetTabRect(0);
            
            Color corporativecolor = JalvirixOem.CorporativeColor;
            Color WhiteColor = Color.White;
            Color darkgray = Color.FromArgb(168, 168, 168);
            Color tagcolor = Color.FromArgb(240, 240, 240);
            Color TextColor = Color.FromArgb(80,80,80);
            SolidBrush corporativesb = new SolidBrush(corporativecolor);
            SolidBrush InactiveTextColor = new SolidBrush(TextColor);
            

            // Everything is composed on this bitmap of the control's size, then drawn to the
            // screen in a single call at the end.
            Bitmap bmp = new Bitmap(this.Width, this.Height);

            // Instanciamos un objeto tipo Graphics
            // este objeto es el que permite dibujar
            // figuras en el Bitmap

            Graphics g = Graphics.FromImage(bmp);
            // The band height switches only on a change of mode. For example, compressedMode true
            // with hasBeenCompressed false sets the height to 30 and marks it as applied, so later
            // paints in the same mode do nothing.
            if (this.mutex)
            {
                this.mutex = false;
                if (this.compressedMode && !this.hasBeenCompressed)
                {
                    this.ItemSize = new Size(this.ItemSize.Width, 30);
                    this.hasBeenCompressed = true;
                }
                else if(!this.compressedMode && this.hasBeenCompressed)
                {
                    this.ItemSize = new Size(this.ItemSize.Width, 90);
                    this.hasBeenCompressed = false;
                }
                this.mutex = true;
            }

            g.Clear(Color.White);
            // The light band spans the full width and ItemSize.Height, so it follows the height
            // just chosen above.
            g.FillRectangle(new SolidBrush(tagcolor), new Rectangle(0, 0, this.Width, this.ItemSize.Height));

            for (var i = 0; i <= this.TabCount - 1; i++)
            {
                if (i == this.SelectedIndex)
                {
                    // TextRectangle is the tab rect grown 2 px left and up and 3 px wider but 10
                    // px shorter, so captions aligned to its bottom sit above the tab's lower
                    // edge. B is 10 px taller than the tab and receives the fill.
                    Rectangle TextRectangle = new Rectangle(new Point(this.GetTabRect(i).Location.X - 2, this.GetTabRect(i).Location.Y - 2), new Size(this.GetTabRect(i).Width + 3, this.GetTabRect(i).Height - 10));
                    Rectangle B = new Rectangle(new Point(this.GetTabRect(i).Location.X - 2, this.GetTabRect(i).Location.Y - 2), new Size(this.GetTabRect(i).Width + 3, this.GetTabRect(i).Height + 10));

                    // Objeto para personalizar el color 
                    // de la imagen de fondo de un control ccontainer
                    ColorBlend myBlend = new ColorBlend();
                    Color[] color2 = { WhiteColor, WhiteColor, WhiteColor };
                    float[] position = { 0f, .5f, 1f };

                    myBlend.Colors = color2;
                    myBlend.Positions = position;

                    // The interpolation colours are all white, so B is filled plain white whatever
                    // the brush's end colours are.
                    LinearGradientBrush brush = new LinearGradientBrush(TextRectangle, Color.Black, Color.White, 90.0f);
                    brush.InterpolationColors = myBlend;

                    g.FillRectangle(brush, B);//WHITE GRADIENT

                    g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Low;
                    try {
                        // Icon placement example: with ItemSize.Width 100 and a tab at X 50,
                        // TextRectangle starts at 48 and the 30 px icon at 48 + 50 - 12 = 86,
                        // about the tab's centre, 16 px below the top. Compressed mode uses a 20
                        // px icon 4 px down and draws no caption.
                        if (!compressedMode)
                        {
                            Rectangle Retangulo = new Rectangle(new Point(TextRectangle.Location.X + this.ItemSize.Width / 2 - 12, TextRectangle.Location.Y + 16), new Size(30, 30));
                            g.DrawImage(SelectImageFromIndex(i, true, false), Retangulo);
                            g.DrawString(this.TabPages[i].Text, new Font(this.Font.FontFamily, this.Font.Size, FontStyle.Regular), corporativesb, TextRectangle, new StringFormat() { LineAlignment = StringAlignment.Far, Alignment = StringAlignment.Center });
                        }
                        else
                        {
                            Rectangle Retangulo = new Rectangle(new Point(TextRectangle.Location.X + this.ItemSize.Width / 2 - 12, TextRectangle.Location.Y + 4), new Size(20, 20));
                            g.DrawImage(SelectImageFromIndex(i, true, false), Retangulo);
                        }
                   } catch(Exception ex)
                    {
                        // Graphics.DrawImage throws on the null image returned for tabs past index
                        // 4. Such tabs, like any other drawing failure, are logged and fall back
                        // to a caption only.
                        JalvirixLog.WriteError(ex);
                        g.DrawString(this.TabPages[i].Text, new Font(this.Font.FontFamily, this.Font.Size, FontStyle.Regular), corporativesb, TextRectangle, new StringFormat() { LineAlignment = StringAlignment.Far, Alignment = StringAlignment.Center });
                    }
                }
                else
                {
                    // With more than two tabs, if tabs 1 and 2 report the same position the whole
                    // paint is abandoned. The bitmap is discarded without being copied and layout
                    // is resumed, so nothing new appears on this pass.
                    if (this.TabCount > 2 && this.GetTabRect(1).Location == this.GetTabRect(2).Location)
                    {
                        g.Dispose();
                        bmp.Dispose();
                        this.ResumeLayout();
                        return;
                    }

                    Rectangle A = new Rectangle(new Point(this.GetTabRect(i).Location.X - 2, this.GetTabRect(i).Location.Y - 2), new Size(this.GetTabRect(i).Width + 3, this.GetTabRect(i).Height - 10));
                    try
                    {
                        // A hovered unselected tab gets the selected icon and the corporate
                        // caption colour; other tabs get the unselected icon and a grey caption.
                        if (i == this.MouseOverTab)
                        {
                            if (!compressedMode)
                            {
                                Rectangle Retangulo = new Rectangle(new Point(A.Location.X + this.ItemSize.Width / 2 - 12, A.Location.Y + 16), new Size(30, 30));
                                g.DrawImage(SelectImageFromIndex(i, true, false), Retangulo);
                                g.DrawString(this.TabPages[i].Text, new Font(this.Font.FontFamily, this.Font.Size, FontStyle.Regular), corporativesb, A, new StringFormat() { LineAlignment = StringAlignment.Far, Alignment = StringAlignment.Center });
                            }
                            else
                            {
                                Rectangle Retangulo = new Rectangle(new Point(A.Location.X + this.ItemSize.Width / 2 - 12, A.Location.Y + 4), new Size(20, 20));
                                g.DrawImage(SelectImageFromIndex(i, true, false), Retangulo);
                            }

                        }
                        else
                        {
                            if (!compressedMode)
                            {
                                Rectangle Retangulo = new Rectangle(new Point(A.Location.X + this.ItemSize.Width / 2 - 12, A.Location.Y + 16), new Size(30, 30));
                                g.DrawImage(SelectImageFromIndex(i, false, false), Retangulo);
                                
                                if (i == this.MouseOverTab)
                                {
                                    g.DrawString(this.TabPages[i].Text, new Font(this.Font.FontFamily, this.Font.Size, FontStyle.Regular), InactiveTextColor, A, new StringFormat() { LineAlignment = StringAlignment.Far, Alignment = StringAlignment.Center });
                                }
                                else
                                {
                                    g.DrawString(this.TabPages[i].Text, this.Font, InactiveTextColor, A, new StringFormat() { LineAlignment = StringAlignment.Far, Alignment = StringAlignment.Center });
                                }
                            }
                            else
                            {
                                Rectangle Retangulo = new Rectangle(new Point(A.Location.X + this.ItemSize.Width / 2 - 12, A.Location.Y + 4), new Size(20, 20));
                                g.DrawImage(SelectImageFromIndex(i, false, false), Retangulo);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // The fallback draws only the caption, in the corporate colour, for both
                        // hovered and plain tabs.
                        JalvirixLog.WriteError(ex);
                        if (i == this.MouseOverTab)
                        {
                            g.DrawString(this.TabPages[i].Text, new Font(this.Font.FontFamily, this.Font.Size, FontStyle.Regular), corporativesb, A, new StringFormat() { LineAlignment = StringAlignment.Far, Alignment = StringAlignment.Center });
                        }
                        else
                        {
                            g.DrawString(this.TabPages[i].Text, this.Font, corporativesb, A, new StringFormat() { LineAlignment = StringAlignment.Far, Alignment = StringAlignment.Center });
                        }
                    }

                    
                }
            }

            Image img = bmp;
            
            // A single blit of the finished bitmap. The Graphics and the bitmap are disposed
            // afterwards because both are rebuilt on every paint.
            e.Graphics.DrawImage(img, 0, 0);
            g.Dispose();
            bmp.Dispose();
            this.ResumeLayout();
        }

        /// <summary>
        /// Maps tab positions 0 to 4 to fixed resource images, each passed through
        /// IntesisImages.ConvertImageByOem with the selected flag; any other index yields null.
        /// </summary>
        private Image SelectImageFromIndex(int index, bool selected, bool compressed)
        {
            switch (index)
            {
                case 0:
                    return IntesisImages.ConvertImageByOem(QuameTix.Properties.Resources.enabled_connection, selected);
                case 1:
                    return IntesisImages.ConvertImageByOem(QuameTix.Properties.Resources.enabled_configuration, selected);
                case 2:
                    return IntesisImages.ConvertImageByOem(QuameTix.Properties.Resources.enabled_signals, selected);
                case 3:
                    return IntesisImages.ConvertImageByOem(QuameTix.Properties.Resources.enabled_recive_send, selected);
                case 4:
                    return IntesisImages.ConvertImageByOem(QuameTix.Properties.Resources.enabled_diagnostic, selected);
                default:
                    return null;
            }
        }
    }
}
