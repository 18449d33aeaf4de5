/*
 * Links the lexicon quick-reference state to a dialog: loaded entries open the dialog, closing the
 * dialog unloads the state, and state changes re-render the component.
 */
namespace Nordaza.App.Features.Lexicon.Components
{
    using Nordaza.App.Features.Lexicon.State;
    using Nordaza.App.Shared.State;
    using Nordaza.Core.Features.Book.Models;
    using Microsoft.AspNetCore.Components;

    public partial class QuickReference : IDisposable
    {
        [Inject]
        private LexiconQuickReferenceState State { get; set; } = default!;

        [Inject]
        private DialogState<QuickReference> Dialog { get; set; } = default!;

        protected override void OnInitialized()
        {
            this.State.OnStateHasChanged += StateHasChanged;
            this.State.OnLoaded += OnLexiconEntriesLoaded;

            this.Dialog.OnClosed += OnDialogClosed;
        }

        /// <summary>
        /// Removes the same handlers added in OnInitialized, so the injected state and dialog keep
        /// no reference to a disposed component.
        /// </summary>
        public void Dispose()
        {
            this.State.OnStateHasChanged -= StateHasChanged;
            this.State.OnLoaded -= OnLexiconEntriesLoaded;

            this.Dialog.OnClosed -= OnDialogClosed;
        }

        private void OnLexiconEntriesLoaded(List<LexiconEntry> _) => this.Dialog.Open();

        private void OnDialogClosed() => this.State.Unload();
    }
}
