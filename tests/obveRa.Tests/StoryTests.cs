// Stories by resource id, and renviTor's HTML helpers on a story.
using System.Collections.Concurrent;
using obveRa;
using renviTor;
using Xunit;

namespace obveRa.Tests
{
    /// <summary>
    /// Reads stories by resource id through a news story object and checks renviTor's HTML helpers
    /// on the resulting text. Run logs in to a local server, makes the story object in whole or
    /// chunked mode, registers Updated as its observer and then runs the test body. Read requests
    /// the text and waits for the string that Updated queued. Updated encodes each update so a test
    /// can compare a single string: a leading &lt; marks the beginning of a story, a trailing &gt;
    /// marks its end, and an error becomes ERR followed by the message. The highlighter tests then
    /// check which words get a span and which tags, attributes and entities are left untouched.
    /// </summary>
    public class StoryTests
    {
        private const string Rid = "DJ20260812-0001"; // a story of news-data.txt
        private readonly BlockingCollection<string> m_Texts = new BlockingCollection<string>();
        /// <summary>
        /// Set by Run before the test body runs, and read by both Updated and Read.
        /// </summary>
        private CNewsStoryME m_Story;

        private void Updated(CObservableME o)
        {
            // The text and flags are read from m_Story, the object that was registered, rather
            // than from the argument.
            m_Texts.Add(o.IsError() ? "ERR " + m_Story.ErrorMessage() : (m_Story.IsBegin() ? "<" : "") + m_Story.StoryText() + (m_Story.IsEnd() ? ">" : ""));
        }

        private string Read()
        {
            Assert.True(m_Story.GetStoryText());
            string s;
            Assert.True(m_Texts.TryTake(out s, 10000), "no story update");
            return s;
        }

        private void Run(bool chunking, uint chunkSize, System.Action test)
        {
            NewsServer.Server server;
            using (TestSession t = TestSession.LogIn("demo", "demo123", out server, out _))
            {
                // Chunked mode takes the chunk size; the other overload returns the whole story in
                // one update.
                m_Story = chunking ? t.Session.MakeNewsStoryObject("", true, chunkSize) : t.Session.MakeNewsStoryObject("", false);
                m_Story.AddObserver(Updated);
                test();
                m_Story.Dispose();
            }
            server.Stop();
        }

        [Fact]
        public void GetStoryText_ReadsAStoryInEachFormat_AndAnUnknownIdIsAnError()
        {
            Run(false, 0, () =>
            {
                m_Story.ResourceID(Rid);
                m_Story.StyleSheet("PLAIN");
                // The leading < shows that this single update both begins the story and carries
                // its opening lines.
                Assert.StartsWith("<Technology services firm beats quarterly estimates on software demand\n2026-08-12 09:31 DJ/EQ\n\nThe company reported", Read());
                m_Story.StyleSheet("HTML");
                Assert.StartsWith("<<html><head><title>Technology services", Read());
                m_Story.StyleSheet("XMLNEWS");
                Assert.Contains("<newsitem id=\"" + Rid + "\">", Read());
                Assert.False(m_Story.IsError());
                m_Story.ResourceID("NO-SUCH-ID");
                // An unknown id still produces an update, which Updated encodes as ERR plus the
                // message.
                Assert.Equal("ERR Unknown resource id NO-SUCH-ID", Read());
                Assert.True(m_Story.IsError());
            });
        }

        [Fact]
        public void ChunkedReading_BringsOneChunkAtATime_UntilIsEnd()
        {
            Run(true, 1, () =>
            {
                m_Story.ResourceID("DJ20261212-0029");
                m_Story.StyleSheet("XMLNEWS");
                m_Story.ShowChain(true);
                string first = Read(), second = Read();
                Assert.StartsWith("<<?xml", first);
                // With chunk size 1, the first chunk is 1024 characters, because the string also
                // holds the one-character < marker: 1025 - 1 = 1024.
                Assert.Equal(1024, first.Length - 1);
                // The second chunk ends with > after the closing tag, so this story ends after two
                // reads.
                Assert.EndsWith("</nitf>>", second);
                // ShowChain is on, so the story's chain appears in the text and its oldest story's
                // id is found in one of the two chunks.
                Assert.Contains("DJ20261008-0004", first + second); // the chain's oldest story
                Assert.StartsWith("<<?xml", Read()); // after the end it starts over
            });
        }

        [Fact]
        public void HighLighter_MarksTheSearchTermsInAnHtmlStory()
        {
            string doc = null;
            Run(false, 0, () =>
            {
                m_Story.ResourceID(Rid);
                m_Story.StyleSheet("HTML");
                // InsertHtmlCSS adds a stylesheet link at the start of the head, as checked below.
                doc = CHtmlDocTag2UrlBulder.InsertHtmlCSS(Read().Trim('<', '>'));
            });
            Assert.Contains("<head><link rel=\"stylesheet\" href=\"NewsStory.css\"><title>", doc);
            string terms = "/IBM software";
            // CStringParser splits on the space, and element 1 is the second search term.
            Assert.Equal("software", new CStringParser(terms, " ").ElementAt(1));
            using (CHtmlDocHighLighterME h = new CHtmlDocHighLighterME(doc, terms))
            {
                h.Bold = true;
                h.HighLightColor(255, 0, 0);
                Assert.True(h.HighLight());
                // Bold and red together produce this span style; without them the default
                // highlight is yellow, as the last test shows.
                string mark = "<span style=\"background-color:#FF0000;font-weight:bold\">software</span>";
                // The term inside the title stays unmarked, while the same term in the h1 heading
                // is wrapped.
                Assert.Contains("<title>Technology services firm beats quarterly estimates on software demand</title>", h.GetHighLightedDoc());
                Assert.Contains("<h1>Technology services firm beats quarterly estimates on " + mark + " demand</h1>", h.GetHighLightedDoc());
                // The original document is still available unchanged after highlighting.
                Assert.Equal(doc, h.GetOriginalDoc());
            }
        }

        [Fact]
        public void HighLight_LeavesTagsAlone_AndHonoursCaseSensitivity()
        {
            // The word appears inside an attribute, capitalised, as a whole word and inside a
            // longer word, and amp appears both inside an entity and on its own.
            string doc = "<p class=\"cloud\">Cloud, cloud; clouds &amp; amp</p>";
            using (CHtmlDocHighLighterME h = new CHtmlDocHighLighterME(doc, "cloud amp"))
            {
                h.CaseSensitive = true;
                h.HighLight();
                // Case-sensitive: only the lowercase whole word and the standalone amp are
                // wrapped, while the attribute, the capitalised word, the plural and the entity
                // stay as they were.
                Assert.Equal("<p class=\"cloud\">Cloud, <span style=\"background-color:#FFFF00\">cloud</span>; clouds &amp; <span style=\"background-color:#FFFF00\">amp</span></p>", h.GetHighLightedDoc());
                h.CaseSensitive = false;
                // A second HighLight on the same object now also wraps the capitalised word, and
                // the output still starts from the original tag.
                h.HighLight();
                Assert.StartsWith("<p class=\"cloud\"><span style=\"background-color:#FFFF00\">Cloud</span>, <span", h.GetHighLightedDoc());
            }
        }
    }
}
