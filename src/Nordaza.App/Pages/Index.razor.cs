/*
 * Sends a visitor who arrives at the bare base address on to /Home, and leaves any deeper address
 * as it is.
 */
using System;
using Nordaza.App.Shared.Data;
using Nordaza.Core.Features.Book.Models;
using Microsoft.AspNetCore.Components;

namespace Nordaza.App.Pages;

public partial class Index
{
    [Inject] private NavigationManager Navigation { get; set; } = null!;

    protected override void OnInitialized()
    {
        // Cutting the base address off the full address leaves the relative path, which is empty
        // only at the root.
        if (Navigation.Uri.Substring(Navigation.BaseUri.Length) == "")
        {
            Navigation.NavigateTo("/Home");
        }
        
        base.OnInitialized();
    }
}
