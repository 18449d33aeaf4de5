/*
 * Holds two feature keys as string constants, "text" and "notes".
 */
namespace Nordaza.Core.Shared.Constants;

public static class DataConstants {
    public const string FEATURE_NORDAZA_TEXT = "text";
    public const string FEATURE_NOTES = "notes";
}
