using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test gets from Play a restarted engine, cleared preferences, random seed 7 and a captured
/// log; a logged exception fails the test when Play is disposed.
/// </summary>
public class GameTests : Play
{
    [Fact]
    public void Loading_fills_the_bar_shows_a_tip_and_loads_the_game_after_8_5_seconds()
    {
        Engine.LoadScene(0);
        string[] tips = Object("Loading").GetComponent<LoadingScript>().loadingRandomText;
        // Half the bar after 3 seconds means it fills over 6; the text at that moment must be one
        // of the script's own tips.
        Wait(3);
        Assert.Equal(0.5f, Get<Image>("LoadingTimer").fillAmount, 2);
        Assert.Contains(TextOf("LoadingText"), tips);
        Wait(3.2f);
        Assert.Equal("LOADING COMPLETE", TextOf("LoadingText"));
        // At 8.4 seconds the loading scene is still current and at 8.6 the game scene is loaded,
        // which pins the switch between them.
        Wait(2.2f);
        Assert.Equal(0, Engine.LoadedScene);
        Wait(0.2f);
        Assert.Equal(1, Engine.LoadedScene);
    }

    [Fact]
    public void Every_loading_tip_can_show()
    {
        var shown = new HashSet<string>();
        // Forty seeds, each reseeding Random before the scene loads, so each run may draw a
        // different tip, read 2.1 seconds in.
        for (int seed = 0; seed < 40; seed++)
        {
            UnityEngine.Random.InitState(seed);
            Engine.LoadScene(0);
            Wait(2.1f);
            shown.Add(TextOf("LoadingText"));
        }
        // A sorted list is compared with a set, so the list must hold no duplicate tip and every
        // tip must show up within these forty seeds.
        Assert.Equal(Object("Loading").GetComponent<LoadingScript>().loadingRandomText.OrderBy(t => t), shown.OrderBy(t => t));
    }

    [Fact]
    public void Play_hides_the_menu_shows_pause_lets_the_player_steer_and_things_keep_falling()
    {
        Engine.LoadScene(1);
        Wait(0.6f);
        // Before Play is pressed, holding left for 0.2 seconds must leave the player at x 0.
        Engine.Press(Find("LeftButton"));
        Wait(0.2f);
        Assert.Equal(0, PlayerAt.x, 2);
        Engine.Release(Find("LeftButton"));
        Assert.True(Click("PlayButton"));
        Assert.Null(Find("PlayButton"));
        Assert.Null(Find("ShopButton"));
        Assert.NotNull(Find("PauseButton"));
        // One frame after Play, exactly one thing tagged toDestroy exists, at the x of the third
        // spawn point.
        Engine.Frame();
        GameObject first = Assert.Single(GameObject.FindGameObjectsWithTag("toDestroy"));
        Assert.Equal(Object("Spawner").GetComponent<SpawnScript>().spawnPoints[2].position.x, first.transform.position.x);
        var seen = new HashSet<GameObject>();
        for (int frame = 0; frame < 240; frame++)
        {
            Engine.Frame();
            // Names starting with Particle are left out, so trail particles do not count toward
            // the four distinct spawns.
            seen.UnionWith(GameObject.FindGameObjectsWithTag("toDestroy").Where(o => !o.name.StartsWith("Particle")));
        }
        Assert.True(seen.Count >= 4);
        // Steering now works: 0.2 seconds of left takes the player past x -4.
        Engine.Press(Find("LeftButton"));
        Wait(0.2f);
        Assert.True(PlayerAt.x < -4);
    }

