/*
 * Adds a stylesheet link to an HTML string directly after its first head tag and returns the
 * result.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Security;
using Microsoft.VisualC;
using Microsoft.Win32.SafeHandles;

namespace renviTor
{
    public class CHtmlDocTag2UrlBulder
    {
        public static string InsertHtmlCSS(string strHtmlDoc)
        {
            string cssLink = "<link rel=\"stylesheet\" href=\"NewsStory.css\">";
            string head = "<head>";
            // The match is exact text: "<HEAD>" or "<head lang=…>" is not found, and the input is
            // returned unchanged; "<html><head>" finds the tag at 6, so the link is inserted at
            // 12.
            int pos = strHtmlDoc.IndexOf(head, 0);
            if (-1 != pos)
            {
                pos = pos + head.Length;
                return strHtmlDoc.Insert(pos, cssLink);
            }

            return strHtmlDoc;
        }

        public CHtmlDocTag2UrlBulder()
        {
        }
    }
}
