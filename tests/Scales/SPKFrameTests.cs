using PriraVik.Client.Infrastructure.Services;
using PriraVik.Scale.SPK.Models;
using Xunit;

namespace PriraVik.Tests.Scales
{
    public class SPKFrameTests
    {
        [Fact]
        public void AFrameWithTheIFieldAndFlagsGivesItsReading()
        {
            // The Pro 2000 sends the I field and the Y/N/V flags between the height and the weight.
            ScaleResults r = SPKDataParser.Parse("\u0002L+0012W+0010H+0008I+1 YYNVV S+0056.2\u0003");

            Assert.Equal(new[] { 12, 10, 8 }, new[] { r.Dimensions.Length, r.Dimensions.Width, r.Dimensions.Height });
            Assert.Equal(56.2M, r.Weight);
        }
    }
}
