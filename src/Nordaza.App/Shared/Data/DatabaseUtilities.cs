/*
 * Gets the app's two SQLite files ready at startup, in order. The bundled notes database is copied
 * into place only if no file exists there yet, and then its schema is migrated. The main database
 * is left alone when its stored user_version matches the expected version; otherwise it is
 * overwritten with the packaged copy, so any local changes to it are lost. Every failure is
 * rethrown to the caller.
 */
using System;
using System.IO;
using Nordaza.App.Shared.Data;
using Microsoft.Maui.Storage;

#nullable enable
namespace Nordaza.App.Shared.Data;

public static class DatabaseUtilities
{
    public static async Task InitializeAsync()
    {
        try
        {
            // Initialize nordaza notes database.
            if (!File.Exists(SqliteConstants.NordazaNotesDatabasePath))
            {
                using Stream streamNotes = await FileSystem.OpenAppPackageFileAsync(SqliteConstants.NOTES_DATABASE_FILE_NAME);
                // The packaged file is buffered in memory, then written out in one call.
                using var memoryStreamNotes = new MemoryStream();
                await streamNotes.CopyToAsync(memoryStreamNotes).ConfigureAwait(false);
                await File.WriteAllBytesAsync(SqliteConstants.NordazaNotesDatabasePath, memoryStreamNotes.ToArray()).ConfigureAwait(false);
            }
        }
        catch (Exception)
        {
            throw;
        }

        try
        {
            // Migrate to new version as needed
            MigrateNotesDb();
        }
        catch (Exception)
        {
            throw;
        }

        try
        {
            // If the abridged database already exists,
            // and it's the current version, do nothing.
            if (File.Exists(SqliteConstants.DefaultDatabasePath))
            {
                using var connection = new SQLite.SQLiteConnection(SqliteConstants.DefaultDatabasePath, SqliteConstants.Flags);

                // user_version is an integer kept in the file's header, and a file where it was
                // never set reports 0. An existing file whose number differs from Version falls
                // through to the copy below.
                if (connection.QueryScalars<int>("PRAGMA user_version;").First() == SqliteConstants.Version)
                {
                    // Returning here skips the overwrite, so the installed file is kept.
                    return;
                }
            }
        }
        catch (Exception)
        {
            throw;
        }

        // If we get here, either the database doesn't exist or it's an old version.
        // Overwrite database with new version.
        try
        {
            using Stream stream = await FileSystem.OpenAppPackageFileAsync(SqliteConstants.DATABASE_FILE_NAME);
            using var memoryStream = new MemoryStream();
            await stream.CopyToAsync(memoryStream).ConfigureAwait(false);
            await File.WriteAllBytesAsync(SqliteConstants.DefaultDatabasePath, memoryStream.ToArray()).ConfigureAwait(false);
        }
        catch (Exception)
        {
            throw;
        }
    }

    /// <summary>
    /// Uses its own synchronous connection. At user_version 0 it creates the events table and then
    /// sets the version to 1, so this step runs once per file.
    /// </summary>
    private static void MigrateNotesDb() // Synchronous version of SqliteManager
    {
        {
            using var connection = new SQLite.SQLiteConnection(SqliteConstants.NordazaNotesDatabasePath, SqliteConstants.Flags);

            if (connection.QueryScalars<int>("PRAGMA user_version;").First() == 0)
            {
                var query = """
                    
                    CREATE TABLE events (
                        Id INTEGER PRIMARY KEY,
                        Type TEXT NOT NULL,
                        ResourceId INTEGER NOT NULL,
                        Data TEXT NOT NULL,
                        CreatedAt TEXT NOT NULL,
                        Synced INTEGER DEFAULT 0
                    );
                    
                    """;
                connection.Execute(query);

                // The version is raised only after the table exists; if creation throws, the file
                // stays at 0.
                query = @"PRAGMA user_version = 1;";
                connection.Execute(query);
            }
        }
    }
}
