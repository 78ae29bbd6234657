/*
 * Runs FrmRinkaLt's detail run over sessions of lead pages and checks results, targets, logs and
 * the saved session file. It covers a normal run, the skip rules, stopping and resuming from the
 * file, a failing run, and FormatPhone's prefix and initial filter.
 */
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Xunit;

namespace Obsalin.Tests
{
    public class FrmRinkaLtTests
    {
        [Fact]
        public void StartOpensTheSessionFromItsFile()
        {
            Ui.Run(() =>
            {
                string file = Ui.File("start.json");
                var saved = Ui.Session(Ui.LeadPage("Waiting", "100"));
                saved.Results.Add(new Lead { Url = "kept.html", Name = "Kept" });
                File.WriteAllText(file, JsonConvert.SerializeObject(saved));

                var form = Ui.Open(Program.LoadSession(file), file);

                // The saved result reaches the grid and the single queued target survives the
                // load, with the window idle and its button ready to start.
                Assert.Equal("Kept", form.Result.Datas.Single().Name);
                Assert.Single(form.Session.Targets);
                Assert.False(form.Session.IsProcessing);
                Assert.Equal(BaseConfig<UiTextConfig>.Current.Start, form.BtnProses.Text);
            });
        }

        [Fact]
        public void DetailRunKeepsEachLeadAndSavesTheSession()
        {
            Ui.Run(() =>
            {
                string file = Ui.File("run.json");
                var form = Ui.Open(Ui.Session(Ui.NotFoundPage(), Ui.LeadPage("One", "111"), Ui.LeadPage("Two", "222")), file);

                Ui.RunToEnd(form);

                var session = form.Session;
                // Three targets go in: the first gives no lead, so two results and an empty target
                // list come out.
                Assert.Equal(new[] { "One", "Two" }, session.Results.Select(x => x.Name));
                Assert.Equal(new[] { "111", "222" }, session.Results.Select(x => x.Phone));
                Assert.Empty(session.Targets);
                Assert.Contains(session.Logs, x => x.Message.EndsWith(BaseConfig<UiTextConfig>.Current.DetailDataNotFound));
                // Reading the file back shows the run saved its results and did not only keep them
                // in memory.
                Assert.Equal(new[] { "One", "Two" }, Program.LoadSession(file).Results.Select(x => x.Name));
                Assert.False(session.IsProcessing);
            });
        }

        [Fact]
        public void DetailRunSkipsDuplicatesLeadsWithoutPhoneAndFilteredPages()
        {
            Ui.Run(() =>
            {
                var session = Ui.Session(Ui.LeadPage("One", "111"), Ui.LeadPage("Copy", "111"), Ui.LeadPage("NoPhone", null), Ui.LeadPage("Blocked", "333"));
                session.Cfg.IsSaveOnlyHasPhone = true;
                session.Cfg.FilterUrls = "*Blocked.html";
                var form = Ui.Open(session, Ui.File("rules.json"));

                Ui.RunToEnd(form);

                // Of four pages only One is kept. Copy shares One's phone 111 and a duplicate log
                // is expected, NoPhone has no phone while IsSaveOnlyHasPhone is set, and
                // Blocked.html matches the filter *Blocked.html.
                Assert.Equal(new[] { "One" }, session.Results.Select(x => x.Name));
                Assert.Empty(session.Targets);
                Assert.Contains(session.Logs, x => x.Message.EndsWith(BaseConfig<UiTextConfig>.Current.DuplicateData));
            });
        }

        [Fact]
        public void StoppedRunResumesWhenTheSessionIsOpenedAgain()
        {
            Ui.Run(() =>
            {
                string file = Ui.File("resume.json");
                var session = Ui.Session(Ui.LeadPage("First", "111"), Ui.LeadPage("Second", "222"));
                // A fixed two-second detail interval keeps the run slow enough to press the button
                // again after the first lead.
                session.Cfg.IntervalDetailMin = session.Cfg.IntervalDetailMax = 2;
                var form = Ui.Open(session, file);

                form.BtnProses.PerformClick();
                Ui.Until(() => session.Results.Count == 1);
                form.BtnProses.PerformClick();
                Ui.Pump(() => false, 3);
                form.Close();

                Assert.Equal(Ui.File("Second.html"), session.Targets.Single().Url);
                var reopened = Ui.Open(Program.LoadSession(file), file);
                // The reopened window goes on by itself, with no button press, until its queue is
                // empty.
                Ui.Until(() => reopened.Session.Targets.Count == 0);
                Assert.Equal(new[] { "First", "Second" }, reopened.Session.Results.Select(x => x.Name));
            });
        }

        [Fact]
        public void DetailRunThatFailsGoesIdleAndKeepsItsTarget()
        {
            Ui.Run(() =>
            {
                // This run must fail, since Navigate refuses any text that is not an absolute
                // address; the window must still go idle and keep its target.
                var form = Ui.Open(Ui.Session("not a page"), Ui.File("fail.json"));

                form.BtnProses.PerformClick();

                Ui.Until(() => !form.Session.IsProcessing);
                Assert.Equal(BaseConfig<UiTextConfig>.Current.Start, form.BtnProses.Text);
                Assert.Single(form.Session.Targets);
            });
        }

        [Fact]
        public void FormatPhoneAddsThePrefixAndKeepsOnlyTheFilteredInitials()
        {
            string format = Module1.SERT("큥", 1367068749) + "+44" + Module1.SERT("睕", 177174396);
            string initials = "7" + Module1.SERT("\uD900", 1523177787) + "8";

            // 812 starts with 8, one of the initials, and becomes +44812; 912 matches neither and
            // gives "", while an empty filter keeps any number.
            Assert.Equal("+44812", StringHelper.FormatPhone("812", format, initials));
            Assert.Equal("", StringHelper.FormatPhone("912", format, initials));
            Assert.Equal("+44912", StringHelper.FormatPhone("912", format, ""));
        }
    }
}
