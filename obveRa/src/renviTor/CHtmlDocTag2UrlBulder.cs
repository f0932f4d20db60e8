/*
 * Inserts a NewsStory.css stylesheet link right after the first "<head>" in an HTML string.
 * Strings lacking that exact tag are returned unchanged.
 */
namespace renviTor
{
	using System;

	public class CHtmlDocTag2UrlBulder
	{
		public static String InsertHtmlCSS(String strHtmlDoc)
		{
			String item = "<head>";
			String css = "<link rel=\"stylesheet\" href=\"NewsStory.css\">";
			Int32 startIndex = strHtmlDoc.IndexOf(item, 0);
			if (-1 == startIndex)
			{
				return strHtmlDoc;
			}
			// Moves past the tag, so "<head><title>" becomes "<head><link ...><title>".
			startIndex += item.Length;
			return strHtmlDoc.Insert(startIndex, css);
		}

		public CHtmlDocTag2UrlBulder()
		{
		}
	}
}
