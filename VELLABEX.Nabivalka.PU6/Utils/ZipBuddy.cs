using System;
using System.IO;
using Ionic.Zip;

namespace VELLABEX.Nabivalka.PU6.Utils
{
    public static class ZipBuddy
    {
        public static void ExtractZipToTempFolder(string filePath)
        {
            // Only entries whose names end in ".bin" and whose paths stay inside the temp folder
            // are extracted, case-sensitively; existing files in the temp folder are overwritten
            // without prompting.
            string tmpPath = Path.GetFullPath(Dirs.TmpFolder) + Path.DirectorySeparatorChar;
            using (ZipFile zip = ZipFile.Read(filePath))
            {
                foreach (ZipEntry zipEntry in zip)
                {
                    if (zipEntry.FileName.EndsWith(".bin") && Path.GetFullPath(Path.Combine(Dirs.TmpFolder, zipEntry.FileName)).StartsWith(tmpPath))
                        zipEntry.Extract(Dirs.TmpFolder, ExtractExistingFileAction.OverwriteSilently);
                }
            }

        }
    }
}
