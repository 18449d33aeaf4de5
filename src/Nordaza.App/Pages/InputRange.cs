/*
 * Declares a component with no members, so it renders nothing and accepts no parameters.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace Nordaza.App.Pages;

public class InputRange : ComponentBase
{

}
