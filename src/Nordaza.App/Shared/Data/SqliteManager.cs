/*
 * Wraps database access for a single row type T. The constructor starts creating T's table. Every
 * later operation gets T's connection from the factory, which waits for that start-up task, so no
 * statement runs before the table exists. Callers pass delegates that receive either the
 * connection or the table query for T, and any failure is logged and rethrown.
 */
#nullable enable
namespace Nordaza.App.Shared.Data;

using System;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using SQLite;

public class SqliteManager<T> where T : new()
{
    private readonly ISqliteConnectionFactory _factory;
    private ILogger<SqliteManager<T>> _logger;

    private Task Initialization { get; init; }

    public SqliteManager(ISqliteConnectionFactory connector, ILogger<SqliteManager<T>> logger)
    {
        this._factory = connector;
        this._logger = logger;
        // Stored so that each later call can hand this task to the factory to wait on.
        Initialization = Initialize();
    }

    protected virtual async Task Initialize()
    {
        try
        {
            // While this runs from the constructor, Initialization has not been assigned yet and
            // is still null, so the factory does not wait on it, and so not on itself.
            var connection = await this._factory.GetConnectionAsync<T>(Initialization);
            await connection.CreateTableAsync<T>();
        }
        catch (Exception)
        {
            throw;
        }
    }

    public async Task<int> Insert(T item)
    {
        try
        {
            // Goes through the value-returning Execute, so the insert waits for initialization as
            // well; the result is the row count that InsertAsync reports.
            return await Execute((c) => c.InsertAsync(item));
        }
        catch (Exception x)
        {
            _logger.LogError(x, "Failed to execute sqlite.");
            throw;
        }
    }

    public async Task Execute(SqliteManagerExecution action)
    {
        try
        {
            var connection = await this._factory.GetConnectionAsync<T>(Initialization);
            await action(connection);
        }
        catch (Exception x)
        {
            _logger.LogError(x, "Failed to execute sqlite.");
            throw;
        }
    }

    public async Task<TReturn> Execute<TReturn>(SqliteManagerScalarExecution<TReturn> action)
    {
        try
        {
            var connection = await this._factory.GetConnectionAsync<T>(Initialization);
            return await action(connection);
        }
        catch (Exception x)
        {
            _logger.LogError(x, "Failed to execute sqlite.");
            throw;
        }
    }

    public async Task<TReturn> Query<TReturn>(SqliteManagerQuery<T, TReturn> action)
    {
        try
        {
            var connection = await this._factory.GetConnectionAsync<T>(Initialization);
            // The delegate builds its query on T's table and decides what comes back.
            return await action(connection.Table<T>());
        }
        catch (Exception x)
        {
            _logger.LogError(x, "Failed to execute sqlite.");
            throw;
        }
    }
}
