// Stand-in for Chilkat's Tar class, which is not served here. It hands the work on to SharpZipLib: a
// gzip-compressed tar of the added directory, entries under the directory's own name. UnlockComponent is
// that library's licence check, and the stand-in always refuses it.
using System.IO;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Tar;

namespace Chilkat
{
    public class Tar
    {
        string directory;

        public string WriteFormat { get; set; }

        public bool AddDirRoot(string dirPath)
        {
            directory = Path.GetFullPath(dirPath);
            return Directory.Exists(directory);
        }

        public bool UnlockComponent(string unlockCode)
        {
            return false;
        }

        public bool WriteTarGz(string tarGzPath)
        {
            using (TarArchive archive = TarArchive.CreateOutputTarArchive(new GZipOutputStream(File.Create(tarGzPath)), System.Text.Encoding.UTF8))
            {
                archive.RootPath = Path.GetDirectoryName(directory).Replace('\\', '/');
                foreach (string file in Directory.GetFiles(directory, "*", SearchOption.AllDirectories))
                    archive.WriteEntry(TarEntry.CreateEntryFromFile(file), false);
            }
            return true;
        }
    }
}
