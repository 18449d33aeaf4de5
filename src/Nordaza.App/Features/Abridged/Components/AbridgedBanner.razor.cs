/*
 * Renders a fixed notice that the current feature is missing from this edition, with a badge image
 * linking to a store page for the full app. Other pages, such as the notes page, embed it as a
 * child component.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Nordaza.App.Features.Abridged.Components;

public class AbridgedBanner : ComponentBase
{
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		// The whole notice is one static markup frame at sequence 0, so nothing inside it is bound
		// or diffed. Changing the text or link means editing this string.
		builder.AddMarkupContent(0,
			"<main><p>This feature is unavailable in the Abridged version of the Nordaza.</p>\n\n" +
			"\t<br>\n" +
			"\t<p>You can get the full version on Google Play</p>\n\n\n" +
			"\t<a href='https://play.google.com/store/apps/details?id=com.nordaza.cepherapp&utm_source=nordaza-abridged&pcampaignid=pcampaignidMKT-Other-global-all-co-prtnr-py-PartBadge-Mar2515-1'>" +
			"<img alt='Get it on Google Play' src='https://play.google.com/intl/en_us/badges/static/images/badges/en_badge_web_generic.png'></a></main>");
	}
}
