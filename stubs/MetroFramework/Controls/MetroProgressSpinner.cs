// Stands in for the MetroFramework library (MetroFramework.dll): MetroProgressSpinner is a Windows Forms
// ProgressBar that runs as a marquee, the faster the higher its Speed.
using System.Windows.Forms;

namespace MetroFramework.Controls
{
    public class MetroProgressSpinner : ProgressBar
    {
        private float speed = 1f;

        public MetroProgressSpinner()
        {
            Style = ProgressBarStyle.Marquee;
        }

        public bool UseSelectable { get; set; }

        public float Speed
        {
            get { return speed; }
            set { speed = value; MarqueeAnimationSpeed = (int)(100 / value); }
        }
    }
}
