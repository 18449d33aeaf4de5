using Nordaza.App.Features.Notes.Data;
using Microsoft.AspNetCore.Components;

namespace Nordaza.App.Features.Notes.Components;

public partial class NoteList : ComponentBase
{
}
