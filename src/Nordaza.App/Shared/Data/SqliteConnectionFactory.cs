using System.Reflection;
using Nordaza.Core.Shared.Attributes;
using Nordaza.Core.Shared.Constants;
using SQLite;

namespace Nordaza.App.Shared.Data;

internal sealed class SqliteConnectionFactory : ISqliteConnectionFactory
{
    /// <summary>
    /// Keyed by file path, so types stored in the same database share a single connection. Managers
    /// ask from several threads at once, so it is used under its own lock.
    /// </summary>
    private readonly Dictionary<string, SQLiteAsyncConnection> _connections = new();

    /// <summary>
    /// Waits for the caller's initialization first, then chooses the notes database only when the
    /// type's Database attribute has Feature "notes". Any other type goes to the text database.
    /// </summary>
    public async Task<SQLiteAsyncConnection> GetConnectionAsync<T>(Task initialization)
        where T : new()
    {
        if (initialization != null)
        {
            // A null task is skipped. SqliteManager passes null while its own initialization is
            // still being built.
            await initialization;
        }

        var databaseAttribute = typeof(T).GetCustomAttributes<DatabaseAttribute>().FirstOrDefault();

        if (databaseAttribute is null)
        {
            return GetOrCreateConnection(SqliteConstants.DefaultDatabasePath);
        }

        return databaseAttribute.Feature == DataConstants.FEATURE_NOTES
            ? GetOrCreateConnection(SqliteConstants.NordazaNotesDatabasePath)
            : GetOrCreateConnection(SqliteConstants.DefaultDatabasePath);
    }

    private SQLiteAsyncConnection GetOrCreateConnection(string path)
    {
        lock (_connections)
        {
            if (!_connections.TryGetValue(path, out var connection))
            {
                connection = new SQLiteAsyncConnection(path, SqliteConstants.Flags);
                _connections.Add(path, connection);
            }

            return connection;
        }
    }
}
