/*
 * End-to-end tests of saving, loading, desktop shortcuts and command-line starts. Each test seeds
 * or inspects the netsh file, proxy settings, program folder and home folder of a NetSwitchRun.
 * WithHome seeds a saved Home configuration. SaveAs and LoadFirst replay the clicks and answers a
 * user would give. AssertHomeApplied checks the netsh input and the three proxy values after a
 * load.
 */
using System.IO;
using Xunit;

namespace NetSwitch.Tests {
	public class JobTests {
		/// <summary>
		/// Bare \n endings: WithHome stores this line with \r\n amid other lines, yet
		/// AssertHomeApplied expects run.Netsh to hold exactly this text.
		/// </summary>
		const string Static = "set address name=\"Local Area Connection\" source=static addr=192.168.5.10 mask=255.255.255.0\n";
		/// <summary>
		/// ProxyOverride is XML-escaped here; the Save test expects it back as &lt;local&gt;.
		/// </summary>
		const string Proxy = "<values><value name=\"ProxyEnable\" type=\"int\">1</value>"
			+ "<value name=\"ProxyServer\" type=\"string\">proxy:8080</value>"
			+ "<value name=\"ProxyOverride\" type=\"string\">&lt;local&gt;</value></values>";

		/// <summary>A saved configuration "Home": a static address and a proxy, while the machine is on DHCP with none.</summary>
		static NetSwitchRun WithHome() {
			var run = new NetSwitchRun("Home");
			// The leading "# Home" line lets SaveRefusesAnExistingName detect whether the dump was
			// overwritten.
			File.WriteAllText(Path.Combine(run.Program, "Home/netshdump.txt"), "# Home\r\npushd interface ip\r\n" + Static.Replace("\n", "\r\n") + "popd\r\n");
			// Three lines in order: ProxyEnable, ProxyServer, ProxyOverride, the layout the Save
			// test also expects.
			File.WriteAllText(Path.Combine(run.Program, "Home/proxyset.txt"), "1\r\nproxy:8080\r\n<local>\r\n");
			return run;
		}

		static void AssertHomeApplied(NetSwitchRun run) {
			Assert.Equal(Static, File.ReadAllText(run.Netsh));
			Assert.Equal("1", run.Proxy("ProxyEnable", "1"));
			Assert.Equal("proxy:8080", run.Proxy("ProxyServer", "proxy:8080"));
			Assert.Equal("<local>", run.Proxy("ProxyOverride", "<local>"));
		}

		/// <summary>Save current configuration, the name typed in its InputBox, then OK on the message that follows.</summary>
		static void SaveAs(NetSwitchRun run, string name) {
			run.Click("Save current configuration");
			run.WaitFor("New Network Config");
			run.Type(name);
			run.Answer("New Network Config");
			run.Answer("OK");
		}

		/// <summary>Load a saved configuration on the list's first item, then Yes and OK on the messages that follow.</summary>
		static void LoadFirst(NetSwitchRun run) {
			run.Select(0);
			run.Click("Load a saved  configuration");
			run.Answer("Yes");
			run.Answer("OK");
		}

		[Fact]
		public void SaveWritesTheNetshDumpAndTheProxyValues() {
			using var run = new NetSwitchRun();
			File.WriteAllText(run.Netsh, Static);
			File.WriteAllText(run.Settings, Proxy);
			run.Start();
			SaveAs(run, "Office");
			// The saved dump must carry the netsh text after pushd and an empty line.
			Assert.Contains("pushd interface ip\n\n" + Static, File.ReadAllText(Path.Combine(run.Program, "Office/netshdump.txt")));
			Assert.Equal(new[] { "1", "proxy:8080", "<local>" }, File.ReadAllLines(Path.Combine(run.Program, "Office/proxyset.txt")));
		}

		[Fact]
		public void SaveRefusesAnExistingName() {
			using var run = WithHome();
			run.Start();
			SaveAs(run, "Home");
			// An exact compare, \r\n included, shows the refused save left Home untouched.
			Assert.Equal("1\r\nproxy:8080\r\n<local>\r\n", File.ReadAllText(Path.Combine(run.Program, "Home/proxyset.txt")));
			Assert.StartsWith("# Home", File.ReadAllText(Path.Combine(run.Program, "Home/netshdump.txt")));
		}

		[Fact]
		public void LoadAppliesTheSelectedConfiguration() {
			using var run = WithHome();
			run.Start();
			LoadFirst(run);
			AssertHomeApplied(run);
		}

		/// <summary>Saved while ProxyEnable was missing, the configuration's first proxy line is empty.</summary>
		[Fact]
		public void LoadTakesAnEmptyProxyEnableAsOff() {
			using var run = WithHome();
			// ProxyEnable line is empty while run.Settings starts with ProxyEnable 1, so a "0"
			// result proves the empty line was applied as off.
			File.WriteAllText(Path.Combine(run.Program, "Home/proxyset.txt"), "\r\nhome:3128\r\n\r\n");
			File.WriteAllText(run.Settings, Proxy);
			run.Start();
			LoadFirst(run);
			Assert.Equal("home:3128", run.Proxy("ProxyServer", "home:3128"));
			Assert.Equal("0", run.Proxy("ProxyEnable", "0"));
		}

		[Fact]
		public void ShortcutPointsAtTheProgramWithTheQuotedName() {
			using var run = WithHome();
			run.Start();
			// A stale file is placed first, so the test shows the shortcut is overwritten rather
			// than skipped.
			File.WriteAllText(Path.Combine(run.Home, "Desktop/NetSwitch to Home.lnk"), "older");
			run.Select(0);
			run.Click("Create a Desktop Shortcut for selected configuration");
			run.Answer("OK");
			var lines = File.ReadAllLines(Path.Combine(run.Home, "Desktop/NetSwitch to Home.lnk"));
			Assert.Contains("TargetPath=" + run.Program + "\\netswitch2.0.exe", lines);
			Assert.Contains("Arguments=\"Home\"", lines);
		}

		[Fact]
		public void CommandLineAppliesTheNamedConfigurationAndEnds() {
			using var run = WithHome();
			// The name arrives as an argument; the same Yes and OK prompts as a manual load
			// follow, then the program must exit.
			run.Start("Home");
			run.Answer("Yes");
			run.Answer("OK");
			Assert.True(run.Exited());
			AssertHomeApplied(run);
		}

		[Fact]
		public void CommandLineNameWithNoFolderEndsWithNothingApplied() {
			using var run = WithHome();
			run.Start("Nowhere");
			run.Answer("Yes");
			run.Answer("OK");
			Assert.True(run.Exited());
			// With no Nowhere folder, netsh must never receive input.
			Assert.False(File.Exists(run.Netsh));
		}
	}
}
