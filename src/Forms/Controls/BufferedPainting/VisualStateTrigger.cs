/*
 * Pairs a trigger type with a state and holds optional bounds and anchor. Equality and hashing use
 * only Type and State, so a Bounds or Anchor change keeps an instance's identity.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuameTix.Forms.Controls.BufferedPainting
{
    public class VisualStateTrigger<TState> : IEquatable<VisualStateTrigger<TState>>
    {
        public VisualStateTriggerTypes Type { get; private set; }
        public TState State { get; private set; }
        /// <summary>
        /// Bounds and Anchor are settable and ignored by equality and hashing.
        /// </summary>
        public Rectangle Bounds { get; set; }
        public AnchorStyles Anchor { get; set; }

        /// <summary>
        /// Omitted bounds give an empty rectangle at the origin. The anchor defaults to left and
        /// top.
        /// </summary>
        public VisualStateTrigger(VisualStateTriggerTypes type, TState state, Rectangle bounds = default(Rectangle), AnchorStyles anchor = AnchorStyles.Left | AnchorStyles.Top)
        {
            Type = type;
            State = state;
            Bounds = bounds;
            Anchor = anchor;
        }

        public override bool Equals(object obj)
        {
            if (obj is VisualStateTrigger<TState>)
                return ((IEquatable<VisualStateTrigger<TState>>)this).Equals((VisualStateTrigger<TState>)obj);

            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            // A null State hashes as boxed 0, matching the null handling in the Equals below.
            return Type.GetHashCode()
                ^ ((object)State ?? 0).GetHashCode();
        }

        bool IEquatable<VisualStateTrigger<TState>>.Equals(VisualStateTrigger<TState> other)
        {
            return Type == other.Type
                && Equals(State, other.State);
        }
    }
}
