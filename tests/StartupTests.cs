/*
 * Starts the game through a host with scripted commands in two scenarios, then checks the shown UI
 * text, the save file and the log. Test parallelization is off for the whole assembly, so the
 * tests run one at a time.
 */
using System;
using System.IO;
using System.Linq;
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
                // Exactly one piece follows a "LogoPanel/" split, so the logo panel appears in
                // only one of the two "show" outputs.
                Assert.Single(host.output.Split("LogoPanel/")[1..]);
                Assert.Equal("0", host.Shown("m_Elevator/m_ElevatorBase/m_StashedFoodText"));
                // Fails if any shown line ends with a colon and space, meaning an element reported
                // an empty value.
                Assert.DoesNotContain(host.output.Split('\n'), line => line.TrimEnd('\r').EndsWith(": "));
                Assert.Contains("\"diamondCount\": 50", File.ReadAllText(host.savePath));
                Assert.DoesNotContain("Exception", host.log);
                int last = -1;
                foreach (string step in new[] { "InitEnvironmentNode", "LoadTableNode", "Load table finished", "InitModuleNode", "LoginNode", "ABTestNode", "Gameplay init finished" })
                {
                    // A missing step gives -1, which is never above the starting last of -1, so
                    // the check below fails.
                    int at = host.log.IndexOf(step, StringComparison.Ordinal);
                    Assert.True(at > last, step + " is missing or out of order");
                    last = at;
                }
                // The one expected error is the only one allowed.
                Assert.Equal(new[] { "[Error] UIMgr: panel is not registered: PropertyShowPanel" }, Errors(host.log));
            }
        }

        [Fact]
        public void SecondStartLoadsTheSaveAndKeyDAddsDiamonds()
        {
            using (var host = new HostRun())
            {
                host.Run("wait 3");
                host.Run("wait 3", "key D", "tap", "wait 1");
                Assert.DoesNotContain("new game", host.log);
                // 150 is the 50 a new save holds in the first test plus 100 from key D.
                Assert.Contains("\"diamondCount\": 150", File.ReadAllText(host.savePath));
                Assert.Contains("EffectMgr: show effect click_effect", host.log);
                Assert.Equal(new[] { "[Error] UIMgr: panel is not registered: PropertyShowPanel" }, Errors(host.log));
            }
        }

        /// <summary>
        /// The log lines that report an error, an exception or a host command that failed.
        /// </summary>
        public static string[] Errors(string log)
        {
            // Trimming '\r' lets lines from CRLF logs match StartsWith.
            return log.Split('\n').Select(line => line.TrimEnd('\r'))
                .Where(line => line.StartsWith("[Error]") || line.StartsWith("[Exception]") || line.StartsWith("host:")).ToArray();
        }
    }
}
