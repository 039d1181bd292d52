using System;
using System.Reflection;
using System.Windows.Forms;
using BRASARIX.Properties;
using Xunit;
using static AppLib.IngressLib;

namespace BRASARIX.Tests
{
    /// <summary>
    /// Shares one ProgramFixture with StartupHelperTests and runs them one after the other, as both
    /// change the static SystemSettings and shared rows.
    /// </summary>
    [Collection("Program")]
    public class LoginTests
    {
        /// <summary>
        /// Show and DoEvents let the form's load run while the test keeps control; ShowDialog would
        /// block.
        /// </summary>
        private static wLogin Open()
        {
            wLogin form = new wLogin();
            form.Show();
            Application.DoEvents();
            return form;
        }

        private static T Get<T>(Form form, string name) where T : Control
        {
            // Searches nested controls too; an absent name throws on [0].
            return (T)form.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Runs the action and returns the text of the message box that it shows, closing the box;
        /// null when it shows none.
        /// </summary>
        private static string MessageOf(Action action)
        {
            // The action blocks in the message box's modal loop. This timer ticks inside that loop
            // on the same thread, reads the text and closes the box so the action can return.
            string text = null;
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (sender, e) =>
                {
                    foreach (Form open in Application.OpenForms)
                    {
                        // Matched by type name and private field, so renaming either makes every
                        // message read as null.
                        if (open.GetType().Name != "MessageBoxForm") continue;
                        text = (string)open.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(open);
                        open.Close();
                        return;
                    }
                };
                timer.Start();
                // When no box shows, text stays null; the using stops the timer before a later box
                // can appear.
                action();
            }
            return text;
        }

        private static string LogIn(wLogin form, string code, string password, bool remember)
        {
            Get<TextBox>(form, "txtEmpCode").Text = code;
            Get<TextBox>(form, "txtEmpPwd").Text = password;
            Get<CheckBox>(form, "chkRememberMe").Checked = remember;
            return MessageOf(Get<Button>(form, "cmdLogin").PerformClick);
        }

        [Fact]
        public void OpensWithTitleLabelsKeyAndImages()
        {
            using (wLogin form = new wLogin())
            {
                Assert.Equal("Ingress 3E5 Version 1.0.0", form.Text);
                Assert.Equal("Employee code", Get<Label>(form, "lblUser").Text);
                Assert.Equal("Log in with your employee code / or touch the fingerprint image", Get<Label>(form, "label4").Text);
                // The key shown is always eight upper-case hex digits.
                Assert.Matches("^[0-9A-F]{8}$", Get<Label>(form, "lblRandomKey").Text);
                Assert.NotNull(Get<PictureBox>(form, "fingerBox").Image);
                Assert.NotNull(form.IconOptions.Icon);
            }
        }

        [Fact]
        public void ActiveAccountWhoseRoleMayLogInGetsIn()
        {
            // No using: a successful login disposes the form itself, as checked below.
            wLogin form = Open();
            Assert.Null(LogIn(form, "t_active", "pw", false));
            Assert.Equal(DialogResult.OK, form.DialogResult);
            Assert.True(form.IsDisposed);
            Assert.Equal(ProgramFixture.Execute("SELECT EmpID FROM SystemUser WHERE Code = 't_active'"), SystemSettings.SystemUserID);
        }

        /// <summary>
        /// Codes and passwords of only spaces count as empty. t_gone has EmpRetire FALSE and t_role
        /// has role 902, whose flag is FALSE.
        /// </summary>
        [Theory]
        [InlineData("  ", "pw", "The employee code is empty.", "Please type your employee code.")]
        [InlineData("t_active", " ", "The password is empty.", "Please type your password.")]
        [InlineData("t_active", "wrong", "The employee code or the password is wrong.", "Please check them and try again.")]
        [InlineData("t_gone", "pw", "This account is not active.", "Please ask the system administrator.")]
        [InlineData("t_role", "pw", "Your role may not log in to this program.", "Please ask the system administrator for access.")]
        public void EachRefusalShowsItsOwnMessageAndKeepsTheDialogOpen(string code, string password, string line1, string line2)
        {
            using (wLogin form = Open())
            {
                // Each message is two lines joined by Environment.NewLine.
                Assert.Equal(line1 + Environment.NewLine + line2, LogIn(form, code, password, false));
                Assert.Equal(DialogResult.None, form.DialogResult);
                Assert.True(form.Visible);
            }
        }

        [Fact]
        public void RememberMeKeepsTheTrimmedCodeUntilUnticked()
        {
            // Cleared so a value left by an earlier run cannot make the test pass.
            Settings.Default.RememberMe = "";
            Assert.Null(LogIn(Open(), "t_active  ", "pw", true));
            // Reload drops unsaved values, so this shows the setting was saved and not just set.
            Settings.Default.Reload();
            Assert.Equal("t_active", Settings.Default.RememberMe);

            wLogin form = Open();
            Assert.Equal("t_active", Get<TextBox>(form, "txtEmpCode").Text);
            Assert.True(Get<CheckBox>(form, "chkRememberMe").Checked);
            // With a remembered code, focus starts in the password box.
            Assert.Same(Get<TextBox>(form, "txtEmpPwd"), form.ActiveControl);
            Assert.Null(LogIn(form, "t_active", "pw", false));
            Settings.Default.Reload();
            Assert.Equal("", Settings.Default.RememberMe);
        }

        /// <summary>
        /// Only the upper-case, colon-separated text shows the hint.
        /// </summary>
        [Theory]
        [InlineData("B1:16:BC:82:7D:33:F1:04:8E:37:23:89:CD:EA:88:19", true)]
        [InlineData("b1:16:bc:82:7d:33:f1:04:8e:37:23:89:cd:ea:88:19", false)]
        [InlineData("B116BC827D33F1048E372389CDEA8819", false)]
        public void HintShowsOnlyForTheColonFormattedHash(string ko740, bool shown)
        {
            // REPLACE INTO is MySQL/MariaDB syntax. If an assertion fails, the delete below is
            // skipped, but the fixture's Dispose removes the row too.
            ProgramFixture.Execute("REPLACE INTO SystemConfig (Code, Value) VALUES ('KO740', @p0)", ko740);
            using (wLogin form = Open())
            {
                Assert.Equal(shown, Get<Label>(form, "lblHint").Visible);
            }
            ProgramFixture.Execute("DELETE FROM SystemConfig WHERE Code = 'KO740'");
        }

        [Theory]
        [InlineData("t-fp-2", null)]
        [InlineData("t-fp-none", "No employee has this fingerprint.")]
        public void FingerTouchLogsInOnlyWithAnEnrolledTemplate(string template, string message)
        {
            // 't-fp-2' is t_active's FingerPrint2, so a match in the second column must log in
            // too.
            Environment.SetEnvironmentVariable("ZKFP_TEMPLATE", template);
            // Zeroed so a refused touch cannot pass on an ID left by an earlier login.
            SystemSettings.SystemUserID = 0;
            using (wLogin form = Open())
            {
                Assert.Equal(message, MessageOf(() =>
                {
                    // The handler is private and gets a null sender and null event data.
                    typeof(wLogin).GetMethod("fingerBox_MouseUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, null });
                    Application.DoEvents();
                }));
                Assert.Equal(message == null, form.DialogResult == DialogResult.OK);
                Assert.Equal(message == null ? ProgramFixture.Execute("SELECT EmpID FROM SystemUser WHERE Code = 't_active'") : 0, SystemSettings.SystemUserID);
            }
        }
    }
}
