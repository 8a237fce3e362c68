using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

// The forms and Compare.path are shared by the whole process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LTE_Bitstream_Verification.Tests
{
    /// <summary>
    /// A working folder of the test's own with its temp folder, set as Compare.path as the main
    /// window sets it; removed after the test.
    /// </summary>
    public class Workspace : IDisposable
    {
        protected readonly string dir;

        public Workspace()
        {
            dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(dir, "temp"));
            Compare.path = dir;
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Writes the bits to a file of the working folder and describes it with comp's settings.
        /// </summary>
        protected Subframe Bits(Compare comp, string name, string bits, int cw)
        {
            string file = Path.Combine(dir, name);
            File.WriteAllText(file, bits);
            return new Subframe(file, comp, cw);
        }

        protected static T Find<T>(Control form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        protected static string Repeat(string bits, int times)
        {
            return new System.Text.StringBuilder().Insert(0, bits, times).ToString();
        }
    }
}
