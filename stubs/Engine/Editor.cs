// Stand-in for the Unity editor's build callbacks (UnityEditor, UnityEditor.Callbacks): the editor
// calls a [PostProcessBuild] method with the build target and the built project's path.
using System;

namespace UnityEditor
{
	public enum BuildTarget { Android, iOS }
}

namespace UnityEditor.Callbacks
{
	[AttributeUsage(AttributeTargets.Method)]
	public class PostProcessBuildAttribute : Attribute { }
}
