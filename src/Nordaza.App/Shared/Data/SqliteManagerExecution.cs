/*
 * An async operation run against a SQLite connection that returns no value.
 */
namespace Nordaza.App.Shared.Data;

#region Using Directives

using System.Threading.Tasks;
using Nordaza.Core.Features.Book.Models;
using SQLite;

#endregion

public delegate Task SqliteManagerExecution(SQLiteAsyncConnection connection);
