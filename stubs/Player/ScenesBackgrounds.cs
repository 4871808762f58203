// The 15 background prefabs that BGManager loads through Resources, registered at their
// UserBackgrounds paths.
using System;
using UnityEngine;

public static partial class Scenes
{
	static readonly string[] backgroundFiles = {
		"city_silhouettes/city_silhouettes_day", "city_silhouettes/city_silhouettes_night", "tree_bokeh/tree_bokeh",
		"cloud_rays_day/cloud_rays_day", "starry_mountain_dynamic/starry_mountain_dynamic", "rainfall/rainfall",
		"blossoms/blossoms", "disco_tiles_blue/disco_tiles_blue", "space_planet/space_planet", "sumo_laugh/sumo_laugh",
		"greenscreen/greenscreen", "robo_girl/robo_girl", "shibuya_classic/shibuya_classic", "starry_eyes/starry_eyes",
		"cute_panda/cute_panda" };

	static void RegisterBackgrounds()
	{
		foreach (string file in backgroundFiles)
		{
			GameObject bg = Prefab(Obj(file.Substring(file.IndexOf('/') + 1)));
			Resources.registry["UserBackgrounds/" + file] = bg;
		}
	}
}
