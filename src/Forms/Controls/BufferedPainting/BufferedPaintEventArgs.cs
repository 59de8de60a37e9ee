/*
 * Carries a generic state value and the Graphics surface to draw it on; both are set once in the
 * constructor and are read-only afterwards.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuameTix.Forms.Controls.BufferedPainting
{
    public class BufferedPaintEventArgs<TState> : EventArgs
    {
        public TState State { get; private set; }
        public Graphics Graphics { get; private set; }

        public BufferedPaintEventArgs(TState state, Graphics graphics)
        {
            State = state;
            Graphics = graphics;
        }
    }
}
