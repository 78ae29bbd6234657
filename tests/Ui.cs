using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Obsalin.Tests
{
    // Runs the windows as the program does, on a UI thread of their own, and writes the pages they visit.
    static class Ui
    {
        public static readonly string Dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "obsalin-" + Guid.NewGuid())).FullName;

        private static readonly BlockingCollection<Action> Work = new BlockingCollection<Action>();

        // One UI thread for every test: the windows and their awaits run there, as in the program.
        static Ui()
        {
            var thread = new Thread(() =>
            {
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                foreach (var action in Work.GetConsumingEnumerable()) action();
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        public static void Run(Action body)
        {
            ExceptionDispatchInfo error = null;
            var done = new ManualResetEventSlim();
            Work.Add(() =>
            {
                try { body(); }
                catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); }
                foreach (var form in Application.OpenForms.Cast<Form>().ToList()) form.Dispose();
                done.Set();
            });
            done.Wait();
            error?.Throw();
        }

        public static void Until(Func<bool> done) => Assert.True(Pump(done, 40));

        // Lets the UI thread work until done or the seconds have passed.
        public static bool Pump(Func<bool> done, int seconds)
        {
            var end = DateTime.Now.AddSeconds(seconds);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return done();
        }

        public static AppSession Session(params string[] urls)
        {
            var session = new AppSession("test", "test", new AppSettings { IntervalDetailMin = 0, IntervalDetailMax = 0 });
            session.Targets.AddRange(urls.Select(url => new LeadTarget { Url = url, Name = Path.GetFileName(url) }));
            return session;
        }

        // Opens the window as Program.Main does, and waits until its browser is set up.
        public static FrmRinkaLt Open(AppSession session, string file)
        {
            var form = new FrmRinkaLt(session, file);
            form.Show();
            Until(() => form.Driver != null);
            return form;
        }

        // Runs the session's detail run from the Start button to its end.
        public static void RunToEnd(FrmRinkaLt form)
        {
            form.BtnProses.PerformClick();
            Until(() => form.Session.LastProcess != FrmRinkaLt.ProcessGetDetail);
        }

        public static string File(string name) => Path.Combine(Dir, name);

        // A lead page whose elements stand at the XPaths ScrapeDetailAsync() reads.
        public static string LeadPage(string name, string phone)
        {
            string link = phone == null ? "<a>-</a>" : "<a " + Module1.SERT("ῶῳῦῳ᾿ῼῧ\u1FFF\u1FF0ῷῠ", 822812562) + "=\"" + phone + "\">call</a>";
            string page = Nest("<img src=\"p.png\">", 1, 1) + Div(1, Nest("<h1>" + name + "</h1>", 1, 2)
                + Div(3, Div(1, Nest(link, 2, 1, 2, 1) + Div(1, Nest("<p><span></span><span>Leeds</span></p>", 1)))));
            return Write(name + ".html", Nest(page, 1, 1, 2, 1, 1, 1, 2, 1, 1, 2));
        }

        public static string NotFoundPage() => Write("notfound.html", Nest("<p>Not found</p>", 2, 1, 1, 1, 1));

        private static string Write(string name, string body)
        {
            System.IO.File.WriteAllText(File(name), "<html><body>" + body + "</body></html>");
            return File(name);
        }

        // The div at index among its siblings, holding inner; Nest wraps inner in such a div for each index.
        private static string Div(int index, string inner) => string.Concat(Enumerable.Repeat("<div></div>", index - 1)) + "<div>" + inner + "</div>";

        private static string Nest(string inner, params int[] path) => path.Reverse().Aggregate(inner, (html, index) => Div(index, html));
    }
}
