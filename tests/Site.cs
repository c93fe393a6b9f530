/*
 * Runs the budgeting site as a child bash process through start.sh, each instance on its own port
 * and FastCGI port (port + 1000) with its own temporary database, and gives tests a cookie-keeping
 * HTTP client that posts the page's form the way a browser would. The Site constructor blocks
 * until a GET of /Applet.axd succeeds, so a fixture is ready once built; Dispose kills the
 * process. Browser keeps the last response's HTML and path, and Click builds its post from that
 * HTML, so it must follow Get or Start, and each call replaces the page the next call works from.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading;

namespace Welririx.Budgeting.Tests
{
    /// <summary>
    /// The site started as README says (start.sh) on a fresh database, for a user with the given
    /// employee ID and rights; stopped at the end.
    /// </summary>
    public class Site : IDisposable
    {
        /// <summary>
        /// Held so Dispose can kill this exact process by its ID.
        /// </summary>
        private readonly Process m_Process;
        public readonly string Address;

        public Site(int port, string employee, string rights)
        {
            string root = TestDatabase.Root();
            Address = "http://127.0.0.1:" + port;
            // Output is redirected and read asynchronously below so the child's pipes are drained
            // and it can't stall writing to a full buffer.
            var start = new ProcessStartInfo("bash", Path.Combine(root, "start.sh")) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            start.EnvironmentVariables["BUDGETING_PORT"] = port.ToString();
            start.EnvironmentVariables["BUDGETING_FCGI_PORT"] = (port + 1000).ToString();
            // A new GUID per instance gives every site its own database file, so each starts from
            // the fresh schema and seed data.
            start.EnvironmentVariables["BUDGETING_DB"] = Path.Combine(Path.GetTempPath(), "budgeting-site-" + Guid.NewGuid().ToString("N") + ".db");
            start.EnvironmentVariables["BUDGETING_EMPLOYEE"] = employee;
            start.EnvironmentVariables["BUDGETING_RIGHTS"] = rights;
            m_Process = Process.Start(start);
            m_Process.BeginOutputReadLine();
            m_Process.BeginErrorReadLine();
            // Polls up to 240 times with 500 ms sleeps, about two minutes. A refused connection
            // surfaces as AggregateException from .Result, and an error status as
            // HttpRequestException from EnsureSuccessStatusCode; both mean "not up yet".
            for (int i = 0; i < 240; i++)
            {
                try
                {
                    new Browser(this).Get("/Applet.axd");
                    return;
                }
                catch (Exception e) when (e is AggregateException || e is HttpRequestException) { Thread.Sleep(500); }
            }
            throw new TimeoutException("The site did not start");
        }

        public void Dispose()
        {
            // Runs the system kill command on the process ID, then waits up to ten seconds for the
            // site to exit.
            Process.Start("kill", m_Process.Id.ToString()).WaitForExit();
            m_Process.WaitForExit(10000);
        }
    }

    /// <summary>
    /// The rights list includes Budgeting_ChangeAccess and 12368, which the delete and
    /// access-editing tests on this shared site depend on.
    /// </summary>
    public class FullSite : Site { public FullSite() : base(18080, "E100", "Budgeting,Budgeting_ChangeAccess,12368") { } }

    /// <summary>A browser: GETs, and posts a page's form with one of its buttons.</summary>
    public class Browser
    {
        /// <summary>
        /// Each Browser has its own cookie container, so two Browsers on the same site are separate
        /// sessions.
        /// </summary>
        private readonly HttpClient m_Http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });
        private readonly Site m_Site;
        public string Html, Url;

        public Browser(Site site) { m_Site = site; }

        private Browser Read(HttpResponseMessage response)
        {
            // Any non-success status throws here; otherwise the body becomes the page later calls
            // parse.
            Html = response.EnsureSuccessStatusCode().Content.ReadAsStringAsync().Result;
            // RequestMessage holds the last request after redirects, so Url is the final page's
            // path and query.
            Url = response.RequestMessage.RequestUri.PathAndQuery;
            return this;
        }

        public Browser Get(string path) { return Read(m_Http.GetAsync(m_Site.Address + path).Result); }

        /// <summary>
        /// Start("BudgetLookupApplet") GETs
        /// /Applet.axd?start=Welririx.Budgeting.BudgetLookupApplet.
        /// </summary>
        public Browser Start(string applet) { return Get("/Applet.axd?start=Welririx.Budgeting." + applet); }

        /// <summary>Posts the form with the button whose value is <c>rule</c>; <c>fields</c> ("name=value",
        /// the name an input's name or its last part) set inputs or tick boxes.</summary>
        public Browser Click(string rule, params string[] fields)
        {
            // A list rather than a dictionary, so a name may be posted more than once.
            var form = new List<KeyValuePair<string, string>>();
            // Four alternatives collect the current form: text, date and hidden inputs (groups
            // 2–3), inputs without a type (4–5), checkboxes only when checked (6–7) and textareas
            // (8–9). Unchecked boxes are left out, as a browser leaves them out.
            foreach (Match m in Regex.Matches(Html, "<input type=\"(text|date|hidden)\" name=\"([^\"]+)\"[^>]*? value=\"([^\"]*)\"|<input name=\"([^\"]+)\" value=\"([^\"]*)\"|<input type=\"checkbox\" name=\"([^\"]+)\"[^>]*value=\"([^\"]*)\" checked|<textarea name=\"([^\"]+)\"[^>]*>([^<]*)</textarea>"))
            {
                // Exactly one alternative matched, so the first name group that succeeded is used
                // and its value is always the group after it.
                int g = m.Groups[2].Success ? 2 : m.Groups[4].Success ? 4 : m.Groups[6].Success ? 6 : 8;
                form.Add(new KeyValuePair<string, string>(m.Groups[g].Value, WebUtility.HtmlDecode(m.Groups[g + 1].Value)));
            }
            foreach (string f in fields)
            {
                // The split is at the first '=', so a value may itself contain '=';
                // "gAccess$new$gcBudget=E200" gives name gAccess$new$gcBudget and value E200.
                string name = f.Substring(0, f.IndexOf('=')), value = f.Substring(f.IndexOf('=') + 1);
                // A short name resolves to the first input in the page whose name equals it or
                // ends with "$" plus it; "gcDesc" would match "gAccess$r0$gcDesc". If nothing
                // matches, the name is posted as given.
                string full = Regex.Matches(Html, "name=\"([^\"]+)\"").Cast<Match>().Select(m => m.Groups[1].Value)
                    .FirstOrDefault(n => n == name || n.EndsWith("$" + name)) ?? name;
                // For ordinary inputs the scraped value is replaced; for a checkbox the value is
                // appended, so ticking adds to whatever is already checked.
                if (!Html.Contains("type=\"checkbox\" name=\"" + full + "\"")) form.RemoveAll(p => p.Key == full);
                form.Add(new KeyValuePair<string, string>(full, value));
            }
            // The __rule hidden value is matched by prefix, so "OnOpenRecord|5" finds a value such
            // as "OnOpenRecord|5|…", and the whole decoded value is posted. With no match an empty
            // rule is sent.
            form.Add(new KeyValuePair<string, string>("__rule", WebUtility.HtmlDecode(Regex.Match(Html, "name=\"__rule\" value=\"(" + Regex.Escape(rule) + "[^\"]*)\"").Groups[1].Value)));
            // The action is HTML-decoded so that entities such as &amp; in the query string are
            // posted as plain characters.
            string action = WebUtility.HtmlDecode(Regex.Match(Html, "<form method=\"post\" action=\"([^\"]+)\"").Groups[1].Value);
            return Read(m_Http.PostAsync(m_Site.Address + action, new FormUrlEncodedContent(form)).Result);
        }

        /// <summary>The text of the message box shown, or null.</summary>
        public string Box { get { Match m = Regex.Match(Html, "id=\"msgbox\">([^<]*) <"); return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null; } }

        /// <summary>The validation messages shown.</summary>
        public string[] Messages { get { return Regex.Matches(Html, "class=\"msg\">([^<]*)").Cast<Match>().Select(m => WebUtility.HtmlDecode(m.Groups[1].Value)).ToArray(); } }
    }
}
