/**
 * Scrolls the element that matches the selector to `offset` pixels below the top of the area that
 * scrolls it (the layout's main).
 */
export function scrollTo(selector, offset) {
    const element = document.querySelector(selector);
    if (!element) return;

    let area = element.parentElement;
    while (area && !(area.scrollHeight > area.clientHeight && /auto|scroll/.test(getComputedStyle(area).overflowY))) {
        area = area.parentElement;
    }

    if (!area) {
        window.scrollBy(0, element.getBoundingClientRect().top - offset);
        return;
    }

    area.scrollTop += element.getBoundingClientRect().top - area.getBoundingClientRect().top - offset;
}
