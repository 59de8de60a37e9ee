using System.Drawing;
using Xunit;

namespace QuameTix.Tests
{
    public class ResourcesTests
    {
        [Fact]
        public void TypedResourcesLoadThroughTheGeneratedClass()
        {
            Bitmap check = QuameTix.Properties.Resources.check_INTESIS;
            Assert.Equal(new Size(20, 20), check.Size);
            Icon icon = QuameTix.Properties.Resources.dist_icon;
            Assert.NotNull(icon);
            Assert.Equal("Port COM3 is in use or not available.",
                string.Format(QuameTix.Properties.Resources.message_portCheckUsed, "COM3"));
        }
    }
}
