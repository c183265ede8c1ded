/*
 * Checks data that the editor reads from its own resources and settings: FormLic's check and its
 * form, command help and completion lists from Sql, and the default ThemeSystem colours with a
 * save and load round trip. ResourceTests runs on the test thread. LicenceFormTests joins the
 * shared App collection because FormLic shows a window that needs the UI thread and its message
 * loop.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Jalvimex.LispEdit;
using Jalvimex.Net;
using Xunit;

namespace LispEdit.Tests
{
    // The licence stays refused; cmd.data and the default theme are read.
    public class ResourceTests
    {
        [Fact]
        public void IsLicNoFormRefusesALicenceFileThatExists()
        {
            string key = StringTable.StringTable.x18ZyIKtY(10);
            string file = PathHelp.AppData + "\\License.dat";
            // made records whether this test created the file, so only a file it created is
            // deleted and one already there is left alone.
            bool made = !File.Exists(file);
            if (made)
                File.WriteAllText(file, "licence");
            try
            {
                // False is expected even though the file exists.
                Assert.False(FormLic.IsLicNoForm(key, key));
            }
            finally
            {
                if (made)
                    File.Delete(file);
            }
        }

        [Fact]
        public void CmdHelpReadsAKnownCommandAndNotAnUnknownOne()
        {
            // A known command gives its help text; an unknown one gives null instead of throwing.
            Assert.Equal("创建直线段", Sql.GetCmdHelp("line"));
            Assert.Null(Sql.GetCmdHelp("nosuchcommand"));
        }

        [Fact]
        public void StringPopupListKeepsToItsTypeAndIconsByTid()
        {
            // Type 0 lists commands and type 1 lists variables; both start with "ar".
            var commands = Sql.GetStringPopupList("ar", 0).ToList();
            Assert.Equal(new[] { "arc", "array" }, commands.Select(i => i.Text));
            // Commands are expected to show image 4 and variables image 3.
            Assert.Equal(4, commands[0].ImageIndex);
            Assert.Equal("创建圆弧", commands[0].ToolTipText);
            var variable = Sql.GetStringPopupList("ar", 1).Single();
            Assert.Equal("arraytype", variable.Text);
            Assert.Equal(3, variable.ImageIndex);
            // An unknown prefix gives an empty sequence.
            Assert.Empty(Sql.GetStringPopupList("nosuchcommand", 0));
        }

        [Fact]
        public void DefaultThemeLoadsAndSaveThenLoadRoundTripsIt()
        {
            ThemeSystem theme = ThemeSystem.Default;
            Color[] fore = { theme.DefForeColor, theme.SysFunCol, theme.SysVarCol, theme.UserFunCol, theme.UserVarCol,
                theme.StringCol, theme.CommentCol, theme.NumberCol, theme.BracketCol, theme.Highlight1Col, theme.Highlight2Col };
            // All eleven foreground colours must differ from each other, and the background must
            // match none of them.
            Assert.Equal(fore.Length, fore.Distinct().Count());
            Assert.DoesNotContain(theme.BackColor, fore);
            Assert.NotNull(theme.Font);

            // GetTempFileName creates an empty file, which Save then writes over.
            string file = Path.GetTempFileName();
            theme.Save(file);
            ThemeSystem back = ThemeSystem.Load(file);
            // Every public instance property must compare equal after the round trip.
            foreach (PropertyInfo p in typeof(ThemeSystem).GetProperties(BindingFlags.Public | BindingFlags.Instance))
                Assert.Equal(p.GetValue(theme), p.GetValue(back));
        }
    }

    [Collection("App")]
    public class LicenceFormTests
    {
        private readonly AppFixture fx;

        public LicenceFormTests(AppFixture fx)
        {
            this.fx = fx;
        }

        private static IEnumerable<Control> All(Control c)
        {
            // Lists every descendant control, depth first.
            return c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));
        }

        [Fact]
        public void FormLicOpensAndItsButtonGivesNoLicence()
        {
            string key = StringTable.StringTable.x18ZyIKtY(10);
            bool openAfterClick = false;
            // fx.Ui returns the value of the lambda, here the result of ShowLicHideQQ.
            bool licensed = fx.Ui(() =>
            {
                // ShowLicHideQQ blocks in the form's modal loop, so a 200 ms timer polls until the
                // form is open and then acts inside that loop.
                var timer = new Timer { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    FormLic form = Application.OpenForms.OfType<FormLic>().FirstOrDefault();
                    if (form == null)
                        return;
                    // Stopped before the click and pump, so no second tick runs the same steps
                    // again.
                    timer.Stop();
                    // The form must hold exactly one button among all its descendants.
                    All(form).OfType<Button>().Single().PerformClick();
                    AppFixture.Pump(100);
                    // The form must still be open after the click; it is then closed so
                    // ShowLicHideQQ returns.
                    openAfterClick = form.Visible;
                    form.Close();
                };
                timer.Start();
                return FormLic.ShowLicHideQQ(key, key);
            });
            Assert.False(licensed);
            Assert.True(openAfterClick);
        }
    }
}
