/*
 * Builds an in-memory zip of the log files and deletes them. The two methods share only the folder
 * path, so taking the bytes before clearing is up to the caller.
 */
using System;
using System.IO;
using System.IO.Compression;
using DraneTro.Common.Business.Interfaces;

namespace DraneTro.Patient.Droid.Helpers
{
    /// <summary>
    /// Zips the folder the Logger writes its log files to, in memory, and clears it.
    /// </summary>
    public class ZipFiling : IZipFiling
    {
        /// <summary>
        /// Read from the Logger on each use rather than copied.
        /// </summary>
        private static string LogFolder => Common.Business.Helpers.Logger.LogFolder;

        /// <summary>
        /// One entry per log file; an empty or missing folder gives no data.
        /// </summary>
        public byte[] GetZipFileData()
        {
            // Both cases return null, not an empty archive.
            if (!Directory.Exists(LogFolder) || Directory.GetFiles(LogFolder).Length == 0)
            {
                return null;
            }

            using (var zipStream = new MemoryStream())
            {
                using (var archive = new ZipArchive(zipStream, ZipArchiveMode.Create))
                {
                    // Only files directly in the folder are taken; subfolders are left out.
                    foreach (var logFile in Directory.GetFiles(LogFolder))
                    {
                        using (var entry = archive.CreateEntry(Path.GetFileName(logFile)).Open())
                        using (var log = new FileStream(logFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                        {
                            log.CopyTo(entry);
                        }
                    }
                }
                // Runs after the archive is disposed, which writes the zip's closing records;
                // ToArray still works on the closed MemoryStream.
                return zipStream.ToArray();
            }
        }

        public bool ClearLogFolder()
        {
            try
            {
                // A missing folder throws DirectoryNotFoundException, an IOException, so it gives
                // false. Files deleted before a failure stay deleted.
                foreach (var logFile in Directory.GetFiles(LogFolder))
                {
                    File.Delete(logFile);
                }
                return true;
            }
            catch (IOException)
            {
                return false;
            }
        }
    }
}
