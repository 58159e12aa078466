using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace TORRADOR.Tests
{
    /// <summary>
    /// The checkout the tests run in, and its programs started as the README starts them.
    /// </summary>
    public static class Repo
    {
        public static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../.."));

        public static string TempDir()
        {
            var dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Runs a command to its end and answers its exit code and everything it printed.
        /// </summary>
        public static KeyValuePair<int, string> Run(string fileName, string args, string workingDir, IDictionary<string, string> environment)
        {
            var start = new ProcessStartInfo(fileName, args)
            {
                WorkingDirectory = Path.Combine(Root, workingDir),
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            foreach (var variable in environment)
                start.EnvironmentVariables[variable.Key] = variable.Value;
            using (var process = Process.Start(start))
            {
                var error = process.StandardError.ReadToEndAsync();
                var output = process.StandardOutput.ReadToEnd() + error.Result;
                process.WaitForExit();
                return new KeyValuePair<int, string>(process.ExitCode, output);
            }
        }
    }
}
