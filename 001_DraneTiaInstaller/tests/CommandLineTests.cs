/*
 * Runs SPInstaller's command line in-process and checks its effects through the files it writes
 * and through the TestDialogs that Sandbox.Reset returns, which record messages, progress values
 * and folder requests and supply answers and a chosen folder. Each test gets fresh dialogs and a
 * new empty current folder, so relative paths such as "out" land there and an empty folder
 * afterwards means nothing was written. One test instead runs a copied installer in a separate
 * AppDomain and moves its results back through DoCallBack and domain data.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DraneTia.Installer.SPInstaller.Core;
using DraneTia.Installer.SPInstaller.Properties;
using Xunit;

namespace DraneTia.Installer.SPInstaller.Tests
{
    /// <summary>
    /// SPInstaller's command line, run through Program.Main. Paths are relative to a new current
    /// folder, since every argument starting with '/' is a switch.
    /// </summary>
    public class CommandLineTests
    {
        /// <summary>
        /// Field initializers run before the constructor body, so the dialogs are reset before the
        /// current folder changes.
        /// </summary>
        private readonly TestDialogs _dialogs = Sandbox.Reset();

        public CommandLineTests()
        {
            Environment.CurrentDirectory = Sandbox.NewFolder();
        }

        [Fact]
        public void Extract_WritesEveryServicePackFileWithProgress()
        {
            Directory.CreateDirectory("out");

            Program.Main(new[] { "/extract", "out" });

            string sp = Path.Combine(Sandbox.BaseDirectory, "sp");
            // Cutting sp.Length + 1 characters drops the folder and its separator, leaving
            // relative names such as "nl/local.rsc".
            var expected = Directory.GetFiles(sp, "*", SearchOption.AllDirectories).Select(f => f.Substring(sp.Length + 1)).OrderBy(f => f);
            // "out" plus its separator is 4 characters, so Substring(4) gives the same relative
            // names as the expected list.
            var extracted = Directory.GetFiles("out", "*", SearchOption.AllDirectories).Select(f => f.Substring(4)).OrderBy(f => f);
            Assert.Equal(expected, extracted);
            Assert.Contains(Path.Combine("nl", "local.rsc"), extracted);
            Assert.All(expected, f => Assert.Equal(File.ReadAllBytes(Path.Combine(sp, f)), File.ReadAllBytes(Path.Combine("out", f))));
            // The last progress value reported must be 100, even though earlier values are not
            // checked.
            Assert.Equal(100, _dialogs.Progress.Last());
            Assert.Empty(_dialogs.Messages);
        }

        [Theory]
        [InlineData(DialogResult.Yes, true)]
        [InlineData(DialogResult.No, false)]
        public void Extract_ReplacesAnExistingFileOnlyWhenAnsweredYes(DialogResult answer, bool replaced)
        {
            Directory.CreateDirectory("out");
            File.WriteAllText(Path.Combine("out", "readme.txt"), "old");
            _dialogs.Answer = answer;

            Program.Main(new[] { "/extract", "out" });

            string readme = Path.GetFullPath(Path.Combine("out", "readme.txt"));
            // Exactly one question is asked, naming the full path of the existing file; the
            // configured answer decides whether it is replaced.
            Assert.Equal(string.Format(Resources.DialogOverwriteFile, readme), Assert.Single(_dialogs.Messages));
            Assert.Equal(replaced, File.ReadAllText(readme) != "old");
            // The other files are extracted whichever answer is given.
            Assert.True(File.Exists(Path.Combine("out", "reports", "balance.rpt")));
        }

        [Fact]
        public void Extract_ToAMissingFolder_WarnsAndWritesNothing()
        {
            Program.Main(new[] { "/extract", "missing" });

            Assert.Equal(string.Format(Resources.ExceptionDirectorydoesNotexist, Path.GetFullPath("missing")), Assert.Single(_dialogs.Messages));
            // Nothing at all is created in the current folder, not even the missing target.
            Assert.Empty(Directory.GetFileSystemEntries("."));
        }

        [Fact]
        public void Extract_WithoutFolder_AsksForOneAndCancelDoesNothing()
        {
            // A null folder makes the folder request behave as if the user cancelled it.
            _dialogs.Directory = null;

            Program.Main(new[] { "/extract" });

            Assert.Equal(1, _dialogs.DirectoryRequests);
            Assert.Empty(_dialogs.Messages);
            Assert.Empty(_dialogs.Progress);
        }

        [Theory]
        [InlineData("/log run.log", "run.log")]
        [InlineData("/log", "SpInstaller.log")]
        public void Log_ReplacesTheLogWithTheHeaderOfThisRun(string log, string logFile)
        {
            Directory.CreateDirectory("out");
            File.WriteAllText(logFile, "old log");
            // The header is written before the wizard's language is chosen.
            string title = Resources.ApplicationTitle;

            // Splitting on spaces gives, for example, "/log", "run.log", "/extract", "out";
            // without a file name after /log, SpInstaller.log is used.
            Program.Main((log + " /extract out").Split(' '));

            string text = File.ReadAllText(logFile);
            Assert.StartsWith(title, text);
            Assert.Contains("Command line:", text);
            Assert.Contains("Executing assembly:   " + typeof(Program).Assembly.FullName + " - " + Path.Combine(Sandbox.BaseDirectory, "SPInstaller.exe"), text);
            // The header also lists environment values such as MONO_REGISTRY_PATH.
            Assert.Contains("MONO_REGISTRY_PATH = ", text);
            Assert.DoesNotContain("old log", text);
        }

        [Theory]
        [InlineData("out")]
        [InlineData("/unknown")]
        [InlineData("/log a.log /log b.log")]
        public void WrongArguments_ShowIncorrectParametersAndRunNothing(string commandLine)
        {
            Program.Main(commandLine.Split(' '));

            // The single message is the IncorrectParameters text followed by the command line as
            // given: a bare folder with no switch, an unknown switch, or /log twice.
            Assert.Equal(Resources.IncorrectParameters + Environment.NewLine + commandLine, Assert.Single(_dialogs.Messages));
            Assert.Empty(Directory.GetFileSystemEntries("."));
        }

        /// <summary>
        /// Pack finds the service pack through the entry assembly, so the installer runs as the
        /// entry of a domain of its own, copied where no package list lies beside it.
        /// </summary>
        [Fact]
        public void UnreadableServicePack_ShowsInvalidServicePackAndLogsIt()
        {
            // The copy goes into this test's empty current folder.
            string folder = Environment.CurrentDirectory;
            // The pattern "SPInstaller.exe*" also picks up files named after the exe, such as its
            // package list, which is then deleted.
            foreach (string file in Directory.GetFiles(Sandbox.BaseDirectory, "*.dll").Concat(Directory.GetFiles(Sandbox.BaseDirectory, "SPInstaller.exe*")))
            {
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
            }
            File.Delete("SPInstaller.exe.package");
            // ApplicationBase makes the new domain load its assemblies from the copy, not from the
            // test folder.
            AppDomain domain = AppDomain.CreateDomain("unpacked installer", null, new AppDomainSetup { ApplicationBase = folder });
            try
            {
                // Static fields and the service locator are separate in each domain, so the test
                // dialogs must be registered inside the new domain before the installer runs
                // there.
                domain.DoCallBack(UseTestDialogs);
                domain.ExecuteAssembly(Path.Combine(folder, "SPInstaller.exe"), new[] { "/log", "run.log" });
                // Messages are copied out as a string array, which can cross the domain boundary
                // through SetData and GetData.
                domain.DoCallBack(KeepMessages);

                string message = Assert.Single((string[])domain.GetData("messages"));
                Assert.StartsWith((string)domain.GetData("invalid"), message);
                Assert.Contains("Invalid package", File.ReadAllText("run.log"));
            }
            finally
            {
                // Unloading in finally releases the copied assemblies even when an assertion
                // fails.
                AppDomain.Unload(domain);
            }
        }

        /// <summary>
        /// Holds the dialogs registered in the installer's domain so a later callback in that same
        /// domain can read them.
        /// </summary>
        private static TestDialogs _domainDialogs;

        private static void UseTestDialogs()
        {
            _domainDialogs = new TestDialogs();
            ServiceLocator.RegisterInstance(typeof(IDialogs), _domainDialogs);
        }

        private static void KeepMessages()
        {
            AppDomain.CurrentDomain.SetData("messages", _domainDialogs.Messages.ToArray());
            AppDomain.CurrentDomain.SetData("invalid", Resources.MessageInvalidServicePackFile);
        }
    }
}