    [Fact]
    public void Steering_drifts_in_hard_mode_stops_in_easy_refuses_the_other_side_and_wraps()
    {
        StartGame();
        // Right is held first. Pressing left on top of it is refused, so after 0.4 seconds the
        // player is still moving right, between x 8 and 10.
        Engine.Press(Find("RightButton"));
        Wait(0.2f);
        Engine.Press(Find("LeftButton"));
        Wait(0.2f);
        float x = PlayerAt.x;
        Assert.InRange(x, 8, 10);
        Engine.Release(Find("LeftButton"));
        Engine.Release(Find("RightButton"));
        // With both released, hard mode keeps drifting: about 5 more units in 0.2 seconds, checked
        // to the nearest whole unit.
        Wait(0.2f);
        Assert.Equal(x + 5, PlayerAt.x, 0);
        Wait(0.5f);
        // Drifting on at that rate for half a second would pass x 25, so landing between -21 and
        // -10 shows the player left one edge and came back at the other.
        Assert.InRange(PlayerAt.x, -21, -10);
        // This switches to easy mode mid-game. There, a released button stops the player, so x
        // holds to two decimals over 0.3 seconds.
        Click("DifficultyButton");
        Engine.Press(Find("LeftButton"));
        Wait(0.2f);
        Engine.Release(Find("LeftButton"));
        Engine.Frame();
        x = PlayerAt.x;
        Wait(0.3f);
        Assert.Equal(x, PlayerAt.x, 2);
    }

    [Fact]
    public void Obstacles_fall_and_are_removed_below_the_screen()
    {
        StartGame();
        // Dropped at y 30, it is expected at y 15 half a second later, to the nearest unit.
        GameObject duck = Drop("Duck", 15, 30);
        Wait(0.5f);
        Assert.Equal(15, duck.transform.position.y, 0);
        // It is still present 2 seconds after the drop and gone at 2.3, with no Duck-tagged object
        // left, so it is removed within that window.
        Wait(1.5f);
        Assert.NotNull(GameObject.Find("Duck(Clone)"));
        Wait(0.3f);
        Assert.Null(GameObject.Find("Duck(Clone)"));
        Assert.Empty(GameObject.FindGameObjectsWithTag("Duck"));
    }

    [Fact]
    public void Each_thing_falling_past_the_counter_scores_one()
    {
        StartGame();
        // The drops at x 15 and -15 keep both clear of the player at x 0, so neither hits and each
        // adds one as it falls past.
        Drop("Duck", 15, 0);
        Drop("Anvil", -15, 0);
        Wait(1);
        Assert.Equal("2", TextOf("Score"));
    }

    [Fact]
    public void Nothing_scores_once_the_player_is_hit()
    {
        StartGame();
        // The hit comes first. The duck dropped at y -5 falls past within 0.5 seconds, yet the
        // static counter must stay 0.
        DropOnPlayer("Anvil");
        Wait(0.1f);
        Drop("Duck", 15, -5);
        Wait(0.5f);
        Assert.Equal(0, CounterScript.counter);
    }

    [Fact]
    public void A_shield_absorbs_exactly_one_hazard_then_fades()
    {
        StartGame();
        DropOnPlayer("Shield");
        Wait(0.2f);
        Assert.True(Player.playerShield.activeSelf);
        Assert.True(Get<Image>("ShieldIcon").enabled);
        // The shield is still active just after the anvil's hit and the player lives. The next
        // hazard, an alien, kills, and the shield and its icon are gone 0.6 seconds later.
        DropOnPlayer("Anvil");
        Wait(0.2f);
        Assert.True(PlayerScript.alive);
        Assert.True(Player.playerShield.activeSelf);
        DropOnPlayer("Alien");
        Wait(0.2f);
        Assert.False(PlayerScript.alive);
        Wait(0.6f);
        Assert.False(Player.playerShield.activeSelf);
        Assert.False(Get<Image>("ShieldIcon").enabled);
    }

