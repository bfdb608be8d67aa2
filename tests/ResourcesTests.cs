using System.Drawing;
using DradeVik.Resources;
using Xunit;

namespace TachoPlus.Tests
{
    public class ResourcesTests
    {
        [Fact]
        public void DesignerClassesReturnTheirImagesFromTheEmbeddedResources()
        {
            // A key that differs from its property name, an icon, and a size read from the key.
            Assert.NotNull(ResourceTPlusV3.copy_solid16);
            Assert.IsType<Icon>(ResourceTPlusV3.symb_tachoplusv3);
            Assert.Equal(new Size(20, 20), ResourceTPlusV2.exportieren_20x20.Size);
            Assert.NotNull(illustrator_imgs.TachoPlus_logo_Back_white);
        }
    }
}
