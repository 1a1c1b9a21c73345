/*
 * Extracts a zip archive into a folder and reports failure as false instead of throwing.
 */
using System;
using System.IO.Compression;

namespace Utils
{
    public class ZipManager
    {
        public static bool UnZip(string srcZip, string destFolder)
        {
            try
            {
                // Fails if an extracted file already exists in destFolder.
                ZipFile.ExtractToDirectory(srcZip, destFolder);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
