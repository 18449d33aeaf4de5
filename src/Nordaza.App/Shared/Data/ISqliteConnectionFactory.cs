/*
 * Declares how callers get an async SQLite connection for table type T, handing over an
 * initialization task with the request.
 */
namespace Nordaza.App.Shared.Data;

#region Using Directives

using System.Threading.Tasks;
using Nordaza.Core.Features.Book.Models;
using SQLite;

#endregion

public interface ISqliteConnectionFactory
{
	#region Methods

	Task<SQLiteAsyncConnection> GetConnectionAsync<T>(Task initialization) where T : new();

	#endregion
}
