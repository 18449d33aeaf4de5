/*
 * An async query over a typed SQLite table that produces a result of type TOut.
 */
namespace Nordaza.App.Shared.Data;

#region Using Directives

using System.Threading.Tasks;
using Nordaza.Core.Features.Book.Models;
using SQLite;

#endregion

public delegate Task<TOut> SqliteManagerQuery<T, TOut>(AsyncTableQuery<T> table) where T : new();
