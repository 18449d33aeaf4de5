/*
 * Maps the account-management route to a component with no body, so navigating there shows an
 * empty page.
 */
using Microsoft.AspNetCore.Components;

namespace Nordaza.App.Pages;

[Route("/Home/ManageAccount")]
public class ManageAccount : ComponentBase
{

}
