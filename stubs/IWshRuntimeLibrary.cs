// Stand-in for Windows Script Host's COM library (IWshRuntimeLibrary), which Mono has not.
// Only what Form1.Button6_Click calls. Save writes the shortcut file as plain Name=value lines,
// not in the binary .lnk format.
using System.IO;

namespace IWshRuntimeLibrary {
	public interface IWshShell_Class {
		object CreateShortcut(string PathLink);
	}

	public class IWshShell_ClassClass : IWshShell_Class {
		public object CreateShortcut(string PathLink) {
			return new IWshShortcut_Class(PathLink);
		}
	}

	public class IWshShortcut_Class {
		private string path;
		public string TargetPath, Arguments, WorkingDirectory, Description, IconLocation;

		internal IWshShortcut_Class(string PathLink) {
			path = PathLink;
		}

		public void Save() {
			File.WriteAllLines(path, new string[] {
				"TargetPath=" + TargetPath,
				"Arguments=" + Arguments,
				"WorkingDirectory=" + WorkingDirectory,
				"Description=" + Description,
				"IconLocation=" + IconLocation });
		}
	}
}
