/*
 * UI tests that start a NetSwitchRun, click the delete, Help/About and Close buttons, answer the
 * prompts that follow, and check the effect.
 */
using System.IO;
using Xunit;

namespace NetSwitch.Tests {
	public class FormTests {
		[Fact]
		public void DeleteRemovesTheListedConfigurationFolder() {
			// Office is the only configuration this run is given, so list item 0 is the folder
			// that must disappear.
			using var run = new NetSwitchRun("Office");
			run.Start();
			run.Select(0);
			run.Click("Delete selected config");
			run.Answer("Yes");
			Assert.True(NetSwitchRun.Until(() => !Directory.Exists(Path.Combine(run.Program, "Office"))));
		}

		[Fact]
		public void HelpAboutOpensItsDialogAndItCloses() {
			using var run = new NetSwitchRun();
			run.Start();
			run.Click("Help/About");
			run.WaitFor("About NetSwitch");
			run.Click("OK");
			Assert.True(NetSwitchRun.Until(() => !run.Shown("About NetSwitch")));
		}

		[Fact]
		public void CloseEndsTheProgram() {
			using var run = new NetSwitchRun();
			run.Start();
			run.Click("Close");
			Assert.True(run.Exited());
		}
	}
}
