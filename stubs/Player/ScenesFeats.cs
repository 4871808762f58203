// The feats and ranks screens, reached from "Menu Main": "Menu Achievements" (the current rank and
// its feats, a page a rank, the records) and "Menu Stats" (the best totals and the leaderboards).
using UnityEngine;

public static partial class Scenes
{
	static void RegisterFeats()
	{
		Host.RegisterScene("Menu Achievements", BuildAchievements);
		Host.RegisterScene("Menu Stats", BuildStats);
	}

	/// <summary>A check box's two sprites: empty and checked.</summary>
	static exSprite[] CheckBoxSprites(GameObject box) { return new[] { Obj<exSprite>("Empty", box), Obj<exSprite>("Checked", box) }; }

	static void BuildAchievements()
	{
		Camera0();
		Button("Back", null, -220, 500, level: "Menu Main");
		// the current rank: badge, name, heading, and its feats with their check boxes
		Add<SpriteRenderer>(Obj<RankImageOrTextCurrent>("RankImage", null, -200, 390).gameObject);
		Add<RankImageOrTextCurrent>(Text("RankName", null, 60, 370).gameObject);
		FeatDisplay heading = Obj<FeatDisplay>("FeatDisplay");
		heading.levelLabel = Obj<exSpriteFont>("RankLevel", null, 60, 420);
		heading.featLabels = new FeatLabel[0];
		FeatDisplayB current = Obj<FeatDisplayB>("CurrentFeats");
		current.normalLevelElements = Obj("FeatRows", current.gameObject);
		current.featLabels = new TextMesh[3];
		current.featCheckBoxes = new CheckBoxB[3];
		for (int i = 0; i < 3; i++)
		{
			current.featLabels[i] = Text("Feat" + (i + 1), current.normalLevelElements, 20, 290 - 50 * i);
			CheckBoxB box = current.featCheckBoxes[i] = Obj<CheckBoxB>("Check" + (i + 1), current.normalLevelElements, -260, 290 - 50 * i);
			exSprite[] s = CheckBoxSprites(box.gameObject);
			box.emptySprite = s[0].gameObject;
			box.fullSprite = s[1].gameObject;
		}

		// a page a rank with its feats, locked ranks show a lock; it opens at the last unlocked rank
		PageTiles pages = Obj<PageTiles>("RankPages");
		pages.snapToLast = true;
		pages.tileHolder = Obj("Tiles", pages.gameObject);
		pages.bPrev = Button("Prev", pages.gameObject, -220, -90, "PrevPage", pages.gameObject, w: 120);
		pages.bNext = Button("Next", pages.gameObject, 220, -90, "NextPage", pages.gameObject, w: 120);
		pages.tiles = new GameObject[16];
		for (int n = 1; n <= 16; n++)
		{
			FeatPage page = Obj<FeatPage>("Rank " + n, pages.tileHolder);
			pages.tiles[n - 1] = page.gameObject;
			page.featLevel = n;
			page.label = Obj<exSpriteFont>("RankNumber", page.gameObject, -260, 160);
			RankImageEnabled icon = Obj<RankImageEnabled>("RankIcon", page.gameObject, -180, 160);
			icon.myFeatLevel = n;
			Add<SpriteRenderer>(icon.gameObject);
			RankImageOnOff badge = Obj<RankImageOnOff>("RankBadge", page.gameObject, 180, 160);
			badge.myFeatLevel = n;
			Add<SpriteRenderer>(badge.gameObject).sprite = (Sprite)Resources.Load("RankImages/rank_" + n + "_big", typeof(Sprite));
			page.prefLock = Add<PrefLock>(page.gameObject);
			page.prefLock.prefNameBool = "FeatArcadeLevel" + n;
			page.prefLock.lockObjects = new[] { Obj<exSprite>("Lock", page.gameObject, 0, 60).gameObject };
			page.prefLock.unlockObjects = new[] { Obj("Feats", page.gameObject) };
			page.featLabels = new FeatLabel[n < 16 ? 3 : 1];
			for (int i = 0; i < page.featLabels.Length; i++)
			{
				FeatLabel feat = page.featLabels[i] = Obj<FeatLabel>("Feat" + (i + 1), page.prefLock.unlockObjects[0], 20, 80 - 50 * i);
				feat.label = Add<exSpriteFont>(feat.gameObject);
				feat.checkBox = Obj<CheckBox>("Check", feat.gameObject, -280, 0);
				exSprite[] s = CheckBoxSprites(feat.checkBox.gameObject);
				feat.checkBox.emptySprite = s[0];
				feat.checkBox.fullSprite = s[1];
			}
		}

		// the records: top scores, best totals, games played, and the best score and stars a speed
		AchievementPageManager records = Obj<AchievementPageManager>("Records");
		records.hiScoresLabel = Text("HiScores", records.gameObject, -160, -440);
		records.featRecordsLabel = Text("FeatRecords", records.gameObject, 140, -440);
		PrefLabel played = Obj<PrefLabel>("GamesPlayed", records.gameObject, 0, -540);
		played.spriteText = Add<exSpriteFont>(played.gameObject);
		played.prefName = "totalGamesPlayedCount";
		played.prefix = "Games played: ";
		string[] speeds = { "Slow", "Normal", "Adept", "Fury", "Reflex", "Machine", "Gentle Rain" };
		for (int i = 0; i < speeds.Length; i++)
		{
			string suffix = speeds[i].Replace(" ", "");
			GameObject row = Text(suffix, null, -200, -160 - 34 * i, speeds[i]).gameObject;
			if (i > 0) Add<PrefHide>(row).prefNames = new[] { "unlock_speed_" + (i + 1) };
			PrefText best = Obj<PrefText>("Best", row, 200, 0);
			Add<TextMesh>(best.gameObject);
			best.prefNameInt = "BestArcadeScore" + suffix;
			StarSet stars = Obj<StarSet>("Stars", row, 320, 0);
			Add<PrefStars>(stars.gameObject).prefNameFloat = "BestArcadeStarScore" + suffix;
			stars.star1 = RecordStar(stars.gameObject, 0);
			stars.star2 = RecordStar(stars.gameObject, 30);
			stars.star3 = RecordStar(stars.gameObject, 60);
		}
	}

	static Star RecordStar(GameObject parent, float x)
	{
		Star star = Obj<Star>("Star", parent, x, 0);
		star.emptySprite = Obj<exSprite>("StarEmpty", star.gameObject);
		star.halfSprite = Obj<exSprite>("StarHalf", star.gameObject);
		star.fullSprite = Obj<exSprite>("StarFull", star.gameObject);
		return star;
	}

	static void BuildStats()
	{
		Camera0();
		Button("Back", null, -220, 500, level: "Menu Main");
		Obj<LeaderboardsManager>("LeaderboardsManager").statsLabel = Obj<exSpriteFont>("Stats", null, 0, 200);
		Button("Leaderboards", null, 0, -300, w: 300).showLeaderboards = true;
	}
}
