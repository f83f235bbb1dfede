using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    public class StartupTests
    {
        [Fact]
        public void NewGameShowsLoadingThenMainScreenAndSaves()
        {
            using (var host = new HostRun())
            {
                host.Run("show", "wait 3", "show");
                Assert.StartsWith("UIRoot/LogoPanel/", host.output);
                Assert.Equal("10", host.Shown("TopPanel/m_MoneyObj/m_MoneyText"));
                Assert.Single(host.output.Split("LogoPanel/")[1..]);
                Assert.Contains("block30", host.output);
                Assert.Contains("\"diamondCount\": 50", File.ReadAllText(host.savePath));
                Assert.DoesNotContain("Exception", host.log);
            }
        }

        [Fact]
        public void SecondStartLoadsTheSaveAndKeyDAddsDiamonds()
        {
            using (var host = new HostRun())
            {
                host.Run("wait 3");
                host.Run("wait 3", "key D", "wait 1");
                Assert.DoesNotContain("new game", host.log);
                Assert.Contains("\"diamondCount\": 150", File.ReadAllText(host.savePath));
            }
        }
    }
}
