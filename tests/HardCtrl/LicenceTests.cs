using HardCtrl;
using Xunit;

namespace Tests.HardCtrl {
	public class LicenceTests {
		[Fact]
		public void WithoutKey_NoModulesAndEditionZero() {
			// g.CHECK() asks the ET199 key stand-in, which finds no key
			Assert.False(g.General);
			Assert.False(g.Gpc);
			Assert.False(g.Dad);
			Assert.False(g.HasModule);
			Assert.Equal(0u, g.Edition);
		}
	}
}
