/*
 * Helpers for tests that run built programs. TempDir gives each test a fresh folder under the temp
 * path, and Run starts a program and returns what it printed, throwing when it times out or fails.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace SIGE.Tests
{
    /// <summary>Runs a built program the way its user does: as its own process under Mono.</summary>
    static class TestUtil
    {
        public static string TempDir()
        {
            var dir = Path.Combine(Path.GetTempPath(), "sige-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static string Run(string exe, string args, string workDir, int timeoutMs = 60000)
        {
            // Under Mono the exe path is quoted and passed to the mono command; elsewhere the exe
            // runs directly.
            var psi = new ProcessStartInfo(Type.GetType("Mono.Runtime") != null ? "mono" : exe,
                                           Type.GetType("Mono.Runtime") != null ? "\"" + exe + "\" " + args : args)
            {
                WorkingDirectory = workDir,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            using (var p = Process.Start(psi))
            {
                // Standard output comes first, then standard error, joined in that order.
                string output = p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
                // A timeout kills the process and throws; a non-zero exit code throws with the
                // output in the message.
                if (!p.WaitForExit(timeoutMs)) { p.Kill(); throw new TimeoutException(exe + " " + args); }
                if (p.ExitCode != 0) throw new Exception(exe + " " + args + " exited " + p.ExitCode + ": " + output);
                return output;
            }
        }
    }
}
