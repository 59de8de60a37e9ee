/*
 * Describes a change from one state to another with a duration. Equality and hashing use only the
 * two states, so instances can serve as lookup keys for a state pair.
 */
using System;
using System.Windows.Forms;

namespace QuameTix.Forms.Controls.BufferedPainting
{
    public class BufferedPaintTransition<TState> : IEquatable<BufferedPaintTransition<TState>>
    {
        public TState FromState { get; private set; }
        public TState ToState { get; private set; }
        /// <summary>
        /// Duration is left out of equality and hashing, so changing it never alters which key an
        /// instance matches.
        /// </summary>
        public int Duration { get; set; }

        public BufferedPaintTransition(TState fromState, TState toState, int duration)
        {
            FromState = fromState;
            ToState = toState;
            Duration = duration;
        }

        public override bool Equals(object obj)
        {
            if (obj is BufferedPaintTransition<TState>)
                return ((IEquatable<BufferedPaintTransition<TState>>)this).Equals((BufferedPaintTransition<TState>)obj);

            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            // A null state hashes as boxed 0. XOR makes swapped pairs hash alike, though they are
            // not equal.
            return ((object)FromState ?? 0).GetHashCode() ^ ((object)ToState ?? 0).GetHashCode();
        }

        bool IEquatable<BufferedPaintTransition<TState>>.Equals(BufferedPaintTransition<TState> other)
        {
            // Calls the static object.Equals, which handles null states on either side.
            return Equals(FromState, other.FromState) && Equals(ToState, other.ToState);
        }
    }
}
