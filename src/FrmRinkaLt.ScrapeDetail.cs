/*
 * Walks a snapshot of the session's targets, loading each URL in the browser, reading fields by
 * XPath into a Lead, normalizing its phones and saving it unless it is a duplicate or lacks a
 * required phone. Each processed target is removed from Session.Targets, so the saved session only
 * lists what is still pending. IsProcessing is checked after navigation and after each save, so a
 * stop request ends the loop there. The step variable records the last stage reached and is
 * written into the error log if an exception escapes. A normal finish stops the process, saves,
 * waits briefly for pending results and reports completion.
 */
using Mapster;
using Newtonsoft.Json;
using Sunny.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using WebView2.DevTools.Dom;

namespace Obsalin
{
    public partial class FrmRinkaLt : FrmWithCallBack
    {
        private async Task ScrapeDetailAsync()
        {
            int step = 0;
            Session.LastProcess = ProcessGetDetail;
            string lastUrl = "";
            try
            {
                step = 1;
                int index = 0;
                int Total = Session.Targets.Count;
                // Progres.Maximum is set through Invoke to update the control on the UI thread.
                this.Invoke((MethodInvoker)(() => Progres.Maximum = Total));
                step = 2;
                // Iterates a copy because RemoveAll changes Session.Targets inside the loop, and
                // changing a list while enumerating it throws.
                var targets = Session.Targets.ToList();
                foreach (var item in targets)
                {
                    if (!Session.IsProcessing)
                    {
                        return;
                    }
                    step = 3;
                    // Adapt builds a separate Lead from the target, so edits to data leave the
                    // target item as it was.
                    var data = item.Adapt<Lead>();
                    index++;
                    lastUrl = data.Url;
                    AddLog(string.Format("{0:D4} {1}{2}{3}", BaseConfig<UiTextConfig>.Current.GetDetail, index, Total, data.Name), Module1.SERT("", 2115912168), true);
                    // Waits for the page for up to 30000 ms, then pauses another 500 ms before the
                    // elements are read.
                    await Browser.NavigateAndWaitAsync(data.Url, 30000);
                    await Task.Delay(500);
                    if (!Session.IsProcessing)
                    {
                        return;
                    }
                    step = 4;
                    var dialog = await Driver.FindElementSafe(@"
/html/body/div[2]/div/div/div/div/p[1]
", true);
                    // When this element is present, the page is treated as having no detail data:
                    // the target is dropped without saving or advancing the progress bar, but the
                    // interval wait below still runs.
                    if (dialog != null)
                    {
                        AddLog(string.Format("{0:D4} : {1} : {2}", step, data.Url, BaseConfig<UiTextConfig>.Current.DetailDataNotFound), Module1.SERT("덂덴덧덻", 1278522133), true);
                        Session.Targets.RemoveAll(x => x.Url == data.Url);
                    }
                    else
                    {
                        step = 5;
                        string extId = "";
                        var element = await Driver.FindElementSafe(@"
/html/body/div/div/div[2]/div/div[1]/div[1]/div[2]/div/div[1]/div[2]/div[2]/div[1]/div[2]/h1
", true);
                        // The same heading XPath is read again below for the name.
                        if (element != null)
                        {
                            await element.ScrollIntoViewIfNeededAsync();
                            extId = await element.EvaluateFunctionAsync<string>(Module1.SERT("⋸⍁⍞⋿⍅⍁⋹⍅⍑⋸⋹⋻⋫⍃⋺⍂⋬⍆⋼⋭⋫⋬⋫⍂⍊⋥⋱⍔⋵⋻⋓⌁⌄⌄⌐⌃⌔⌙⌈", 916611919), element);
                            // Keeps only the text after the last separator.
                            data.ExtId = extId.SplitLast(Module1.SERT("⋼", 1390944979), false);
                        }
                        step = 6;
                        if (string.IsNullOrEmpty(extId))
                        {
                            // Fallback when the heading gave nothing: the number extracted from
                            // the last segment of the URL.
                            data.ExtId = data.Url.SplitLast(Module1.SERT("\uE4B5", 874767512), false).ExtractNumber();
                        }
                        step = 8;
                        var photo = await Driver.FindElementSafe(@"
/html/body/div/div/div[2]/div/div[1]/div[1]/div[2]/div/div[1]/div[2]/div[1]/div[1]/img
", true);
                        if (photo != null)
                        {
                            data.Photo = await photo.EvaluateFunctionAsync<string>(Module1.SERT("᠌ᠦᠦᠣᠤ᠘ᠦᠣᠢ᠌ᠣᠤᠢᠦ᠘ᠥᠠᠢᠧ᠙ᠦᠧᠤᠮ", 552300422), photo);
                        }
                        step = 10;
                        var phone = await Driver.FindElementSafe(@"
/html/body/div/div/div[2]/div/div[1]/div[1]/div[2]/div/div[1]/div[2]/div[2]/div[4]/div[1]/div[2]/div[1]/div[2]/div/a[1]
", true);
                        if (phone != null)
                        {
                            data.Phone = await phone.GetAttributeAsync(Module1.SERT("ῶῳῦῳ᾿ῼῧ\u1FFF\u1FF0ῷῠ", 822812562));
                        }
                        step = 11;
                        var city = await Driver.FindElementSafe(@"
/html/body/div/div/div[2]/div/div[1]/div[1]/div[2]/div/div[1]/div[2]/div[2]/div[4]/div[1]/div[3]/div[1]/p[1]/span[2]
", true);
                        if (city != null)
                        {
                            data.City = await city.EvaluateFunctionAsync<string>(Module1.SERT("椑椓椇椇椇椄椁椔椘椗椓椔椌椎椌椌椐椑椑为椆楇椃椃椙椌椓椎椉椉", 416002607), city);
                            // When the city text contains the marker, only the part before the
                            // second marker is kept, with one more character stripped. Every city
                            // then has a further character removed and is trimmed at both ends.
                            if (data.City.Contains(Module1.SERT("䶌", 1963347440)))
                            {
                                data.City = data.City.GetBefore(Module1.SERT("：", 1540030310)).ReplaceByEmpty(Module1.SERT("泈", 1425573040));
                            }

                            data.City = data.City.ReplaceByEmpty(Module1.SERT("ࠈ", 1457253719)).TrimStart().TrimEnd();
                        }
                        step = 12;
                        var name = await Driver.FindElementSafe(@"
/html/body/div/div/div[2]/div/div[1]/div[1]/div[2]/div/div[1]/div[2]/div[2]/div[1]/div[2]/h1
", true);
                        if (name != null)
                        {
                            data.Name = await name.EvaluateFunctionAsync<string>(Module1.SERT("椌椂椄榴榻榫榸榴榯榆榣", 234063900), name);
                            if (data.Name.Contains(Module1.SERT("\uEF29", 1547628323)))
                            {
                                data.Name = data.Name.GetBefore(Module1.SERT("闡", 844142059));
                            }
                        }
                        step = 15;
                        data.Country = Module1.SERT("⤝⤸⤥⤹⤤⤰⤿⤸⤰", 136128849);
                        data.Search = Session.SearchKeyword;
                        data.Category = Session.Category;

                        if (!string.IsNullOrEmpty(data.Phone))
                        {
                            data.Phone = data.Phone.ReplaceByEmpty(Module1.SERT("ܱ", 534710044), Module1.SERT("尋", 1424710688), Module1.SERT("\uF47B", 346551387), Module1.SERT("鄻", 93950227), Module1.SERT("\uE143", 798417258), Module1.SERT("낣", 523284621));
                            // The regex is the part of Cfg.PhoneFormat between two markers, with a
                            // fixed prefix, and every match in the phone is replaced.
                            string pattern = StringHelper.GetBetween(Session.Cfg.PhoneFormat, Module1.SERT("\u2FDF", 325267444), Module1.SERT("⍆", 2118132591));
                            string prefixPattern = Module1.SERT("\uEDB2", 1429728748) + pattern;
                            data.Phone = System.Text.RegularExpressions.Regex.Replace(data.Phone, prefixPattern, Module1.SERT("ٞ", 849151598));
                        }

                        // Phone2 is never read from the page, so it only holds a value carried
                        // over from the target by Adapt.
                        if (!string.IsNullOrEmpty(data.Phone2))
                        {
                            data.Phone2 = data.Phone2.ReplaceByEmpty(Module1.SERT("䚫", 893601414), Module1.SERT("\uDD41", 1154473322), Module1.SERT("繴", 1003650644), Module1.SERT("赯", 465603911), Module1.SERT("\uECAF", 1995893894), Module1.SERT("頦", 1594464264));
                            string pattern = StringHelper.GetBetween(Session.Cfg.PhoneFormat, Module1.SERT("㦞", 1833843125), Module1.SERT("볃", 27245802));
                            string prefixPattern = Module1.SERT("驚", 742496772) + pattern;
                            data.Phone2 = System.Text.RegularExpressions.Regex.Replace(data.Phone2, prefixPattern, Module1.SERT("\uF098", 738390184));
                        }

                        step = 16;
                        if (!string.IsNullOrEmpty(data.Phone))
                        {
                            data.Phone = StringHelper.FormatPhone(data.Phone, Session.Cfg.PhoneFormat, Session.Cfg.FilterPhoneInitial);
                        }
                        if (!string.IsNullOrEmpty(data.Phone2))
                        {
                            data.Phone2 = StringHelper.FormatPhone(data.Phone2, Session.Cfg.PhoneFormat, Session.Cfg.FilterPhoneInitial);
                        }
                        // Removes a second number that repeats the first, then promotes Phone2
                        // when Phone is empty. For example, Phone empty and Phone2 "x" give Phone
                        // "x" and Phone2 null.
                        if (data.Phone == data.Phone2)
                        {
                            data.Phone2 = null;
                        }
                        if (string.IsNullOrEmpty(data.Phone))
                        {
                            data.Phone = data.Phone2;
                            data.Phone2 = null;
                        }
                        step = 7;
                        // A row counts as a duplicate when Domain, Phone and Search all match an
                        // existing result. Domain comes from the target mapping, not from the
                        // page.
                        var duplicate = Result.Datas.Where(x => x.Domain == data.Domain && x.Phone == data.Phone && x.Search == data.Search).FirstOrDefault();
                        if (duplicate != null)
                        {
                            AddLog(string.Format("{0:D4} : {1} : {2}", step, data.Url, BaseConfig<UiTextConfig>.Current.DuplicateData), Module1.SERT("", 1050335987), true);
                            Session.Targets.RemoveAll(x => x.Url == data.Url);
                        }
                        else if (Session.Cfg.IsSaveOnlyHasPhone && string.IsNullOrEmpty(data.Phone))
                        {
                            Session.Targets.RemoveAll(x => x.Url == data.Url);
                        }
                        else
                        {
                            step = 19;
                            Session.Targets.RemoveAll(x => x.Url == data.Url);
                            // Each accepted entry is saved to the session file at once, so a crash
                            // loses at most the current target.
                            Result.AddData(data);
                            Session.LastUpdate = DateTime.UtcNow;
                            SaveSession(false);
                            FrmMenu.Test(Account, Result.Datas.Count.ToString());
                            step = 20;
                            // Progress only advances for saved entries, so skipped targets leave
                            // the bar short of Maximum.
                            this.Invoke((MethodInvoker)(() => Progres.Value += 1));

                            step = 21;
                            if (Session.IsDebug)
                            {
                                AddLog(JsonConvert.SerializeObject(data), Module1.SERT("关兔兜兕", 1372475706), true);
                            }
                            if (!Session.IsProcessing)
                            {
                                return;
                            }
                        }
                    }

                    step = 22;
                    // Every target waits, including skipped ones. For example, a drawn value of 4
                    // shows a 4-second countdown and delays 4000 ms.
                    var delay = (new RandomGenerator()).RandomNumber(Session.Cfg.IntervalDetailMin, Session.Cfg.IntervalDetailMax);
                    ShowWaiting(delay);
                    await Task.Delay(delay * 1000);
                }

                step = 23;
                // Reached only when the loop runs out of targets. The early returns on stop skip
                // this final save and the completion message.
                StopScrape();
                timerSaveSetting.Enabled = false;
                Session.LastProcess = Module1.SERT("ᤎᤢᤠ\u193Dᤡᤨ᤹ᤨ", 1074665805);
                Session.LastUpdate = DateTime.UtcNow;
                SaveSession(false);

                step = 24;
                int timeout = 10000;
                int waited = 0;
                // Polls every 100 ms for at most timeout/100 = 100 rounds, about 10 seconds, and
                // leaves early once no result has Progres below 2.
                while (waited < timeout / 100)
                {
                    var total = Result.Datas.Where(x => x.Progres < 2).Count();
                    if (total == 0) break;

                    await Task.Delay(100);
                    waited++;
                }

                step = 25;
                if (!string.IsNullOrEmpty(lastUrl))
                {
                    // Navigates back to the last page visited, without waiting for it to load.
                    Browser.WebView.CoreWebView2.Navigate(lastUrl);
                }
                // A placeholder in the completion template is replaced with the form's caption.
                string message = BaseConfig<UiTextConfig>.Current.Completed.Replace(Module1.SERT("", 266183857), ToolName);
                AddLog(message, Module1.SERT("", 498277607), true);
                this.ShowSuccessDialog(message, true);
            }
            catch (Exception ex)
            {
                // Logs the stage reached and the message, then stops. The session is not saved
                // here, so anything since the last save stays unsaved.
                AddLog(String.Format("{0:D4} : {1}", step, ex.Message), Module1.SERT("鮸鮏鮏鮒鮏", 1187814397), true);
                StopScrape();
            }
        }

    }
}
