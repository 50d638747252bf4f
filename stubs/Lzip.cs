// Stand-in for the lzip plug-in (zip archives): decompress_File unpacks a zip into a folder with
// System.IO.Compression.
using System.IO;
using System.IO.Compression;
using System.Linq;

#pragma warning disable CS8981
public static class lzip
{
    // Returns 1 on success, -1 when the archive cannot be read or unpacked, -2 for a password
    // (encrypted archives are not supported here). progress[0] gets the count of entries unpacked,
    // proc[0] the bytes written. FileBuffer, when given, is the archive itself instead of the file.
    public static int decompress_File(string zipArchive, string outPath, int[] progress, byte[] FileBuffer, int[] proc, string password)
    {
        if (password != null) return -2;
        try
        {
            using (ZipArchive zip = FileBuffer != null ? new ZipArchive(new MemoryStream(FileBuffer)) : ZipFile.OpenRead(zipArchive))
            {
                zip.ExtractToDirectory(outPath, true);
                if (progress != null) progress[0] = zip.Entries.Count;
                if (proc != null) proc[0] = (int)zip.Entries.Sum(e => e.Length);
            }
            return 1;
        }
        catch (System.Exception) { return -1; }
    }
}
