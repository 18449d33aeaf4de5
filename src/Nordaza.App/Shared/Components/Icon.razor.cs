/*
 * Splits the captured extra attributes of an icon, keeping the class value apart so it can be
 * combined with the icon's own classes while the other attributes pass through.
 */
using System.Linq;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace Nordaza.App.Shared.Components;

public partial class Icon : ComponentBase
{
    [Parameter] public string? Name { get; set; }

    [Parameter(CaptureUnmatchedValues = true)]
    public IReadOnlyDictionary<string, object>? Attributes { get; set; }

    /// <summary>
    /// With no extra attributes given, this is an empty dictionary rather than null.
    /// </summary>
    IReadOnlyDictionary<string, object> ComputedAttributes =>
        Attributes?.Where(atr => atr.Key != "class")
                    .ToDictionary(atr => atr.Key, atr => atr.Value) ?? new Dictionary<string, object>();

    string? AdditionalClasses => Attributes?.TryGetValue("class", out var cls) == true
        ? cls.ToString()
        : null;
}
