/*
 * Runs the built HardwareInterface program as a child process for tests. The constructor copies
 * its build output into a private temporary folder and edits the copied config for SSL and hub
 * address. Start launches it under mono with a private HOME and waits until its local HTTP server
 * on port 12344 answers. Stop sends Enter and returns the exit code, and Dispose kills any
 * survivor and deletes the folder. Standard output and error go into one buffer that Output reads.
 * Calls go constructor, Start, then Stop and/or Dispose.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;

namespace SIGE.Tests.HardwareInterface
{
    /// <summary>
    /// The built HardwareInterface.exe, copied to a folder of its own and started under Mono as a workstation user starts it
    /// (console, stdin kept open); Stop presses Enter, as the user does.
    /// </summary>
    sealed class HardwareInterfaceRun : IDisposable
    {
        /// <summary>
        /// A fresh folder per instance, so runs never share logs, config or certificates; Dispose
        /// deletes it.
        /// </summary>
        public readonly string Dir = TestUtil.TempDir();
        /// <summary>
        /// Passed as HOME, so whatever the program stores under the user's home lands inside Dir
        /// and is deleted with it.
        /// </summary>
        public string Home { get { return Path.Combine(Dir, "home"); } }
        public string LogsDir { get { return Path.Combine(Dir, "logs"); } }
        /// <summary>
        /// Appended to from the process's output and error events, which arrive on other threads,
        /// so every access takes a lock on it.
        /// </summary>
        private readonly StringBuilder _output = new StringBuilder();
        private Process _process;

        public HardwareInterfaceRun(bool useSsl, string signalrBaseAddress)
        {
            string built = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar); // tests/bin/<configuration>
            // From tests/bin/<configuration>, three levels up reach the folder holding both
            // projects. The program is then taken from HardwareInterface/bin under the same
            // configuration name as the tests.
            string source = Path.GetFullPath(Path.Combine(built, "..", "..", "..", "HardwareInterface", "bin", new DirectoryInfo(built).Name));
            foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                // Cutting the source prefix and its separator keeps each file's relative path, so
                // subfolders such as Assets are rebuilt under Dir.
                string target = Path.Combine(Dir, file.Substring(source.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            string config = Path.Combine(Dir, "HardwareInterface.exe.config");
            // Matches the exact default text of the two settings; if the copied config spelled
            // them differently, Replace would leave them unchanged without any error.
            File.WriteAllText(config, File.ReadAllText(config)
                .Replace("key=\"UseSSL\" value=\"true\"", "key=\"UseSSL\" value=\"" + (useSsl ? "true" : "false") + "\"")
                .Replace("key=\"SignalrBaseAddress\" value=\"http://localhost:8080/\"", "key=\"SignalrBaseAddress\" value=\"" + signalrBaseAddress + "\""));
            Directory.CreateDirectory(LogsDir);
            Directory.CreateDirectory(Home);
        }

        public void Start()
        {
            var psi = new ProcessStartInfo("mono", "HardwareInterface.exe")
            {
                WorkingDirectory = Dir,
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            // Only the started process sees this HOME; the test process keeps its own.
            psi.EnvironmentVariables["HOME"] = Home;
            _process = Process.Start(psi);
            // e.Data is null once a stream closes, which appends an empty line.
            _process.OutputDataReceived += (s, e) => { lock (_output) _output.AppendLine(e.Data); };
            _process.ErrorDataReceived += (s, e) => { lock (_output) _output.AppendLine(e.Data); };
            _process.BeginOutputReadLine();
            _process.BeginErrorReadLine();

            using (var client = new HttpClient())
            {
                // Polls every 250 ms for up to 60 seconds after the launch.
                for (var started = DateTime.Now; DateTime.Now - started < TimeSpan.FromSeconds(60); Thread.Sleep(250))
                {
                    try
                    {
                        // A refused connection surfaces as an AggregateException from .Result,
                        // which is swallowed so polling goes on until the server is up.
                        if (client.GetAsync("http://localhost:12344/LocalInfo/Info").Result.IsSuccessStatusCode)
                            return;
                    }
                    catch (AggregateException) { }
                    // If the program died, waiting longer is pointless; the loop ends and the
                    // exception carries what it printed.
                    if (_process.HasExited)
                        break;
                }
            }
            throw new Exception("HardwareInterface did not start: " + Output);
        }

        public string Output
        {
            get { lock (_output) return _output.ToString(); }
        }

        /// <summary>Presses Enter and waits for the program to end; its exit code.</summary>
        public int Stop()
        {
            // An empty line on stdin is the same Enter a user presses in the console.
            _process.StandardInput.WriteLine();
            if (!_process.WaitForExit(30000))
                throw new TimeoutException("HardwareInterface did not stop: " + Output);
            // The second, unbounded wait lets the asynchronous readers reach the end of the
            // output, so Output holds the final lines before the exit code is read.
            _process.WaitForExit();
            return _process.ExitCode;
        }

        public void Dispose()
        {
            // Covers tests that fail before Stop, so no program keeps ports 12344 or 1234 open for
            // the next run.
            if (_process != null && !_process.HasExited)
            {
                _process.Kill();
                _process.WaitForExit();
            }
            Directory.Delete(Dir, true);
        }
    }
}