    [Fact]
    public void A_multiplier_scores_2_each_for_5_seconds_while_its_image_drains()
    {
        StartGame();
        // Counting from the pickup, the duck scores 2. At 2.5 seconds the cooldown image is half
        // drained, to one decimal, so it empties over about 5 seconds. It is still on at 4.7 and
        // off at 5.1, after which a duck adds just 1, for 3.
        DropOnPlayer("ScoreMultiplier");
        Wait(0.1f);
        Drop("Duck", 15, 0);
        Wait(0.6f);
        Assert.Equal("2", TextOf("Score"));
        Wait(1.8f);
        Assert.Equal(0.5f, Get<Image>("ScoreCooldown").fillAmount, 1);
        Wait(2.2f);
        Assert.True(Get<Image>("ScoreCooldown").enabled);
        Wait(0.4f);
        Assert.False(Get<Image>("ScoreCooldown").enabled);
        Drop("Duck", 15, 0);
        Wait(0.6f);
        Assert.Equal("3", TextOf("Score"));
    }

    [Fact]
    public void Bought_upgrades_make_the_multiplier_3_and_longer_matched_by_name()
    {
        // Upgrade keys are Upgrade followed by the item's name. With only the 9-second key, the
        // multiplier scores 3 but still ends between 6.7 and 7.2 seconds after pickup. Once the
        // 7-second key is saved too, a new game reads multiplierTime 9.
        PlayerPrefs.SetInt("UpgradeX3 MULTIPLIER", 1);
        PlayerPrefs.SetInt("Upgrade9 SECONDS MULTIPLIER", 1);
        StartGame();
        Assert.Equal("X3", Get<Image>("ScoreCooldown").sprite.name);
        DropOnPlayer("ScoreMultiplier");
        Wait(0.1f);
        Drop("Duck", 15, 0);
        Wait(0.6f);
        Assert.Equal("3", TextOf("Score"));
        Wait(6);
        Assert.True(Get<Image>("ScoreCooldown").enabled);
        Wait(0.5f);
        Assert.False(Get<Image>("ScoreCooldown").enabled);
        PlayerPrefs.SetInt("Upgrade7 SECONDS MULTIPLIER", 1);
        StartGame();
        Assert.Equal(9, Player.multiplierTime);
    }

    [Fact]
    public void Game_over_in_hard_mode_adds_half_saves_the_best_and_reports_it()
    {
        StartGame();
        // 37 ducks at y -5 fall past at once, for 37. Hard mode then adds half, rounded up: 18.5
        // gives 19, shown as 37 + 19. Then 1.7 seconds later the total 56 is shown, stored as best
        // and total, and reported.
        for (int i = 0; i < 37; i++)
            Drop("Duck", 15, -5);
        Wait(0.3f);
        Assert.Equal("37", TextOf("Score"));
        DropOnPlayer("Duck");
        Wait(0.2f);
        Assert.Equal("37 + 19", TextOf("Score"));
        Wait(1.7f);
        Assert.Equal("56", TextOf("Score"));
        Assert.Equal("56", TextOf("BestScore"));
        Assert.Equal(56, PlayerPrefs.GetInt("HighScore"));
        Assert.Equal(56, PlayerPrefs.GetInt("TotalScore"));
        // A click on Play does nothing 1.9 seconds after the hit; the shop button is back 0.8
        // seconds later.
        Assert.False(Click("PlayButton"));
        Wait(0.8f);
        Assert.NotNull(Find("ShopButton"));
        string reported = Reported();
        foreach (string achievement in new[] { "DuckSmash", "Beast", "ReachingGround", "Unlucky" })
            Assert.Contains(achievement + ": 100%", reported);
        // GetAHundredPoints stays unreported at 56, while the leaderboard named best-scores holds
        // 56.
        Assert.DoesNotContain("GetAHundredPoints", reported);
        Assert.Contains("best-scores: best 56", reported);
        Assert.True(Click("PlayButton"));
    }

    [Fact]
    public void Easy_mode_keeps_the_score_and_a_lower_run_keeps_the_best_but_adds_to_the_total()
    {
        // Difficulty 0 is easy, so the score stays 37 with nothing added. The second run scores 1,
        // so the best stays 37 while TotalScore becomes 37 + 1 = 38.
        PlayerPrefs.SetInt("Difficulty", 0);
        StartGame();
        for (int i = 0; i < 37; i++)
            Drop("Duck", 15, -5);
        Wait(0.3f);
        DropOnPlayer("Duck");
        Wait(2.6f);
        Assert.Equal("37", TextOf("Score"));
        Assert.True(Click("PlayButton"));
        Drop("Duck", 15, -5);
        Wait(0.3f);
        DropOnPlayer("Duck");
        Wait(2.6f);
        Assert.Equal("37", TextOf("BestScore"));
        Assert.Equal(38, PlayerPrefs.GetInt("TotalScore"));
    }

