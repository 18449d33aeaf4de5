/*
 * Holds the file names, open flags, schema version and path rules for the app's SQLite databases.
 * The notes path prefers the older location whenever a file already exists there.
 */
namespace Nordaza.App.Shared.Data;

using System.IO;
using Microsoft.Maui.Storage;
using SQLite;

public static class SqliteConstants
{
    public const string DATABASE_FILE_NAME = "abridged.sqlite";
    public const string NOTES_DATABASE_FILE_NAME = "cephernotes.sqlite";
    public const string LEGACY_NOTES_PATH = "/data/user/0/com.nordaza.cepherapp/databases/cephernotes.sqlite";
    /// <summary>
    /// At startup this is compared with the main database's user_version, and a mismatch makes the
    /// packaged copy replace the installed file.
    /// </summary>
    private const int DATABASE_VERSION = 5;

    public const SQLiteOpenFlags Flags =
    // open the database in read/write mode
    SQLiteOpenFlags.ReadWrite |
    // create the database if it doesn't exist
    SQLiteOpenFlags.Create |
    // enable multi-threaded database access
    SQLiteOpenFlags.SharedCache;

    public const int Version = DATABASE_VERSION;

    public static string DefaultDatabasePath =>
        Path.Combine(FileSystem.AppDataDirectory, DATABASE_FILE_NAME);

    public static string OldNotesPath
    {
        get
        {
            try
            {
                // Points to a databases folder that sits beside the app data directory.
                return Path.Combine(Path.GetFullPath(FileSystem.AppDataDirectory), "..", "databases", NOTES_DATABASE_FILE_NAME);
            }
            catch (Exception)
            {
                // Return an empty string explictly. There was a problem
                // obtaining the path
                return "";
            }
        }
    }

    public static string NordazaNotesDatabasePath
    {
        get
        {
            // Once a notes file exists at the older location, every caller uses that file instead
            // of the one in the app data directory.
            if (!Path.Exists(OldNotesPath))
            {
                return Path.Combine(FileSystem.AppDataDirectory, NOTES_DATABASE_FILE_NAME);
            }

            return OldNotesPath;
        }
    }
}
