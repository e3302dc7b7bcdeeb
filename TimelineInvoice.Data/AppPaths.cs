using System;
using System.IO;

namespace TimelineInvoice.Data;

public static class AppPaths
{
    /// <summary>
    /// Centralized local-only data directory under LocalAppData.
    /// The directory is created if it doesn't exist.
    /// </summary>
    public static string GetAppDataRoot()
    {
        // Changing any segment moves the data root, and existing databases and logos are no longer
        // found.
        var root = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
            "QualeBex",
            "TimelineInvoice");

        // CreateDirectory does nothing when the folder exists, so every call is cheap to repeat.
        Directory.CreateDirectory(root);
        return root;
    }

    public static string GetDatabasePath()
    {
        return Path.Combine(GetAppDataRoot(), "app.db");
    }

    public static string GetLogoFolder()
    {
        var folder = Path.Combine(GetAppDataRoot(), "logo");
        Directory.CreateDirectory(folder);
        return folder;
    }
}
