/**
 * A tap on a lexicon term ([data-lexicon]) inside the element raises the lexicon:inspect event with
 * that term as its detail, instead of the tap on the verse. Listens once per element.
 */
export function addLexiconListeners(element) {
    if (!element || element.lexiconListening) return;
    element.lexiconListening = true;

    element.addEventListener("click", event => {
        const term = event.target.closest("[data-lexicon]");
        if (!term || !element.contains(term)) return;

        event.stopPropagation();
        term.dispatchEvent(new CustomEvent("lexicon:inspect", { bubbles: true, detail: term.dataset.lexicon }));
    });
}