    [Fact]
    public void Score_achievements_follow_their_thresholds()
    {
        Engine.LoadScene(1);
        Wait(0.1f);
        // Each achievement: a score just short of it, then the score that reaches it.
        foreach ((string achievement, int shortOf, int reaches) in new[] { ("DeadBeforeTenPoints", 10, 9),
            ("GetAHundredPoints", 99, 100), ("GreatBegining", 250, 251), ("Jackpot", 776, 777),
            ("GetAThousandPoints", 999, 1000), ("GetTwoThousandPoint", 1999, 2000), ("GetFiveThousandPoints", 4999, 5000) })
        {
            // Reported shows everything reported so far in this test, and the stub keeps it, so
            // the list runs in rising score order and no earlier call may reach a later
            // achievement. DeadBeforeTenPoints is the reverse: 9 gives it and 10 does not.
            Player.Achievements(shortOf, 0);
            Assert.DoesNotContain(achievement, Reported());
            Player.Achievements(reaches, 0);
            Assert.Contains(achievement, Reported());
        }
    }

    [Fact]
    public void An_interstitial_follows_8_games_or_a_run_above_120_and_the_count_starts_over()
    {
        StartGame();
        // Each of eight games ends with a duck on the player. The log is cumulative, so the ad
        // text must be absent after games 1 to 7 and present after the 8th, which resets
        // gamesPlayed to 0.
        for (int game = 1; game <= 8; game++)
        {
            if (game > 1)
                Assert.True(Click("PlayButton"));
            DropOnPlayer("Duck");
            Wait(2.6f);
            Assert.Equal(game == 8, Log.ToString().Contains("Interstitial ad"));
        }
        Assert.Equal(0, Player.gamesPlayed);
        Assert.True(Click("PlayButton"));
        for (int i = 0; i < 81; i++)
            Drop("Duck", 15, -5);
        Wait(0.3f);
        DropOnPlayer("Anvil");
        Wait(2.6f);
        Assert.Equal(2, Regex.Matches(Log.ToString(), "Interstitial ad").Count);
    }

    [Fact]
    public void Pause_stops_the_world_and_resuming_counts_down_3_2_1_for_3_4_seconds()
    {
        StartGame();
        GameObject duck = Drop("Duck", 15, 30);
        Wait(0.1f);
        // Paused 0.1 seconds after the drop, 2 seconds of held left move neither the duck, to one
        // decimal, nor the player.
        Assert.True(Click("PauseButton"));
        float y = duck.transform.position.y;
        Engine.Press(Find("LeftButton"));
        Wait(2);
        Engine.Release(Find("LeftButton"));
        Assert.Equal(y, duck.transform.position.y, 1);
        Assert.Equal(0, PlayerAt.x, 2);
        Assert.True(Get<Image>("PauseText").enabled);
        // Resuming hides the pause button and shows 3, 2 and 1 for a second each, then GO. Pause
        // is still set at GO and clear 0.4 seconds later, so play resumes between 3.1 and 3.5
        // seconds after the click, with timeScale back at 1.
        Assert.True(Click("PauseButton"));
        Assert.Null(Find("PauseButton"));
        Wait(0.1f);
        foreach (string number in new[] { "3", "2", "1", "GO" })
        {
            Assert.Equal(number, Get<Image>("ResumeCountdown").sprite.name);
            Wait(number == "GO" ? 0 : 1);
        }
        Assert.True(PlayerScript.pause);
        Wait(0.4f);
        Assert.False(PlayerScript.pause);
        Assert.Equal(1, Time.timeScale);
        Assert.NotNull(Find("PauseButton"));
        Wait(0.5f);
        // Once play resumes, the duck falls more than 10 units in half a second.
        Assert.True(duck.transform.position.y < y - 10);
    }

