using Xunit;
namespace VelvoVo.Tests
{
    public class Proba2Tests
    {
        [Fact]
        public void B1() => Assert.Fail("z");

        [Fact]
        public void B2() { System.Console.Error.WriteLine("B2 in"); }
    }
}
