using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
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

        /// <summary>
        /// Starts the host on this data folder with its standard streams redirected.
        /// </summary>
        public Process Start()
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
            return Process.Start(info);
        }

        public string Run(params string[] commands)
        {
            using (var process = Start())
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
        /// Runs action in this process with this data folder as the game's.
        /// </summary>
        public void RunInProcess(Action action)
        {
            string before = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
            try
            {
                action();
            }
            finally
            {
                Environment.SetEnvironmentVariable("GAME_DATA_DIR", before);
            }
        }

        /// <summary>
        /// Every text that the last run's `show` commands printed for objects whose paths end with pathEnd, in order.
        /// </summary>
        public string[] Texts(string pathEnd)
        {
            return output.Split('\n').Select(line => line.TrimEnd('\r')).Where(line => line.Contains(pathEnd + ": "))
                .Select(line => line.Substring(line.IndexOf(pathEnd + ": ", StringComparison.Ordinal) + pathEnd.Length + 2)).ToArray();
        }

        /// <summary>
        /// The text that the last `show` printed for an object whose path ends with the given path.
        /// </summary>
        public string Shown(string pathEnd)
        {
            return Texts(pathEnd).LastOrDefault();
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
