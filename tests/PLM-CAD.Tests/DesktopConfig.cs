using System;
using System.IO;

namespace PLM_CAD.Tests
{
    /// <summary>
    /// Points the program at this machine the way a user does: a cynovia-swx.config.txt on the
    /// desktop. A file that was there before is put back, and a desktop folder made here is removed.
    /// </summary>
    public sealed class DesktopConfig : IDisposable
    {
        private readonly string desktop = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
        private readonly bool madeDesktop;
        private readonly string saved;

        public DesktopConfig(params string[] lines)
        {
            madeDesktop = !Directory.Exists(desktop);
            Directory.CreateDirectory(desktop);
            saved = File.Exists(Path) ? File.ReadAllText(Path) : null;
            File.WriteAllLines(Path, lines);
        }

        public string Path => System.IO.Path.Combine(desktop, "cynovia-swx.config.txt");

        public void Dispose()
        {
            if (saved != null)
            {
                File.WriteAllText(Path, saved);
            }
            else if (madeDesktop)
            {
                Directory.Delete(desktop, true);
            }
            else
            {
                File.Delete(Path);
            }
        }
    }
}
