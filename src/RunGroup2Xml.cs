/*
 * Runs an external converter as a hidden child process that turns a .group file into XML in a new
 * temporary file. Convert keeps the process in a field so that a cancellation callback can kill
 * it. The callback is registered before the process starts and unregistered in the finally block.
 * If the exit code is nonzero and cancellation was not requested, the output file is deleted and
 * the converter's error output goes into the exception.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;

namespace ProteinPilotGroup2XmlReader
{
    public class RunGroup2Xml
    {
        private Process runningProcess;

        public static bool IsADotGroupFile(string fileName)
        {
            // Only the last extension counts, dot included: a.group matches, but a.group.xml gives
            // .xml and does not.
            return StringComparer.OrdinalIgnoreCase.Equals(".group", Path.GetExtension(fileName));
        }

        public FileInfo Convert(FileInfo groupFile, CancellationToken cancellation, FileInfo group2XmlExe)
        {
            var registration = cancellation.Register(CancelProcess);
            // GetTempFileName creates an empty file, which the catch block deletes if anything
            // later throws.
            var output = Path.GetTempFileName();
            var processInfo = new ProcessStartInfo
            {
                FileName = group2XmlExe.FullName,
                Arguments = string.Format(CultureInfo.InvariantCulture, "XML \"{0}\" \"{1}\"",
                                          groupFile.FullName, output),
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
                CreateNoWindow = true
            };
            try
            {
                runningProcess = new Process { StartInfo = processInfo };
                runningProcess.Start();
                // Both pipes are drained while the converter runs, so that it never waits on a
                // full one.
                runningProcess.BeginOutputReadLine();
                var error = runningProcess.StandardError.ReadToEndAsync();
                runningProcess.WaitForExit();
                var tempfile = new FileInfo(output);
                // After a cancellation kill, the exit code is ignored and the file is returned as
                // it stands.
                if (!cancellation.IsCancellationRequested && runningProcess.ExitCode != 0)
                {
                    if (tempfile.Exists) tempfile.Delete();
                    throw new InvalidOperationException(group2XmlExe.Name + " failed to run: " + Environment.NewLine + Environment.NewLine +
                                                        error.Result);
                }
                return tempfile;
            }
            catch
            {
                File.Delete(output);
                throw;
            }
            finally
            {
                registration.Dispose();
                runningProcess.Dispose();
                runningProcess = null;
            }
        }

        /// <summary>
        /// Runs as the token's callback and does nothing once the process has exited or the field
        /// has been cleared.
        /// </summary>
        private void CancelProcess()
        {
            if (runningProcess != null && !runningProcess.HasExited)
                runningProcess.Kill();
        }
    }
}
