/*
 * Drives history, favorites and the example sections through scripted actions, usually over
 * several starts of the app that share one data folder. The first run in a test builds lists, and
 * later runs check that they were saved, cancelled or emptied. AssertBefore checks the order of
 * rows on a printed screen, and the run and screen helpers come from AppStartTests.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;
using static WelviLia.Tests.AppStartTests;

namespace WelviLia.Tests
{
    /// <summary>
    /// History, favorites and examples as the user reaches them: the app started through the phone
    /// shell with scripted actions (see AppStartTests), the data folder kept between starts where
    /// the lists must survive them.
    /// </summary>
    [Collection("App")]
    public class HistoryFavoritesExamplesTests : IClassFixture<ServerFixture>, IDisposable
    {
        private readonly ServerFixture server;
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own folder, and
        /// Dispose removes it after the test.
        /// </summary>
        private readonly string data = NewDataFolder();

        public HistoryFavoritesExamplesTests(ServerFixture server)
        {
            this.server = server;
        }

        public void Dispose()
        {
            DeleteDataFolder(data);
        }

        private static void AssertBefore(string screen, string first, string second)
        {
            // Only the first occurrence of each text counts; both must be present, with the second
            // after the first.
            int a = screen.IndexOf(first, StringComparison.Ordinal), b = screen.IndexOf(second, StringComparison.Ordinal);
            Assert.True(a >= 0 && b > a, first + " before " + second + " in: " + screen);
        }

        [Fact]
        public void HistoryIsListedByDayRunAgainDeletedAndKept()
        {
            // Two queries, then back to home, the history pivot (index 2), its full page, a rerun
            // of 2+2, and a hold-and-delete of 3+5.
            string output = RunIn(data, server.Address,
                Query("2+2") + Query("3+5") + "back\n" +
                "select PivotRoot 2\nscreen\ntap MoreHistory\nscreen\ntap 2+2\nscreen\nback\n" +
                "hold 3+5\ntap delete\nscreen\n");
            string pivot = Screen(output, 1), page = Screen(output, 2);
            // Row [0] is a date heading: a word, a number, a comma and four digits, as in month,
            // day and year.
            Assert.Matches(new Regex("\\[0\\] TextBlock \"\\w+ \\d+, \\d{4}\""), pivot);
            // The later query, 3+5, is listed above 2+2.
            AssertBefore(pivot, "\"3+5\"", "\"2+2\"");
            Assert.Contains("HistoryPageView", page);
            AssertBefore(page, "#ItemsTextBlock \"3+5\"", "#ItemsTextBlock \"2+2\"");
            // Tapping the 2+2 entry ran it again and gave 4.
            Assert.Contains("TextBlock #Plaintext \"4\"", Screen(output, 3));
            Assert.Contains("#ItemsTextBlock \"2+2\"", Screen(output, 4));
            Assert.DoesNotContain("#ItemsTextBlock \"3+5\"", Screen(output, 4));

            // A second start on the same folder: cancel keeps the history, and delete empties it.
            output = RunIn(data, server.Address,
                "select PivotRoot 2\nscreen\ntap delete history\nanswer cancel\nscreen\ntap delete history\nanswer delete\nscreen\n");
            // Only 2+2 is left from the first run; the count of 2 is unchanged after cancel and
            // drops to 0 after delete.
            Assert.Contains("ListView #HistoryList (2 items)", Screen(output, 1));
            Assert.Contains("TextBlock \"2+2\"", Screen(output, 1));
            Assert.Contains("[dialog] You are about to delete all of your history.", output);
            Assert.Contains("ListView #HistoryList (2 items)", Screen(output, 2));
            Assert.Contains("ListView #HistoryList (0 items)", Screen(output, 3));
            // A third start shows that the emptied history was saved.
            Assert.Contains("ListView #HistoryList (0 items)", Screen(RunIn(data, server.Address, "select PivotRoot 2\nscreen\n"), 1));

            // Two entries made at the same moment: only one of them has a row in the flat list.
            File.WriteAllText(Path.Combine(data, "Roaming", "history.xml"), "<history>" +
                "<item><Query>5*5</Query><DateTime>2026-12-01T10:00:00Z</DateTime></item>" +
                "<item><Query>6*6</Query><DateTime>2026-12-01T10:00:00Z</DateTime></item></history>");
            // The history is rewritten by hand before this start, and each query is held and
            // deleted in turn; no row may remain on the full page.
            page = Screen(RunIn(data, server.Address, "select PivotRoot 2\ntap MoreHistory\nhold 5*5\ntap delete\nhold 6*6\ntap delete\nscreen\n"), 1);
            Assert.Contains("HistoryPageView", page);
            Assert.DoesNotContain("#ItemsTextBlock", page);
        }

        [Fact]
        public void FavoritesAreAddedRunDeletedAndKept()
        {
            // Each query is starred right after its result, and index 3 is tapped on the favorites
            // pivot (index 1).
            string output = RunIn(data, server.Address,
                Query("2+2") + "tap favorite\n" + Query("3+5") + "tap favorite\n" +
                Query("7*6") + "tap favorite\n" + Query("1+1") + "tap favorite\nback\n" +
                "select PivotRoot 1\nscreen\ntap FavoritesList 3\nscreen\n");
            // Favorites are listed newest first (1+1, 7*6, 3+5, 2+2), so index 3 is 2+2 and its
            // result is 4.
            AssertBefore(Screen(output, 1), "\"1+1\"", "\"2+2\"");
            Assert.Contains("ListView #FavoritesList (4 items)", Screen(output, 1));
            Assert.Contains("TextBlock #Plaintext \"4\"", Screen(output, 2));

            // On the full favorites grid, 1+1 is deleted, which leaves 7*6, 3+5 and 2+2; selecting
            // 0 and 2 then deletes 7*6 and 2+2, which leaves only 3+5.
            output = RunIn(data, server.Address,
                "select PivotRoot 1\ntap MoreFavorites\nhold 1+1\ntap delete\nscreen\n" +
                "tap SelectFavorite 0\ntap SelectFavorite 2\ntap delete selected\nscreen\n");
            Assert.Contains("GridView #favoritesgridview (3 items)", Screen(output, 1));
            Assert.DoesNotContain("\"1+1\"", Screen(output, 1));
            string left = Screen(output, 2);
            Assert.Contains("GridView #favoritesgridview (1 items)", left);
            Assert.Contains("#ItemsTextBlock \"3+5\"", left);

            // A third start: cancel keeps the one favorite left, and delete empties the list.
            output = RunIn(data, server.Address,
                "select PivotRoot 1\nscreen\ntap delete favorites\nanswer cancel\nscreen\ntap delete favorites\nanswer delete\nscreen\n");
            Assert.Contains("ListView #FavoritesList (1 items)", Screen(output, 1));
            Assert.Contains("[dialog] You are about to delete all of your favorites.", output);
            Assert.Contains("ListView #FavoritesList (1 items)", Screen(output, 2));
            Assert.Contains("ListView #FavoritesList (0 items)", Screen(output, 3));
        }

        [Fact]
        public void QueryBarStarAddsAFavoriteAndTheHomePivotComesBackWhereItWas()
        {
            // The star on the query bar adds 7-1; after running it from the pivot and coming back,
            // the pivot must still be on item 1, also after terminate and a fresh start.
            string output = RunIn(data, server.Address, Query("7-1") + "tap FavoritesButton\nback\n" +
                "select PivotRoot 1\nscreen\ntap FavoritesList 0\nback\nscreen\ntap MoreFavorites\nscreen\nback\nterminate\n");
            Assert.Contains("ListView #FavoritesList (1 items)", Screen(output, 1));
            Assert.Contains("TextBlock \"7-1\"", Screen(output, 1));
            Assert.Contains("Pivot #PivotRoot (item 1 of 3)", Screen(output, 2));
            Assert.Contains("#ItemsTextBlock \"7-1\"", Screen(output, 3));
            string restarted = Screen(RunIn(data, server.Address, "screen\n"), 1);
            Assert.Contains("Pivot #PivotRoot (item 1 of 3)", restarted);
            // The \s+ gaps let the list header and its first row sit on separate lines.
            Assert.Matches(new Regex("ListView #FavoritesList \\(1 items\\)\\s+\\[0\\]\\s+TextBlock \"7-1\""), restarted);
        }

        [Fact]
        public void ExampleSectionsOpenWithBreadcrumbsAndRunTheirInputs()
        {
            // A fresh folder: Mathematics, its link to Words, breadcrumb 1 back to Mathematics,
            // two backs, then the first example input.
            string output = Run(server.Address,
                "tap Mathematics\nscreen\ntap SectionLink\nscreen\ntap Breadcrumb 1\nscreen\nback\nback\nscreen\ntap ExampleInput 0\nscreen\n");
            string math = Screen(output, 1), words = Screen(output, 2);
            Assert.Contains("[0] Button #Breadcrumb \"Examples\"", math);
            Assert.Contains("TextBlock #Category \"Mathematics\"", math);
            Assert.Contains("[1] Button #Breadcrumb \"Mathematics\"", words);
            Assert.Contains("TextBlock #Category \"Words\"", words);
            string crumb = Screen(output, 3);
            Assert.Contains("TextBlock #Category \"Mathematics\"", crumb);
            // The page of a section shows breadcrumbs only for the sections above it, not for
            // itself.
            Assert.DoesNotContain("#Breadcrumb \"Mathematics\"", crumb);
            Assert.Contains("TextBlock #Category \"Mathematics\"", Screen(output, 4));
            Assert.Contains("TextBlock #Plaintext \"4\"", Screen(output, 5));
        }

        [Fact]
        public void LinksOpenASectionOrRunARandomExample()
        {
            Assert.Contains("TextBlock #Category \"Words\"", Screen(Run(server.Address, "screen\n", "welvilia:///?e=Words"), 1));
            // The last of three screens, so the answer has come in.
            string random = Screen(Run(server.Address, "screen\nscreen\nscreen\n", "welvilia:///random"), 3);
            Assert.Contains("TextBlock #PodTitle \"Input", random);
            // The accepted inputs, with +, ^, . and parentheses escaped, as the random example can
            // be any of them.
            Assert.Matches(new Regex("#Plaintext \"(2\\+2|125/5|\\(3\\+4\\)\\*6|2\\^10|1\\.5\\^2|serendipity|ocean|Alice)"), random);
        }
    }
}