    [Fact]
    public void Difficulty_switches_easy_and_hard_saves_it_and_shows_the_dialog_until_ok()
    {
        Engine.LoadScene(1);
        Wait(0.1f);
        // No Difficulty key is saved at first and the button shows HARD, so hard is the default.
        Assert.Equal("HARD", Get<Image>("DifficultyButton").sprite.name);
        Assert.True(Click("DifficultyButton"));
        Assert.Equal("EASY", Get<Image>("DifficultyButton").sprite.name);
        Assert.Equal(0, PlayerPrefs.GetInt("Difficulty"));
        Assert.Equal("EASY MODE", TextOf("DialogPanel/Title"));
        Assert.NotNull(Find("EasyMarker"));
        // Easy mode sets the static spawner offset to 0.3. Switching back is checked only by
        // sprite, saved value, title and marker.
        Assert.Equal(0.3f, PlayerScript.spawnerTimeOffset);
        Assert.True(Click("OkButton"));
        Assert.Null(Find("DialogPanel"));
        Assert.True(Click("DifficultyButton"));
        Assert.Equal("HARD", Get<Image>("DifficultyButton").sprite.name);
        Assert.Equal(1, PlayerPrefs.GetInt("Difficulty"));
        Assert.Equal("HARD MODE", TextOf("DialogPanel/Title"));
        Assert.Null(Find("EasyMarker"));
    }

    [Fact]
    public void Settings_are_saved_on_close_and_restored_on_the_next_load()
    {
        Engine.LoadScene(1);
        Wait(0.1f);
        Assert.True(Click("SettingsButton"));
        // Opening settings hides the player's Body renderer; closing settings shows it again.
        Assert.False(Object("Body").GetComponent<SpriteRenderer>().enabled);
        Assert.True(Click("AutomaticBackgroundToggle"));
        // With automatic backgrounds off, the selection starts at the first sky, so left is
        // disabled. Two steps right reach CLOUDY SKY and a third is refused, for three built-in
        // skies.
        Assert.False(Get<Button>("LeftArrow").interactable);
        Assert.True(Click("RightArrow"));
        Assert.True(Click("RightArrow"));
        Assert.False(Click("RightArrow"));
        Assert.Equal("CLOUDY SKY", Get<Image>("BackgroundPreview").sprite.name);
        Assert.True(Click("ParticlesToggle"));
        Assert.True(Click("MusicToggle"));
        Assert.False(Object("Main Camera").GetComponent<AudioSource>().enabled);
        Assert.True(Click("CloseSettingsButton"));
        Assert.True(Object("Body").GetComponent<SpriteRenderer>().enabled);
        // The statics are set back to true before reloading, so the checks below pass only if the
        // scene restores them from saved preferences.
        UIManager.automaticBackground = UIManager.showParticles = true;
        Engine.LoadScene(1);
        Wait(0.1f);
        Assert.False(Object("AutomaticBackgroundToggle").GetComponent<Toggle>().isOn);
        Assert.False(Object("ParticlesToggle").GetComponent<Toggle>().isOn);
        Assert.False(UIManager.showParticles);
        Assert.False(Object("Main Camera").GetComponent<AudioSource>().enabled);
        Assert.StartsWith("CLOUDY SKY", Object("Sky").GetComponent<Renderer>().sharedMaterial.name);
    }

