using TALLENEX.Shared.InfragisticsLanguage;
using Xunit;

namespace TALLENEX.Shared.InfragisticsLanguage.Tests
{
    public class InfragisticsStringsTests
    {
        // I1: the weld grid's filter menu reads its captions through InfragisticsStrings.
        [Fact]
        public void FilterMenuCaptionsComeFromTheEmbeddedResource()
        {
            Assert.Equal( "Number filters", InfragisticsStrings.FilterUIProvider_Menu_NumberFilters );
            Assert.Equal( "Cancel", InfragisticsStrings.Button_Cancel );
        }
    }
}
