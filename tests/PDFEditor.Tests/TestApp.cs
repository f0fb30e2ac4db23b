using System.IO;
using System.Windows.Forms;
using Xunit;

// The program's forms share static state (FrmMain.Me, the registry): one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PDFEditor.Tests
{
    /// <summary>Shared by the test classes: the sample file and a scratch copy of it.</summary>
    static class TestApp
    {
        public static string Data(string name)
        {
            return Path.Combine(Application.StartupPath, "data", name);
        }

        public static string CopyOfSample()
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".pdf");
            File.Copy(Data("sample.pdf"), path);
            return path;
        }
    }
}
