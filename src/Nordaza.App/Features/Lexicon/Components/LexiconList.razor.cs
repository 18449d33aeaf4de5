namespace Nordaza.App.Features.Lexicon.Components
{
    using Microsoft.AspNetCore.Components;

    public partial class LexiconList : ComponentBase
    {
    }
}
