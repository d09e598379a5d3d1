using System.Collections;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

/// <summary>
/// Unzips an archive into a folder, keeping the archive's sub folders. Yielded in a coroutine, it
/// writes one entry a frame.
/// </summary>
public class ZipClass
{
    public IEnumerator UnZip(string zipFile, string targetDir)
    {
        using (ZipInputStream zis = new ZipInputStream(File.OpenRead(zipFile)))
        {
            ZipEntry entry;
            while ((entry = zis.GetNextEntry()) != null)
            {
                string path = Path.Combine(targetDir, entry.Name);
                if (entry.IsDirectory)
                {
                    Directory.CreateDirectory(path);
                    continue;
                }
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                using (FileStream fs = File.Create(path))
                {
                    zis.CopyTo(fs);
                }
                yield return null;
            }
        }
    }
}
