/*
 * Drives DatabaseUtilities.InitializeAsync through TestApp, whose callback writes files into the
 * app data folder beforehand. It then opens the resulting SQLite files to check user_version and
 * which tables exist.
 */
using Nordaza.App.Shared.Data;
using Nordaza.Core.Features.Book.Models;
using SQLite;

namespace Nordaza.Tests;

/// <summary>
/// DatabaseUtilities.InitializeAsync, as MauiProgram.CreateMauiApp runs it.
/// </summary>
public class DatabaseTests
{
    static int UserVersion(string path)
    {
        using var connection = new SQLiteConnection(path);
        return connection.ExecuteScalar<int>("PRAGMA user_version;");
    }

    static bool HasTable(string path, string table)
    {
        using var connection = new SQLiteConnection(path);
        return connection.ExecuteScalar<int>("SELECT COUNT(*) FROM sqlite_master WHERE type = 'table' AND name = ?", table) == 1;
    }

    /// <summary>
    /// The marker table shows afterwards whether a file was kept or replaced. user_version is the
    /// number the initializer compares.
    /// </summary>
    static void WriteDatabase(string path, int version)
    {
        using var connection = new SQLiteConnection(path);
        connection.Execute("CREATE TABLE marker (Id INTEGER)");
        connection.Execute($"PRAGMA user_version = {version};");
    }

    [Fact]
    public void FirstRunInstallsBothDatabasesAndMigratesNotes()
    {
        var app = new TestApp();

        var text = Path.Combine(app.Folder, SqliteConstants.DATABASE_FILE_NAME);
        var notes = Path.Combine(app.Folder, SqliteConstants.NOTES_DATABASE_FILE_NAME);
        // A first run leaves the text database at version 5 with its thecepher table, and the
        // notes database at version 1 with events.
        Assert.Equal(5, UserVersion(text));
        Assert.True(HasTable(text, "thecepher"));
        Assert.Equal(1, UserVersion(notes));
        Assert.True(HasTable(notes, "events"));
    }

    [Fact]
    public void TextDatabaseOfAnotherVersionIsReplacedAndNotesAreKept()
    {
        var app = new TestApp(folder =>
        {
            WriteDatabase(Path.Combine(folder, SqliteConstants.DATABASE_FILE_NAME), 4);
            WriteDatabase(Path.Combine(folder, SqliteConstants.NOTES_DATABASE_FILE_NAME), 0);
        });

        var text = Path.Combine(app.Folder, SqliteConstants.DATABASE_FILE_NAME);
        var notes = Path.Combine(app.Folder, SqliteConstants.NOTES_DATABASE_FILE_NAME);
        // The text database at version 4 is replaced, so its marker is gone. The notes database at
        // version 0 is kept, so its marker stays, and it gains the events table.
        Assert.Equal(5, UserVersion(text));
        Assert.False(HasTable(text, "marker"));
        Assert.True(HasTable(notes, "marker"));
        Assert.True(HasTable(notes, "events"));
    }

    [Fact]
    public void TextDatabaseAtTheCurrentVersionIsKept()
    {
        var app = new TestApp(folder => WriteDatabase(Path.Combine(folder, SqliteConstants.DATABASE_FILE_NAME), 5));

        // At version 5 the existing text file is left in place, marker and all.
        Assert.True(HasTable(Path.Combine(app.Folder, SqliteConstants.DATABASE_FILE_NAME), "marker"));
    }

    [Fact]
    public void ManagersAskingAtOnceShareOneConnectionPerDatabase()
    {
        new TestApp(); // the app data folder that the databases' paths point into
        // Two hundred rounds give concurrent first requests many chances to race.
        for (var i = 0; i < 200; i++)
        {
            var factory = new SqliteConnectionFactory();
            var connections = new SQLiteAsyncConnection[4];

            // Four threads ask one new factory at once, and all must receive the very same
            // connection object.
            Parallel.For(0, connections.Length, x => connections[x] = factory.GetConnectionAsync<Text>(null!).GetAwaiter().GetResult());

            Assert.All(connections, x => Assert.Same(connections[0], x));
        }
    }
}
