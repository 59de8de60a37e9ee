/*
 * Shows one news item as a card: read-only title and description boxes, a date label and a "Read
 * more..." link stacked top-down in a flow panel. Each text change resizes its box from the Win32
 * line count. Mouse handlers hooked onto every nested control keep the link visible only while the
 * cursor is inside the card. A click opens the item's address only if it is an absolute http or
 * https URI.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using MetroFramework.Controls;

namespace QuameTix
{
    public class RssBlock : UserControl
    {
        /// <summary>
        /// Win32 EM_GETLINECOUNT message; the text box answers with its number of lines after word
        /// wrap.
        /// </summary>
        private const int EM_GETLINECOUNT = 186;

        [DllImport("user32", EntryPoint = "SendMessageA", CharSet = CharSet.Ansi, SetLastError = true, ExactSpelling = true)]
        private static extern int SendMessage(int hwnd, int wMsg, int wParam, int lParam);

        protected internal IContainer components;
        public System.Windows.Forms.TextBox tb_rssTitle;
        public System.Windows.Forms.Label l_rssDate;
        public System.Windows.Forms.TextBox tb_rssData;
        public System.Windows.Forms.LinkLabel link_readMore;
        protected internal System.Windows.Forms.FlowLayoutPanel p_rssFlow;

        public RssBlock()
        {
            this.InitializeComponent();

            tb_rssTitle.ForeColor = JalvirixOem.CorporativeColor;
            link_readMore.LinkColor = JalvirixOem.CorporativeColor;
            link_readMore.ForeColor = JalvirixOem.CorporativeColor;
        }

        /// <summary>
        /// A block that shows that news item; its link opens the item's page.
        /// </summary>
        public RssBlock(RssNews news) : this()
        {
            tb_rssTitle.Text = news.Title;
            l_rssDate.Text = news.PublicationDate.ToString("ddd, dd MMM yyyy HH:mm:ss", CultureInfo.InvariantCulture);
            tb_rssData.Text = news.Description;
            // The designer link spans the whole text with no data, so it is cleared and replaced
            // by one covering all of the link text whose LinkData is the item's address, which the
            // click handler reads back.
            link_readMore.Links.Clear();
            link_readMore.Links.Add(0, link_readMore.Text.Length, news.Link);
        }

        void tb_rssTitle_TextChanged(object sender, EventArgs e)
        {
            // Reading Handle makes the window exist so the message returns a real count. The
            // height is then the font height plus two pixels, per line, so a font height of 21
            // with two wrapped lines gives 46.
            int numOfLines = SendMessage(tb_rssTitle.Handle.ToInt32(), EM_GETLINECOUNT, 0, 0);
            tb_rssTitle.Height = (tb_rssTitle.Font.Height+2) * numOfLines;
            Size requiredSize = TextRenderer.MeasureText(tb_rssTitle.Text, tb_rssTitle.Font);
        }

        void tb_rssData_TextChanged(object sender, EventArgs e)
        {
            int numOfLines = SendMessage(tb_rssData.Handle.ToInt32(), EM_GETLINECOUNT, 0, 0);
            // Each line loses two thirds of a pixel in integer steps: with a font height of 13 and
            // 3 lines, 39 + 5 - 2 = 42, and a single line gets the font height plus 5. The box is
            // then placed 5 pixels below the date label's bottom edge.
            tb_rssData.Height = (int)(tb_rssData.Font.Height * numOfLines)+5-(numOfLines*2/3);
            int DateEndingPosition = l_rssDate.Location.Y + l_rssDate.Height;
            tb_rssData.Location = new Point(tb_rssData.Location.X, DateEndingPosition + 5);
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams Result = base.CreateParams;
                // 0x02000000 is WS_EX_COMPOSITED, which double-buffers painting of the window and
                // its children to cut flicker when the link shows and hides.
                Result.ExStyle |= 0x02000000;
                return Result;
            }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            this.SubscribeEvents(e.Control);
            base.OnControlAdded(e);
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            this.UnsubscribeEvents(e.Control);
            base.OnControlRemoved(e);
        }

        /// <summary>
        /// Hooks the whole subtree, and the ControlAdded handlers keep hooking controls added later
        /// at any depth. UnsubscribeEvents walks the same subtree so a removed control stops
        /// calling back.
        /// </summary>
        void SubscribeEvents(Control control)
        {
            control.MouseLeave += this.control_MouseLeave;
            control.MouseEnter += this.control_MouseEnter;
            control.ControlAdded += this.control_ControlAdded;
            control.ControlRemoved += this.control_ControlRemoved;
            foreach (Control child in control.Controls)
                SubscribeEvents(child);
        }

        void UnsubscribeEvents(Control control)
        {
            control.MouseLeave -= this.control_MouseLeave;
            control.MouseEnter -= this.control_MouseEnter;
            control.ControlAdded -= this.control_ControlAdded;
            control.ControlRemoved -= this.control_ControlRemoved;
            foreach (Control child in control.Controls)
                UnsubscribeEvents(child);
        }

        private void control_ControlAdded(object sender, ControlEventArgs e)
        {
            SubscribeEvents(e.Control);
        }
        private void control_ControlRemoved(object sender, ControlEventArgs e)
        {
            this.UnsubscribeEvents(e.Control);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            CheckMouseLeave();
            base.OnMouseLeave(e);
        }

        void control_MouseLeave(object sender, EventArgs e)
        {
            CheckMouseLeave();
        }

        void control_MouseEnter(object sender, EventArgs e)
        {
            CheckMouseEnter();
        }

        void CheckMouseLeave()
        {
            // Moving onto a child control also raises MouseLeave, so the link is hidden only when
            // the cursor is truly outside the client rectangle.
            Point p = PointToClient(Cursor.Position);
            if (!ClientRectangle.Contains(p))
                this.OnMouseLeftFrom();
        }

        void CheckMouseEnter()
        {
            Point p = PointToClient(Cursor.Position);
            if (ClientRectangle.Contains(p))
                this.OnMouseEnterFrom();
        }

        void OnMouseLeftFrom()
        {
            link_readMore.Visible = false;
        }

        void OnMouseEnterFrom()
        {
            link_readMore.Visible = true;
        }

        private void link_readMore_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Uri uri;
            if (Uri.TryCreate(e.Link.LinkData as string, UriKind.Absolute, out uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
                Process.Start(uri.AbsoluteUri);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tb_rssTitle = new System.Windows.Forms.TextBox();
            this.l_rssDate = new MetroFramework.Controls.MetroLabel();
            this.tb_rssData = new System.Windows.Forms.TextBox();
            this.link_readMore = new System.Windows.Forms.LinkLabel();
            this.p_rssFlow = new System.Windows.Forms.FlowLayoutPanel();
            this.p_rssFlow.SuspendLayout();
            this.SuspendLayout();
            // 
            // tb_rssTitle
            // 
            this.tb_rssTitle.BackColor = System.Drawing.Color.White;
            this.tb_rssTitle.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tb_rssTitle.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.tb_rssTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(114)))), ((int)(((byte)(124)))));
            this.tb_rssTitle.Location = new System.Drawing.Point(3, 3);
            this.tb_rssTitle.Multiline = true;
            this.tb_rssTitle.Name = "tb_rssTitle";
            this.tb_rssTitle.ReadOnly = true;
            this.tb_rssTitle.Size = new System.Drawing.Size(290, 31);
            this.tb_rssTitle.TabIndex = 6;
            this.tb_rssTitle.Text = "Title";
            this.tb_rssTitle.TextChanged += new System.EventHandler(this.tb_rssTitle_TextChanged);
            // 
            // l_rssDate
            // 
            this.l_rssDate.BackColor = System.Drawing.Color.White;
            this.l_rssDate.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(114)))), ((int)(((byte)(124)))));
            this.l_rssDate.Location = new System.Drawing.Point(3, 37);
            this.l_rssDate.Name = "l_rssDate";
            this.l_rssDate.Size = new System.Drawing.Size(292, 17);
            this.l_rssDate.TabIndex = 4;
            this.l_rssDate.Text = "Sun, 31 Jul 2016 21:22:33";
            // 
            // tb_rssData
            // 
            this.tb_rssData.BackColor = System.Drawing.Color.White;
            this.tb_rssData.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tb_rssData.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.tb_rssData.Location = new System.Drawing.Point(3, 57);
            this.tb_rssData.Multiline = true;
            this.tb_rssData.Name = "tb_rssData";
            this.tb_rssData.ReadOnly = true;
            this.tb_rssData.Size = new System.Drawing.Size(290, 16);
            this.tb_rssData.TabIndex = 5;
            this.tb_rssData.Text = "Content";
            this.tb_rssData.TextChanged += new System.EventHandler(this.tb_rssData_TextChanged);
            // 
            // link_readMore
            // 
            this.link_readMore.ActiveLinkColor = System.Drawing.Color.Black;
            this.link_readMore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.link_readMore.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.link_readMore.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(114)))), ((int)(((byte)(124)))));
            this.link_readMore.Location = new System.Drawing.Point(3, 76);
            this.link_readMore.Name = "link_readMore";
            this.link_readMore.Size = new System.Drawing.Size(292, 23);
            this.link_readMore.TabIndex = 7;
            this.link_readMore.TabStop = true;
            this.link_readMore.Text = "Read more...";
            this.link_readMore.Visible = false;
            this.link_readMore.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.link_readMore_LinkClicked);
            // 
            // p_rssFlow
            // 
            this.p_rssFlow.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.p_rssFlow.AutoSize = true;
            this.p_rssFlow.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.p_rssFlow.Controls.Add(this.tb_rssTitle);
            this.p_rssFlow.Controls.Add(this.l_rssDate);
            this.p_rssFlow.Controls.Add(this.tb_rssData);
            this.p_rssFlow.Controls.Add(this.link_readMore);
            this.p_rssFlow.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.p_rssFlow.Location = new System.Drawing.Point(0, 0);
            this.p_rssFlow.MaximumSize = new System.Drawing.Size(300, 0);
            this.p_rssFlow.Name = "p_rssFlow";
            this.p_rssFlow.Size = new System.Drawing.Size(298, 99);
            this.p_rssFlow.TabIndex = 8;
            // 
            // RssBlock
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.p_rssFlow);
            this.Name = "RSSBlock";
            this.Size = new System.Drawing.Size(305, 291);
            this.p_rssFlow.ResumeLayout(false);
            this.p_rssFlow.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    }
}
