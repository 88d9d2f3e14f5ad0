using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NetSwitch.Tests {
	/// <summary>
	/// The built program started with stubs/start from a copy of the build output in a temporary
	/// folder, with HOME there too, and driven under X with xdotool.
	/// </summary>
	public sealed class NetSwitchRun : IDisposable {
		static readonly string Root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));
		readonly string temp = Directory.CreateTempSubdirectory("netswitch").FullName;
		public readonly string Program, Home, Netsh, Settings;
		public Process Process;

		public NetSwitchRun(params string[] configs) {
			Program = Path.Combine(temp, "program");
			Home = Path.Combine(temp, "home");
			Netsh = Path.Combine(Home, ".netsh/interface-ip");
			Settings = Path.Combine(Home, ".mono/registry/CurrentUser/software/microsoft/windows/currentversion/internet settings/values.xml");
			Directory.CreateDirectory(Path.GetDirectoryName(Netsh));
			Directory.CreateDirectory(Path.GetDirectoryName(Settings));
			Directory.CreateDirectory(Program);
			foreach (string file in Directory.GetFiles(Path.Combine(Root, "src/bin/Debug/net48")))
				File.Copy(file, Path.Combine(Program, Path.GetFileName(file)));
			foreach (string name in configs)
				Directory.CreateDirectory(Path.Combine(Program, name));
		}

		public void Start(params string[] args) {
			var info = new ProcessStartInfo(Path.Combine(Root, "stubs/start"), args);
			info.Environment["HOME"] = Home;
			info.Environment["NETSWITCH_EXE"] = Path.Combine(Program, "netswitch2.0.exe");
			Process = System.Diagnostics.Process.Start(info);
			if (args.Length == 0) WaitFor("Save current configuration");
		}

		/// <summary>Waits until a window of this exact name is shown and gives its id.</summary>
		public string WaitFor(string name) {
			string id = "";
			Assert.True(Until(() => (id = Find(name)) != ""), "no window " + name);
			return id.Split('\n')[0];
		}

		public bool Shown(string name) {
			return Find(name) != "";
		}

		static string Find(string name) {
			return Xdotool("search", "--onlyvisible", "--name", "^" + name + "$");
		}

		public void Click(string name) {
			Xdotool("mousemove", "--window", WaitFor(name), "5", "5", "click", "1");
		}

		/// <summary>Selects the list's item at this row: the list lies just below its label.</summary>
		public void Select(int row) {
			Xdotool("mousemove", "--window", WaitFor("Saved Configurations"), "10", (23 + 14 * row).ToString(), "click", "1");
		}

		/// <summary>Answers the box that shows this window with Return (OK, or Yes, the default),
		/// the pointer on it: with no window manager, the keyboard may follow the pointer.</summary>
		public void Answer(string window) {
			Xdotool("mousemove", "--window", WaitFor(window), "5", "5", "key", "Return");
			Until(() => !Shown(window));
		}

		/// <summary>Gives a proxy value from Mono's registry file, once the program has written it there.</summary>
		public string Proxy(string name, string expected) {
			string value = null;
			Until(() => {
				// Mono may be writing the file: a read that fails is tried again.
				try {
					value = XDocument.Load(Settings).Root.Elements("value")
						.Where(v => (string)v.Attribute("name") == name).Select(v => v.Value).FirstOrDefault();
				}
				catch (Exception) {
					value = null;
				}
				return value == expected;
			});
			return value;
		}

		public void Type(string text) {
			Xdotool("type", text);
		}

		public bool Exited() {
			return Process.WaitForExit(20000);
		}

		public static bool Until(Func<bool> done) {
			for (int i = 0; i < 100; i++) {
				if (done()) return true;
				Thread.Sleep(200);
			}
			return false;
		}

		static string Xdotool(params string[] args) {
			using var p = System.Diagnostics.Process.Start(new ProcessStartInfo("xdotool", args) { RedirectStandardOutput = true });
			string output = p.StandardOutput.ReadToEnd().Trim();
			p.WaitForExit();
			return output;
		}

		public void Dispose() {
			if (Process != null && !Process.HasExited) Process.Kill(true);
			Process?.WaitForExit();
			Directory.Delete(temp, true);
		}
	}
}