    [Fact]
    public void Owned_shop_skies_join_the_list_and_a_game_over_fades_to_another_or_the_chosen_sky()
    {
        // An owned shop sky is saved as Background followed by its name.
        PlayerPrefs.SetInt("BackgroundSPACE SKY", 1);
        // A fourth built-in sky, given as the inspector would, before the scene wakes.
        Engine.RegisterScene(1, () =>
        {
            Scenes.Game();
            SkyScript built = Object("Sky").GetComponent<SkyScript>();
            built.skyMaterials = built.skyMaterials.Append(new Material { name = "NIGHT SKY" }).ToArray();
            built.skyOneSprites = built.skyOneSprites.Append(new Sprite { name = "NIGHT SKY" }).ToArray();
        });
        StartGame();
        SkyScript sky = Object("Sky").GetComponent<SkyScript>();
        Renderer renderer = Object("Sky").GetComponent<Renderer>();
        AudioSource music = Object("Main Camera").GetComponent<AudioSource>();
        // Four built-in skies plus the owned one make 5, built-ins first. m?.name turns a missing
        // entry into null, so it fails the comparison instead of throwing.
        Assert.Equal(5, SkyScript.numberOfBackgrounds);
        Assert.Equal(new[] { "DAY SKY", "DUSK SKY", "CLOUDY SKY", "NIGHT SKY", "SPACE SKY" }, sky.newSkyMaterials.Select(m => m?.name));
        Assert.Equal("SPACE SKY", sky.newSkyOneSprites[4].name);
        // Neither is a sky or a track of the game, so only the game over's change can replace them.
        renderer.sharedMaterial = new Material { name = "NO SKY" };
        music.clip = new AudioClip { name = "NO MUSIC" };
        DropOnPlayer("Duck");
        // The fade panel is on half a second after the hit. By 1.5 seconds the sky and music are
        // entries of the game's lists and the music plays, and by 2.6 seconds the panel is off.
        Wait(0.5f);
        Assert.True(Get<Image>("FadePanel").enabled);
        Wait(1);
        Assert.StartsWith(sky.newSkyMaterials[sky.skyNumber].name, renderer.sharedMaterial.name);
        Assert.Contains(music.clip, sky.audioClips);
        Assert.True(music.isPlaying);
        Wait(1.1f);
        Assert.False(Get<Image>("FadePanel").enabled);
        Assert.True(Click("SettingsButton"));
        Assert.True(Click("AutomaticBackgroundToggle"));
        // From the first sky, four steps right reach index 4, the owned SPACE SKY. With automatic
        // backgrounds off, the next game over shows that chosen sky.
        for (int i = 0; i < 4; i++)
            Assert.True(Click("RightArrow"));
        Assert.True(Click("CloseSettingsButton"));
        Assert.True(Click("PlayButton"));
        DropOnPlayer("Duck");
        Wait(1.5f);
        Assert.StartsWith("SPACE SKY", renderer.sharedMaterial.name);
    }

    [Fact]
    public void Spawns_come_2_seconds_apart_then_1_second_after_15_then_0_7_after_50()
    {
        StartGame(calm: false);
        // The spawner runs while the player's collider is off; the check below needs spawns past
        // 55 seconds of play.
        Object("RandomFlyingGuy").GetComponent<Collider2D>().enabled = false;
        var seen = new HashSet<GameObject>();
        var times = new List<float>();
        for (int frame = 0; frame < 60 * 30; frame++)
        {
            Engine.Frame();
            foreach (GameObject thing in GameObject.FindGameObjectsWithTag("toDestroy").Where(o => !o.name.StartsWith("Particle")))
                if (seen.Add(thing))
                    times.Add(SpawnScript.time);
        }
        float[] gaps = times.Zip(times.Skip(1), (a, b) => b - a).ToArray();
        // The first gap is skipped, and each later gap is judged by the time it starts, to one
        // decimal. A spawn at 14 should be followed near 16, one at 20 near 21, and one at 52 near
        // 52.7.
        for (int i = 1; i < gaps.Length; i++)
        {
            float expected = times[i] < 15 ? 2 : times[i] < 50 ? 1 : 0.7f;
            Assert.Equal(expected, gaps[i], 1);
        }
        // A spawn after 55 seconds shows the 0.7 phase was reached.
        Assert.Contains(times, t => t > 55);
    }

