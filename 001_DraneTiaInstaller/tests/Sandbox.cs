using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using DraneTia.Installer.Pack.FileAccess;
using DraneTia.Installer.SPInstaller.Controls;
using DraneTia.Installer.SPInstaller.Core;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DraneTia.Installer.SPInstaller.Tests
{
    /// <summary>
    /// What the tests share: the sample service pack and the stand-in installation beside this
    /// assembly, a Mono registry whose uninstall entries the tests choose, and fresh services.
    /// </summary>
    internal static class Sandbox
    {
        public static readonly string BaseDirectory = AppDomain.CurrentDomain.BaseDirectory;
        public static readonly string Root = Path.Combine(Path.GetTempPath(), "spinstaller-tests-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// The installation that the registry's matching entry points at.
        /// </summary>
        public static readonly string RegisteredInstallation = Path.Combine(Root, "registered");

        static Sandbox()
        {
            // Mono reads MONO_REGISTRY_PATH once, at the first registry access, and keeps each
            // key's values; so every entry is written here, before any test opens the registry.
            string uninstall = Path.Combine(Root, "registry", "LocalMachine", "software", "microsoft", "windows", "currentversion", "uninstall");
            const string product = "{43E6BE9D-CC2E-4874-A4B6-5369DB4FB469}";
            WriteUninstallEntry(uninstall, "matching", product, "9.0.503", RegisteredInstallation);
            WriteUninstallEntry(uninstall, "other product", "{0F0B3A57-7A4E-4D4B-9C61-2C2B7B7E0C11}", "9.0.503", Path.Combine(Root, "other"));
            WriteUninstallEntry(uninstall, "other version", product, "9.0.502", Path.Combine(Root, "older"));
            WriteUninstallEntry(uninstall, "no location", product, "9.0.503", null);
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Root, "registry"));
        }

        private static void WriteUninstallEntry(string uninstall, string name, string productGuid, string displayVersion, string installLocation)
        {
            string key = Path.Combine(uninstall, name);
            Directory.CreateDirectory(key);
            string values = "<values>"
                + "<value name=\"ProductGuid\" type=\"string\">" + productGuid + "</value>"
                + "<value name=\"DisplayName\" type=\"string\">HDS " + name + "</value>"
                + "<value name=\"DisplayVersion\" type=\"string\">" + displayVersion + "</value>"
                + (installLocation == null ? "" : "<value name=\"InstallLocation\" type=\"string\">" + installLocation + "</value>")
                + "</values>";
            File.WriteAllText(Path.Combine(key, "values.xml"), values);
        }

        /// <summary>
        /// Fresh services with the test's own dialogs, and the package list beside the installer
        /// (the test host is the entry assembly here, so Pack can't find the installer by itself).
        /// </summary>
        public static TestDialogs Reset(TestDialogs dialogs = null)
        {
            dialogs = dialogs ?? new TestDialogs();
            ServiceLocator.Reset();
            ServiceLocator.RegisterInstance(typeof(IDialogs), dialogs);
            Pack.Core.ServiceLocator.FileAccessService = new FileSystemFileAccessService(Path.Combine(BaseDirectory, "SPInstaller.exe"));
            return dialogs;
        }

        /// <summary>
        /// A new empty folder under the sandbox root.
        /// </summary>
        public static string NewFolder()
        {
            string path = Path.Combine(Root, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// A copy of the stand-in installation: its program file and its Dutch language folder.
        /// </summary>
        public static string CreateInstallation(string path = null)
        {
            path = path ?? NewFolder();
            if (Directory.Exists(path))
            {
                Directory.Delete(path, true);
            }
            Directory.CreateDirectory(Path.Combine(path, "nl"));
            foreach (string file in new[] { "AvSystem.exe", "settings.ini", "nl/local.app", "nl/local.rsc", "nl/report.app" })
            {
                File.Copy(Path.Combine(BaseDirectory, file), Path.Combine(path, file));
            }
            return path;
        }
    }

    /// <summary>
    /// Answers every question with Answer, hands out Directory for a folder choice, and keeps
    /// what it was asked.
    /// </summary>
    internal sealed class TestDialogs : IDialogs
    {
        public DialogResult Answer = DialogResult.Yes;
        public string Directory;
        public readonly List<string> Messages = new List<string>();
        public readonly List<int> Progress = new List<int>();
        public int DirectoryRequests;

        public DialogResult ShowMessage(string message, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            Messages.Add(message);
            return buttons == MessageBoxButtons.OK ? DialogResult.OK : Answer;
        }

        public IProgressWindow CreateProgressWindow(string title, string message)
        {
            return new RecordingProgressWindow(new Dialogs().CreateProgressWindow(title, message), Progress);
        }

        public string GetDirectoryName(string description)
        {
            DirectoryRequests++;
            return Directory;
        }

        private sealed class RecordingProgressWindow : IProgressWindow
        {
            private readonly IProgressWindow _window;
            private readonly List<int> _progress;

            public RecordingProgressWindow(IProgressWindow window, List<int> progress)
            {
                _window = window;
                _progress = progress;
            }

            public string Title { get { return _window.Title; } set { _window.Title = value; } }
            public string Message { get { return _window.Message; } set { _window.Message = value; } }
            public int Progress
            {
                get { return _window.Progress; }
                set { _window.Progress = value; _progress.Add(value); }
            }

            public void Dispose()
            {
                _window.Dispose();
            }
        }
    }

    /// <summary>
    /// Hands out at most seven bytes a read, as Stream.Read may before the end.
    /// </summary>
    internal sealed class ShortReadStream : Stream
    {
        private readonly Stream _stream;

        public ShortReadStream(Stream stream)
        {
            _stream = stream;
        }

        public override bool CanRead { get { return true; } }
        public override bool CanSeek { get { return false; } }
        public override bool CanWrite { get { return false; } }
        public override long Length { get { throw new NotSupportedException(); } }
        public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }

        public override int Read(byte[] buffer, int offset, int count)
        {
            return _stream.Read(buffer, offset, Math.Min(count, 7));
        }

        public override void Flush()
        {
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            throw new NotSupportedException();
        }

        public override void SetLength(long value)
        {
            throw new NotSupportedException();
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            throw new NotSupportedException();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _stream.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
