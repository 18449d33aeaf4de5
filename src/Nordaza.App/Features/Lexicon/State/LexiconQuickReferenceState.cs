namespace Nordaza.App.Features.Lexicon.State
{
    using Nordaza.App.Features.Lexicon.Data;
    using Nordaza.App.Shared.Data;
    using Nordaza.App.Shared.State;
    using Nordaza.Core.Features.Book.Models;

    internal sealed class LexiconQuickReferenceState : ObservableState
    {
        private readonly SqliteManager<LexiconEntry> lexicon;

        public LexiconQuickReferenceState(SqliteManager<LexiconEntry> lexicon)
        {
            this.lexicon = lexicon;
        }

        public string? Subject { get; private set; }

        public List<LexiconEntry>? LexiconEntries { get; private set; }

        public event Action<string>? OnLoading;

        public event Action<List<LexiconEntry>>? OnLoaded;

        public event Action? OnUnloaded;

        /// <summary>
        /// Subject is set and OnLoading raised before the query runs, so listeners see the new
        /// subject while LexiconEntries still holds the previous result (or null). A query that a
        /// newer subject or Unload has overtaken by the time it returns is dropped.
        /// </summary>
        public async Task LoadAsync(string subject)
        {
            this.Subject = subject;
            this.OnLoading?.Invoke(subject);
            var entries = await this.lexicon.GetRelatedLexiconEntries(subject);
            if (this.Subject != subject)
                return;

            this.LexiconEntries = entries;
            this.OnLoaded?.Invoke(this.LexiconEntries);

            this.StateHasChanged();
        }

        /// <summary>
        /// Clears both values and raises OnUnloaded. QuickReference calls this when its dialog
        /// closes.
        /// </summary>
        public void Unload()
        {
            this.Subject = null;
            this.LexiconEntries = null;
            this.OnUnloaded?.Invoke();

            this.StateHasChanged();
        }
    }
}