    [Fact]
    public void Special_spawns_skip_the_shield_while_the_player_is_protected()
    {
        Engine.LoadScene(1);
        Wait(0.1f);
        SpawnScript spawner = Object("Spawner").GetComponent<SpawnScript>();
        // Spawn is called directly with no time passing, so the first pass's clones are still
        // there in the second. The protected pass must come first, or shields left from an
        // unprotected pass would fail it.
        foreach (bool shielded in new[] { true, false })
        {
            PlayerScript.playerProtected = shielded;
            for (int i = 0; i < 400; i++)
                spawner.Spawn();
            Assert.Contains(Engine.SceneObjects, o => o.name == "ScoreMultiplier(Clone)");
            Assert.Equal(!shielded, Engine.SceneObjects.Any(o => o.name == "Shield(Clone)"));
        }
    }

    [Fact]
    public void The_equipped_hat_and_parts_are_on_the_player_in_the_game()
    {
        Engine.LoadScene(1);
        Wait(0.6f);
        // With nothing saved, the hat is hidden and the default parts show.
        Assert.False(Object("Hat").activeSelf);
        Assert.Equal(new[] { "FEATHER WINGS", "FEATHER WINGS RIGHT", "PLAIN BODY", "PLAIN HEAD" },
            new[] { "LeftWing", "RightWing", "Body", "Head" }.Select(SpriteOf));
        // Equipped items are saved as indexes. Hat 3, wings 1, body 4 and head 5 give BOWLER, BAT
        // WINGS, ROBOT BODY and ROBOT HEAD after a reload, with both wings at local y 0.8.
        PlayerPrefs.SetInt("EquipedHat", 3);
        PlayerPrefs.SetInt("EquipedWings", 1);
        PlayerPrefs.SetInt("EquipedBody", 4);
        PlayerPrefs.SetInt("EquipedHead", 5);
        Engine.LoadScene(1);
        Wait(0.6f);
        Assert.True(Object("Hat").activeSelf);
        Assert.Equal(new[] { "BOWLER", "BAT WINGS", "BAT WINGS RIGHT", "ROBOT BODY", "ROBOT HEAD" },
            new[] { "Hat", "LeftWing", "RightWing", "Body", "Head" }.Select(SpriteOf));
        Assert.Equal(0.8f, Object("LeftWing").transform.localPosition.y, 3);
        Assert.Equal(0.8f, Object("RightWing").transform.localPosition.y, 3);
    }

    [Fact]
    public void Escape_in_the_game_quits_and_the_exit_button_stores_first_load_and_quits()
    {
        Engine.LoadScene(1);
        Wait(0.1f);
        // Key presses Escape and runs one frame, and the game scene quits.
        Key(KeyCode.Escape);
        Assert.True(Engine.QuitCalled);
        Engine.Restart();
        Engine.LoadScene(1);
        Wait(0.1f);
        // The exit button both quits and saves FirstLoad as 1.
        Assert.True(Click("ExitButton"));
        Assert.True(Engine.QuitCalled);
        Assert.Equal(1, PlayerPrefs.GetInt("FirstLoad"));
    }

    [Fact]
    public void A_meteor_trails_particles_only_while_the_setting_is_on()
    {
        Engine.LoadScene(1);
        Wait(0.1f);
        // The spawner is off, so only the dropped meteor makes particles. Only active particles
        // count, so inactive leftovers do not.
        Object("Spawner").SetActive(false);
        Drop("Meteor", 15, 30);
        Wait(0.5f);
        int Particles() => Engine.SceneObjects.Count(o => o.name == "Particle(Clone)" && o.activeInHierarchy);
        // Half a second in, 4 to 8 active particles trail the meteor; 0.3 seconds after the
        // setting is turned off, none are active.
        Assert.InRange(Particles(), 4, 8);
        Assert.True(Click("SettingsButton"));
        Assert.True(Click("ParticlesToggle"));
        Assert.True(Click("CloseSettingsButton"));
        Wait(0.3f);
        Assert.Equal(0, Particles());
    }
}
