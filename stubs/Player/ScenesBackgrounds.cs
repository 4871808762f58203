// The 15 background prefabs that BGManager loads through Resources, registered at their
// UserBackgrounds paths with the components and children their code reads, and their thumbnails.
// Each sits at z 500, behind the menus' colliders; graphics are sprite-less parts sized by scale.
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
			string id = file.Substring(file.IndexOf('/') + 1);
			GameObject bg = Obj(id);
			bg.transform.localPosition = new Vector3(0, 0, 500);
			// Unity's Sprite has no public constructor, so sprites there come from imported assets
			// or Sprite.Create; the stub's Sprite is built directly here. It is named after the
			// background id, which Device.Look prints in brackets.
			Add<SpriteRenderer>(bg).sprite = new Sprite { name = id };
			BuildBackground(id, bg);
			// Unity's Resources.Load finds assets in the project's Resources folders. Here the
			// built tree is stored in Resources.registry instead, so a later load must ask for
			// exactly "UserBackgrounds/" plus the file path.
			Resources.registry["UserBackgrounds/" + file] = Prefab(bg);
			Resources.registry["UserBackgrounds/" + file + "_thumb"] = new Sprite { name = id + "_thumb", size = new Vector2(120, 180) };
		}
	}

	/// <summary>A graphic without art: a sprite renderer whose bounds are w by h.</summary>
	static SpriteRenderer Part(string name, GameObject parent, float x, float y, float w, float h)
	{
		SpriteRenderer r = Obj<SpriteRenderer>(name, parent, x, y);
		r.transform.localScale = new Vector3(w, h, 1);
		return r;
	}

	static CitySilhouettesMover CityLayer(string name, GameObject bg, float y, float speed)
	{
		CitySilhouettesMover m = Obj<CitySilhouettesMover>(name, bg, 0, y);
		m.xSpeed = speed;
		m.graphicA = Part("CityA", m.gameObject, 0, 0, 768, 300);
		m.graphicB = Part("CityB", m.gameObject, 768, 0, 768, 300);
		return m;
	}

	static GameObject Star(GameObject parent)
	{
		SpriteRenderer s = Part("Star", parent, 0, 0, 4, 4);
		Add<TwinkleStarOptimized>(s.gameObject).mySprite = s;
		Add<FadeFlasher>(s.gameObject);
		return s.gameObject;
	}

	static ParticleSystem Particles(string name, GameObject bg)
	{
		ParticleSystem p = Obj<ParticleSystem>(name, bg, 0, -400);
		p.emissionRate = 40;
		return p;
	}

	static void BuildBackground(string id, GameObject bg)
	{
		switch (id)
		{
			case "city_silhouettes_day":
			case "city_silhouettes_night":
				CItySilhouettesMain city = Add<CItySilhouettesMain>(bg);
				city.backgroundCity = CityLayer("BackCity", bg, -200, -25);
				city.foregroundCity = CityLayer("FrontCity", bg, -300, -60);
				if (id.EndsWith("day")) city.flareType = CitySilhouettesFlareType.FlareSpeed;
				else for (int i = 0; i < 4; i++) Add<RotatorAdvanced>(Part("FlareStar", bg, -240 + 160 * i, 350, 60, 60).gameObject).rotateZCycleSecs = 3;
				break;
			case "tree_bokeh":
				Add<BokehBG>(bg);
				for (int i = 0; i < 6; i++) Add<Bobber>(Part("Bokeh", bg, -250 + 100 * i, 300 - 120 * i, 90, 90).gameObject).timeOffset = i;
				break;
			case "cloud_rays_day":
				RotatorAdvanced rays = Add<RotatorAdvanced>(Part("Rays", bg, 0, 200, 1400, 1400).gameObject);
				rays.rotateZCycleSecs = 60;
				Add<CloudRaysManager>(bg).cloudRotator = rays;
				break;
			case "starry_mountain_dynamic":
				StarryMountainDynamic sm = Add<StarryMountainDynamic>(bg);
				sm.starTemplate = Star(bg);
				sm.numStars = 40;
				sm.meteorTemplate = Add<StarryMountainMeteor>(Part("Meteor", bg, -300, 500, 40, 4).gameObject).gameObject;
				break;
			case "rainfall":
				Add<BGRainfall>(bg).flashGraphic = Part("Lightning", bg, 0, 0, 640, 1136);
				break;
			case "blossoms":
				Add<BlossomsBGManager>(bg).flareParticles = Particles("Petals", bg);
				break;
			case "disco_tiles_blue":
				disco_tiles_engine_multi disco = Add<disco_tiles_engine_multi>(bg);
				disco.gridHolder = Obj("Grid", bg).transform;
				disco.tilePrefab = Add<BGColorGridWanderTileMulti>(Prefab(Part("DiscoTile", null, 0, 0, 100, 100).gameObject));
				disco.colorOptions = new[] { new Color(0, 0.2f, 1), new Color(0, 0.6f, 1), new Color(0.3f, 0, 1) };
				disco.colCount = 6;
				disco.rowCount = 11;
				break;
			case "space_planet":
				SpacePlanet space = Add<SpacePlanet>(bg);
				space.starParent = Obj("Stars", bg);
				space.starTemplate = Star(space.starParent);
				space.numStars = 40;
				space.flareHolder = Obj("FlareHolder", bg, 0, 100);
				space.flareGraphic = Part("PlanetFlare", space.flareHolder, 0, 200, 200, 600);
				break;
			case "sumo_laugh":
				Add<SumoLaughBGManager>(bg).heartStreamer = Particles("Hearts", bg);
				break;
			case "greenscreen":
				BGColorGrid grid = Add<BGColorGrid>(bg);
				grid.tilePrefab = Prefab(Part("GridTile", null, 0, 0, 100, 100).gameObject);
				grid.colCount = 6;
				grid.rowCount = 11;
				grid.colorMinG = 0.6f;
				grid.colorMaxG = 0.9f;
				grid.colorMaxR = grid.colorMaxB = 0.2f;
				break;
			case "robo_girl":
				Add<RoboGirlBGManager>(bg).heartStreamer = Particles("Hearts", bg);
				disco_tiles_engine red = Add<disco_tiles_engine>(bg);
				red.gridHolder = Obj("Grid", bg).transform;
				red.tilePrefab = Prefab(Part("RedTile", null, 0, 0, 100, 100).gameObject);
				Add<BGColorGridWanderTile>(red.tilePrefab).useSprite = true;
				red.colCount = 6;
				red.rowCount = 11;
				break;
			case "shibuya_classic":
				Add<ShibuyaClassicBGManager>(bg).heartStreamer = Particles("Hearts", bg);
				Add<BGColorSlide>(bg).bgTile = Part("SlideTile", bg, 0, 0, 1, 1).gameObject;
				Add<BGColorCycle>(bg).tile = Part("Backdrop", bg, 0, 0, 640, 1136).gameObject;
				break;
			case "starry_eyes":
				StarryEyesBGController eyes = Add<StarryEyesBGController>(bg);
				eyes.eyelidA = Part("EyelidA", bg, -120, 100, 160, 80);
				eyes.eyelidB = Part("EyelidB", bg, 120, 100, 160, 80);
				Add<BGStarField>(bg).bgTile = Part("StarTile", bg, 0, 0, 1, 1).gameObject;
				break;
			case "cute_panda":
				Add<PandaRoll>(bg).myGraphic = Part("Panda", bg, 0, -100, 300, 300);
				BGStamps stamps = Add<BGStamps>(bg);
				stamps.stamps = new GameObject[4];
				for (int i = 0; i < 4; i++) stamps.stamps[i] = Part("Stamp", bg, -240 + 160 * i, 400, 120, 120).gameObject;
				stamps.colorMaxR = stamps.colorMaxG = stamps.colorMaxB = 1;
				break;
		}
	}
}
