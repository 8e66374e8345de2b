using TALLENEX.Shared.StruCad;
using Xunit;

namespace TALLENEX.Shared.Tests
{
	public class StringResourceTests
	{
		// The resource classes find their embedded .resources under the names they ask for.
		[Fact]
		public void ResourcesAreFoundByKey()
		{
			Assert.Equal("All files", StruCadSystemStrings.AllFilesCaption);
			Assert.Equal("[NoSuchKey]", SystemStringHandler.GetString("NoSuchKey"));
			Assert.NotNull(StruCadErrorStrings.ScaleValueError);
			Assert.NotNull(StruCadImages.CHECK16);
		}
	}
}
