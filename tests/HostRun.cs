using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Runs the built host as a child process with its own data folder, as a player would start the game.
    /// </summary>
    public class HostRun : IDisposable
    {
        public readonly string dataDir;
        public string output;
        public string log;

        public HostRun()
        {
            dataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dataDir);
        }

        public string savePath
        {
            get { return Path.Combine(dataDir, "GameData.json"); }
        }

        public string Run(params string[] commands)
        {
            var info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Host.dll"))
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
                WorkingDirectory = dataDir,
            };
            info.Environment["GAME_DATA_DIR"] = dataDir;
            using (var process = Process.Start(info))
            {
                var stderr = process.StandardError.ReadToEndAsync();
                var stdout = process.StandardOutput.ReadToEndAsync();
                process.StandardInput.Write(string.Join("\n", commands) + "\nquit\n");
                process.StandardInput.Close();
                Assert.True(process.WaitForExit(120000), "host did not exit");
                output = stdout.Result;
                log = stderr.Result;
                Assert.True(process.ExitCode == 0, "host exit code " + process.ExitCode + "\n" + log);
            }
            return output;
        }

        /// <summary>
        /// The text that the last `show` printed for an object whose path ends with the given path.
        /// </summary>
        public string Shown(string pathEnd)
        {
            string text = null;
            foreach (string line in output.Split('\n'))
            {
                int split = line.IndexOf(": ", StringComparison.Ordinal);
                if (split > 0 && line.Substring(0, split).EndsWith(pathEnd, StringComparison.Ordinal))
                {
                    text = line.Substring(split + 2).TrimEnd('\r');
                }
            }
            return text;
        }

        public void Dispose()
        {
            try
            {
                Directory.Delete(dataDir, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
