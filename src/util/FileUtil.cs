/*
 * Opens Windows Explorer with the given file selected. Null or blank paths do nothing.
 */
using System;
using System.Diagnostics;

namespace JovialNotepad.util
{
    public static class FileUtil
    {
        public static void openSourceFolder(string sourceFilePath)
        {
            if (sourceFilePath != null && !sourceFilePath.Trim().Equals(""))
            {
                // Quotes inside the path are removed so that the path can be wrapped in exactly
                // one pair of quotes after /select.
                Process.Start("explorer.exe", "/select,\"" + sourceFilePath.Replace("\"", "") + "\"");
            }
        }
    }
}
