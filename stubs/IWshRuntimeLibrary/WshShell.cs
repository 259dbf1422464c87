// Stand-in for the Windows Script Host COM interop (IWshRuntimeLibrary) that ShortcutHelper uses.
// There is no COM here: Save writes the shortcut as a text file at its path (its target and icon),
// making the folder when it is missing.
using System.IO;

namespace IWshRuntimeLibrary
{
    public interface IWshShell3
    {
        object CreateShortcut(string pathLink);
    }

    public interface WshShell : IWshShell3
    {
    }

    public class WshShellClass : WshShell
    {
        public object CreateShortcut(string pathLink)
        {
            return new WshShortcut(pathLink);
        }
    }

    public class IWshShell_ClassClass : WshShellClass
    {
    }

    public interface IWshURLShortcut
    {
        string TargetPath { get; set; }
        void Save();
    }

    public interface IWshShortcut : IWshURLShortcut
    {
        string Description { get; set; }
        string IconLocation { get; set; }
    }

    class WshShortcut : IWshShortcut
    {
        readonly string m_Path;

        public WshShortcut(string path)
        {
            // The caller builds Windows paths; a backslash is a folder separator here too.
            m_Path = path.Replace('\\', Path.DirectorySeparatorChar);
        }

        public string TargetPath { get; set; }
        public string Description { get; set; }
        public string IconLocation { get; set; }

        public void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(m_Path));
            File.WriteAllText(m_Path, "target=" + TargetPath + "\nicon=" + IconLocation + "\n");
        }
    }
}
