using System;
using Ionic.Zip;

namespace VELLABEX.Nabivalka.PU6.Utils
{
    public static class ZipBuddy
    {
        public static void ExtractZipToTempFolder(string filePath)
        {
            // Only entries whose names end in ".bin" are extracted, case-sensitively; existing
            // files in the temp folder are overwritten without prompting.
            using (ZipFile zip = ZipFile.Read(filePath))
            {
                foreach (ZipEntry zipEntry in zip)
                {
                    if (zipEntry.FileName.EndsWith(".bin"))
                        zipEntry.Extract(Dirs.TmpFolder, ExtractExistingFileAction.OverwriteSilently);
                }
            }

        }
    }
}
