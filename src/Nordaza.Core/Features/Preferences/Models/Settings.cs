/*
 * Immutable record of user preferences, with no SQLite table mapping.
 */
using System;

namespace Nordaza.Core.Features.Preferences.Models;
public record Settings
{
    public uint FontSize { get; init; }

    public bool NightMode { get; init; }

    public string Version { get; init; } = "";
}
