/*
 * After an iOS build only, edits the generated Xcode project. First an XCProject pass adds an
 * exclude for the Unity path and saves, then project.pbxproj is rewritten as plain text.
 */
using UnityEngine;
using UnityEditor;
using System.IO;
using System.Text.RegularExpressions;
using UnityEditor.Callbacks;
using UnityEditor.XCodeEditor;

public class JSPostprocessBuild : MonoBehaviour
{
    [PostProcessBuild]
	public static void OnPostprocessBuild( BuildTarget target, string path )
	{
		if (target != BuildTarget.iOS)
			return;
		
		// Create a new project object from the build path
		XCProject project = new XCProject( path );
		
		project.AddExcludes( Path.DirectorySeparatorChar + "Unity" );
		
		project.Save();
        UpdateProjectAttributesForAbstractBridge(path);
	}

    static void UpdateProjectAttributesForAbstractBridge(string path)
    {
        // Regex.Replace expands every empty projectDirPath entry with a projectRoot entry and a
        // TargetAttributes block. A file without that entry is written back unchanged.
        string projPath = path + "/Unity-iPhone.xcodeproj/project.pbxproj";
        string file = File.ReadAllText(projPath);
        Regex projectAttributesRegex = new Regex(@"projectDirPath = """";");
        string result = projectAttributesRegex.Replace(file, "projectDirPath = \"\";\n\t\t\tprojectRoot = \"\";\n\t\t\tTargetAttributes = {\n\t\t\t\t5623C57217FDCB0800090B9E = {\n\t\t\t\t\tCreatedOnToolsVersion = 6.1.1;\n\t\t\t\t};\n\t\t\t};");
        File.WriteAllText(projPath, result);
    }
}
