/*
 * Drives registration and trial checks through the shared main window that Ui.Run hosts on its UI
 * thread, reading private state and raising handlers by reflection. Dialog tests arm a
 * Ui.WhenShown catcher before the command that opens the modal form: the command blocks until the
 * form closes, and the catcher's timer fires inside that modal loop. Trial tests rewrite the
 * FirstRun value under the current user's key and restore it afterwards. The expiry test forces
 * the window's expired flag on and resets it in a finally block, so later tests in the same window
 * run unexpired.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace PDFEditor.Tests
{
    /// <summary>
    /// Registration, trial expiry, About and the user guide, run through FrmMain. No key can be
    /// made here, so the copy stays unregistered throughout.
    /// </summary>
    [Collection("UI")]
    public class RegistrationTests
    {
        /// <summary>
        /// Registry path under the current user where the trial check records its FirstRun value,
        /// as the trial test reads back.
        /// </summary>
        const string Key = @"Software\Classic PDF Editor";

        [Fact]
        public void AnUnregisteredCopySaysSoInTheTitleAndOnEveryTab()
        {
            Ui.Run(m =>
            {
                Assert.StartsWith("Classic PDF Editor (Unregistered Version)", m.Text);
                object ribbon = m.GetCommandBars().ActiveMenuBar;
                // AllControls is a private instance method on the ribbon object, so it is reached
                // by reflection; every control it yields is counted, and six must carry id 6007,
                // the command the register tests use to open FrmRegister.
                var controls = (System.Collections.IEnumerable)ribbon.GetType().GetMethod("AllControls", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ribbon, null);
                Assert.Equal(6, controls.Cast<XtremeCommandBars.CommandBarControl>().Count(c => c.Id == 6007));
            });
        }

        [Fact]
        public void RegisterRefusesAnEmptyNameOrKeyAndStaysOpen()
        {
            Ui.Run(m =>
            {
                // Armed before Execute, which blocks in the register dialog's modal loop; the
                // handler must end with Cancel, or Execute never returns.
                Ui.WhenShown<FrmRegister>(f =>
                {
                    // The name is left empty while a key is given, so the name message is the one
                    // expected.
                    Ui.Get<TextBox>(f, "TxtKey").Text = "abc";
                    Ui.ClickAndCloseMessage(f, "BtnRegister");
                    Assert.Equal("Please enter your name.", Ui.Message);
                    Ui.Get<TextBox>(f, "TxtName").Text = "Jane Doe";
                    // A key of a single space must be refused like an empty one.
                    Ui.Get<TextBox>(f, "TxtKey").Text = " ";
                    Ui.ClickAndCloseMessage(f, "BtnRegister");
                    Assert.Equal("Please enter your registration key.", Ui.Message);
                    Assert.True(f.Visible);
                    Ui.Get<Button>(f, "BtnCancel").PerformClick();
                });
                Ui.Execute(m, 6007);
            });
        }

        [Fact]
        public void AMadeUpKeyIsRefusedAndTheCopyStaysUnregistered()
        {
            Ui.Run(m =>
            {
                Ui.WhenShown<FrmRegister>(f =>
                {
                    Ui.Get<TextBox>(f, "TxtName").Text = "Jane Doe";
                    // A Base64 key that decodes but was not issued for this name; the expected
                    // refusal is the name-mismatch message rather than an empty-key one.
                    Ui.Get<TextBox>(f, "TxtKey").Text = Convert.ToBase64String(Enumerable.Repeat((byte)7, 128).ToArray());
                    Ui.ClickAndCloseMessage(f, "BtnRegister");
                    Assert.Equal("The registration key is not valid for this name.", Ui.Message);
                    Assert.True(f.Visible);
                    Ui.Get<Button>(f, "BtnCancel").PerformClick();
                });
                Ui.Execute(m, 6007);
                // Cancelling after the refusal must leave both the manager and the window title
                // reporting unregistered.
                Assert.False(RegistrationManager.Me.IsRegistered());
                Assert.StartsWith("Classic PDF Editor (Unregistered Version)", m.Text);
            });
        }

        [Fact]
        public void AStoredNameAndKeyAreVerifiedAgainOnEveryCheck()
        {
            // Writes the pair straight to the registry, bypassing FrmRegister, so IsRegistered
            // must check the stored values rather than count their presence; both are deleted in
            // finally.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Key))
            {
                key.SetValue("UserName", "Jane Doe");
                key.SetValue("RegKey", Convert.ToBase64String(new byte[128]));
                try { Assert.False(RegistrationManager.Me.IsRegistered()); }
                finally { key.DeleteValue("UserName"); key.DeleteValue("RegKey"); }
            }
        }

        [Fact]
        public void AboutShowsProductVersionAndCopyright()
        {
            Ui.Run(m =>
            {
                string[] texts = null;
                // texts is filled inside the About box's loop and checked only after Execute
                // returns, once the box has closed.
                Ui.WhenShown<FrmAbout>(f =>
                {
                    texts = new[] { "LblProduct", "LblVersion", "LblCopyright" }.Select(n => Ui.Get<Label>(f, n).Text).ToArray();
                    Ui.Get<Button>(f, "BtnOK").PerformClick();
                });
                Ui.Execute(m, 6005);
                Assert.Equal(new[] { "Classic PDF Editor", "Version 1.0.0.0", "Copyright © 2026" }, texts);
            });
        }

        [Fact]
        public void TheTrialStartsAtTheFirstRunAndExpiresThirtyDaysLater()
        {
            // With no value recorded, the first check writes today's date and the trial is not yet
            // expired.
            WithFirstRun(null, () =>
            {
                Assert.False(RegistrationManager.Me.IsSoftwareExpired());
                Assert.Equal(DateTime.Today.ToString("yyyy-MM-dd"), Registry.CurrentUser.OpenSubKey(Key).GetValue("FirstRun"));
            });
            // Worked bounds: a first run 29 days ago is still in the trial, 30 days ago is
            // expired, so expiry begins on day 30.
            WithFirstRun(DateTime.Today.AddDays(-29), () => Assert.False(RegistrationManager.Me.IsSoftwareExpired()));
            WithFirstRun(DateTime.Today.AddDays(-30), () => Assert.True(RegistrationManager.Me.IsSoftwareExpired()));
        }

        [Fact]
        public void AfterExpiryOnlyHelpCommandsRunAndTheDialogOffersRegister()
        {
            // The flag is private on FrmMain; the shared window loaded before this test set
            // FirstRun, so the flag is set here by hand.
            FieldInfo expired = typeof(FrmMain).GetField("m_isSoftwareExpired", BindingFlags.NonPublic | BindingFlags.Instance);
            Ui.Run(m => WithFirstRun(DateTime.Today.AddDays(-31), () =>
            {
                // Read as FrmMain_Load reads it when the window opens.
                expired.SetValue(m, RegistrationManager.Me.IsSoftwareExpired());
                try
                {
                    bool registerShown = false;
                    Ui.WhenShown<FrmExpirationMsg>(f =>
                    {
                        // Armed inside the expiration dialog's handler because its Register button
                        // opens FrmRegister modally from within that dialog.
                        Ui.WhenShown<FrmRegister>(r => { registerShown = true; Ui.Get<Button>(r, "BtnCancel").PerformClick(); });
                        Ui.Get<Button>(f, "BtnRegister").PerformClick();
                        Assert.True(f.Visible);
                        Ui.Get<Button>(f, "BtnCancel").PerformClick();
                    });
                    // FrmMain_Shown is invoked by reflection because the window was shown long
                    // ago; with the flag set, it shows the expiration dialog and blocks until the
                    // catcher cancels it.
                    typeof(FrmMain).GetMethod("FrmMain_Shown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(m, new object[] { m, EventArgs.Empty });
                    Assert.True(registerShown);

                    int children = m.MdiChildren.Length;
                    bool notice = false;
                    Ui.WhenShown<FrmExpirationMsg>(f => { notice = true; f.Close(); });
                    // Under expiry, command 1002 shows the notice and adds no document window, as
                    // the unchanged MdiChildren count confirms.
                    Ui.Execute(m, 1002);
                    Assert.True(notice);
                    Assert.Equal(children, m.MdiChildren.Length);

                    bool about = false;
                    Ui.WhenShown<FrmAbout>(f => { about = true; f.Close(); });
                    Ui.Execute(m, 6005);
                    Assert.True(about);
                }
                finally
                {
                    // Reset so later tests in the shared window are not held back by the expired
                    // flag.
                    expired.SetValue(m, false);
                }
            }));
        }

        [Fact]
        public void TheUserGuideIsBesideTheProgram()
        {
            byte[] chm = File.ReadAllBytes(Path.Combine(Application.StartupPath, "Classic PDF Editor.chm"));
            // A missing file makes ReadAllBytes throw, and a file without the compiled-help
            // signature in its first four bytes fails the check.
            Assert.Equal("ITSF", System.Text.Encoding.ASCII.GetString(chm, 0, 4));
        }

        /// <summary>Runs body with the recorded first run at date (none when null), then restores it.</summary>
        static void WithFirstRun(DateTime? date, Action body)
        {
            // CreateSubKey makes the key if it is absent, so saved is null on a first run and
            // restoring null deletes the value again.
            object saved = Registry.CurrentUser.CreateSubKey(Key).GetValue("FirstRun");
            SetFirstRun(date == null ? null : date.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            try { body(); }
            finally { SetFirstRun(saved); }
        }

        // A fresh key each time: Mono drops a key object whose last value was deleted.
        static void SetFirstRun(object value)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Key))
            {
                // DeleteValue with false does not throw when the value is already absent, so
                // restoring a missing value needs no check.
                if (value == null) key.DeleteValue("FirstRun", false);
                else key.SetValue("FirstRun", value);
            }
        }
    }
}
