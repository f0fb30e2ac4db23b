/*
 * Starts the built program under mono as a separate process, with a scratch copy of the sample on
 * its command line. It then polls xdotool for a window whose title shows both the unregistered
 * mark and the file name, and kills the process in finally whether or not that window appeared.
 */
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace PDFEditor.Tests
{
    /// <summary>The start: PDFEditor.exe with a file, as a user starts it.</summary>
    [Collection("UI")]
    public class StartTests
    {
        [Fact]
        public void TheMainWindowOpensUnregisteredWithTheFileNamedOnTheCommandLine()
        {
            string path = TestApp.CopyOfSample();
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Path.Combine(Application.StartupPath, "PDFEditor.exe") + "\" " + path);
            psi.UseShellExecute = false;
            using (Process program = Process.Start(psi))
            {
                try
                {
                    bool found = false;
                    // Up to 120 polls 500 ms apart, about a minute; the parenthesis and bracket
                    // are escaped because xdotool takes the name as a pattern.
                    for (int i = 0; i < 120 && !found; i++)
                    {
                        Thread.Sleep(500);
                        found = Run("xdotool", "search --name \"Unregistered Version\\) - \\[" + Path.GetFileName(path) + "\\]\"") == 0;
                    }
                    Assert.True(found);
                }
                finally
                {
                    program.Kill();
                }
            }
        }

        static int Run(string file, string args)
        {
            ProcessStartInfo psi = new ProcessStartInfo(file, args);
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            using (Process p = Process.Start(psi))
            {
                // Output is read to the end before waiting, so a full pipe cannot stall xdotool;
                // an exit code of 0 counts as a match.
                p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return p.ExitCode;
            }
        }
    }
}
