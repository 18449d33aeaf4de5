/*
 * An async operation on a SQLite connection that yields a single value of type T.
 */
namespace Nordaza.App.Shared.Data;

#region Using Directives

using System.Threading.Tasks;
using Nordaza.Core.Features.Book.Models;
using SQLite;

#endregion

public delegate Task<T> SqliteManagerScalarExecution<T>(SQLiteAsyncConnection connection);
