/*
 * Holds the application's title, about-box text and default editor font as compile-time constants,
 * so one edit changes every place that reads them.
 */
using System;

namespace JovialNotepad
{
    /// <summary>
    /// All constants are in here
    /// </summary>
    public static class Constants
    {
        public const string APP_TITLE = "Jovial Notepad 2.7";
        public const string APP_TITLE_ABOUT_BOX = "Jovial Notepad";
        
        public const string APP_VERSION_ABOUT_BOX = "Version 2.7";
        public const string APP_DATE = "30th September 2021";

        public const string DEFAULT_FONT_FAMILY = "Times New Roman";
        public const int DEFAULT_FONT_SIZE = 12;

    }
}
