// Stand-in for the XCodeEditor plugin's XCProject: reads the Xcode project file under a build
// folder, records excludes, and writes the project back on Save.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEditor.XCodeEditor
{
	public class XCProject
	{
		readonly string projectFile;
		readonly string contents;
		internal readonly List<string> excludes = new List<string>();

		public XCProject(string filePath)
		{
			string dir = Directory.GetDirectories(filePath, "*.xcodeproj").First();
			projectFile = Path.Combine(dir, "project.pbxproj");
			contents = File.ReadAllText(projectFile);
		}

		public void AddExcludes(string excludes) { this.excludes.Add(excludes); }
		public void Save() { File.WriteAllText(projectFile, contents); }
	}
}
