/*
 * Checks the rules the jobs depend on, without the tool window: how the reply types bind from
 * JSON, AppSession defaults and its saving and loading, StringHelper phone formatting and
 * GetBetween, and the settings dialog. Session tests write files under App.PathSessions named from
 * tool id and account, as 1_dialog.json shows. Only the dialog test touches WinForms, through Do
 * from Ui.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Obsalin;
using Obsalin.Shared;
using Xunit;
using static Tests.Ui;

namespace Tests
{
    /// <summary>The rules that the jobs rest on.</summary>
    public class RuleTests
    {
        [Fact]
        public void ReplyShapesBindByKeyAndKeepMissingKeysAtTheirDefaults()
        {
            // Includes an unknown key and leaves out longitude, to show unknown keys are ignored
            // and missing ones stay null.
            var user = JsonConvert.DeserializeObject<OlxUser>("{\"data\":{\"id\":7,\"name\":\"A\",\"images\":[],\"locations\":[1,2],"
                + "\"showroom_address\":{\"pincode\":\"123\",\"latitude\":\"-6.5\"},\"unknown\":true}}");
            Assert.Equal(7, user.Data.id);
            Assert.Empty(user.Data.images);
            // locations keeps the raw JSON array as a JArray.
            Assert.IsType<JArray>(user.Data.locations);
            Assert.Equal("123", user.Data.showroom_address.Pincode);
            Assert.Null(user.Data.showroom_address.longitude);
            // A missing "images" key leaves the list null, not empty, and a missing "data" key
            // leaves Data itself null.
            Assert.Null(JsonConvert.DeserializeObject<OlxUser>("{\"data\":{}}").Data.images);
            Assert.Null(JsonConvert.DeserializeObject<OlxUser>("{\"other\":{}}").Data);
            // Json.NET matches "pincode" on read regardless of case, but writes the property name
            // as declared, "Pincode".
            Assert.Contains("\"Pincode\"", JsonConvert.SerializeObject(user.Data.showroom_address));
            // 3000000000 exceeds int.MaxValue (2147483647), so the user id fails to bind, while
            // OlxUserImages.id takes it as a long.
            Assert.ThrowsAny<JsonException>(() => JsonConvert.DeserializeObject<OlxUser>("{\"data\":{\"id\":3000000000}}"));
            Assert.Equal(3000000000L, JsonConvert.DeserializeObject<OlxUserImages>("{\"id\":3000000000}").id);
        }

        [Fact]
        public void SessionDefaultsKeepsTheCallersListsAndSavesAndLoadsSettingsAndTargets()
        {
            var cfg = new AppSettings();
            var session = new AppSession("c", "n", cfg) { Account = "rules" };
            // A new session starts with a limit of 10 on page 1 and scroll 1.
            Assert.Equal((10, 1, 1), (session.TargetLimit, session.Page, session.ScrollKe));
            Assert.Same(cfg, session.Cfg);
            Assert.False(session.IsContinue);
            var results = new List<Lead>();
            // SetData keeps the caller's list itself: a row added afterwards shows up in
            // session.Results.
            session.SetData(results, new List<Log>());
            results.Add(new Lead());
            Assert.Single(session.Results);

            session.Cfg.FilterUrls = "blocked";
            session.Targets.Add(new LeadTarget { Url = "u", Name = "t" });
            // The returned flag follows the third argument here, and the settings and targets
            // reach disk for LoadSetting below.
            Assert.True(session.SetupAsync(5, "tool", true).Result);
            Assert.False(session.SetupAsync(5, "tool", false).Result);
            // A second session with the same ToolId and Account reads the same file, so the filter
            // and the target come back and IsContinue turns true.
            var loaded = new AppSession("c", "n", new AppSettings()) { ToolId = 5, Account = "rules" };
            loaded.LoadSetting();
            Assert.Equal("blocked", loaded.Cfg.FilterUrls);
            Assert.Equal("u", loaded.Targets.Single().Url);
            Assert.True(loaded.IsContinue);
        }

        /// <summary>
        /// The number in [PHONE_INITIAL_8] is the required leading digit: 812... passes, a "13"
        /// initial filter drops it, and 21... is dropped.
        /// </summary>
        [Theory]
        [InlineData("+62 812-3456-789", "(+62) [PHONE_INITIAL_8]", "", "+628123456789")]
        [InlineData("0812 3456 789", "0 [PHONE_INITIAL_8] (+62)", "", "08123456789")]
        [InlineData("+62 812-3456-789", "(+62) [PHONE_INITIAL_8]", "13", "")]
        [InlineData("+62 21 555 0003", "(+62) [PHONE_INITIAL_8]", "", "")]
        public void FormatPhoneWritesTheFormatAndDropsOtherInitials(string phone, string format, string initial, string expected)
        {
            Assert.Equal(expected, StringHelper.FormatPhone(phone, format, initial));
        }

        [Fact]
        public void GetBetweenIsEmptyWithoutBothMarks()
        {
            // Returns the text between the two marks, and an empty string when either mark is
            // absent.
            Assert.Equal("8", StringHelper.GetBetween("x [PHONE_INITIAL_8] y", "[PHONE_INITIAL_", "]"));
            Assert.Equal("", StringHelper.GetBetween("x [PHONE_INITIAL_8", "[PHONE_INITIAL_", "]"));
            Assert.Equal("", StringHelper.GetBetween("x 8]", "[PHONE_INITIAL_", "]"));
        }

        [Fact]
        public void SettingsDialogShowsThePhoneInitialLineResetsAndStoresOnOk()
        {
            // IntervalDetailMax 9 shows the dialog loads its fields from the session's settings.
            var session = new AppSession("c", "n", new AppSettings { IntervalDetailMax = 9 }) { Account = "dialog" };
            var form = Do(() =>
            {
                var f = new FrmSyviTiaSetting(session);
                f.Show();
                return f;
            });
            Do(() => Get<Sunny.UI.UITextBox>(form, "FilterPhoneInitial").Text = "1,2");
            // Typing in FilterPhoneInitial updates the info label at once; the expected text is
            // compared exactly as written.
            Assert.Equal("812§§§/zPhone initial", Do(() => Get<Sunny.UI.UILabel>(form, "FilterPhoneInitialInfo").Text));
            Assert.Equal("9", Do(() => Get<Sunny.UI.UITextBox>(form, "IntervalDetailMax").Text));
            // Reset puts the fields back to their defaults, 3 for IntervalDetailMax.
            Call(form, "BtnReset_Click", null, null);
            Assert.Equal("3", Do(() => Get<Sunny.UI.UITextBox>(form, "IntervalDetailMax").Text));
            // An empty IntervalListMin is stored as 1 when OK is pressed.
            Do(() => Get<Sunny.UI.UITextBox>(form, "IntervalListMin").Text = "");
            Do(() => Get<Sunny.UI.UITextBox>(form, "FilterPhoneInitial").Text = "5");
            // OK writes the fields into the same session.Cfg object the dialog was given.
            Call(form, "btnOK_Click", null, null);
            Assert.Equal((1, 3, "5"), (session.Cfg.IntervalListMin, session.Cfg.IntervalDetailMax, session.Cfg.FilterPhoneInitial));
            session.SetupAsync(1, "t", true).Wait();
            Assert.Contains("\"IntervalDetailMax\": 3", File.ReadAllText(Path.Combine(App.PathSessions, "1_dialog.json")));
            Do(() => form.Close());
        }
    }
}
