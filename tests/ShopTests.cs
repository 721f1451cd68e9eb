/*
 * Checks the shop scene, reached from the game's shop button, through the same Play helpers: its
 * sections and back navigation, buying with enough or too few points, equipping and previews, the
 * order of item rows, a hat unlocked by owning others, and the scrolling backdrop. OpenShop saves
 * TotalScore before loading the game scene, clicks Shop and runs two frames, after which the tests
 * expect scene 2 loaded and its rows findable. Rows sit under each content object, named by item
 * index, so paths such as HatsContent/3/Price reach one item's parts. Ownership and equipment are
 * read back from the Object and Equiped keys.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests : Play
{
    static void OpenShop(int points)
    {
        PlayerPrefs.SetInt("TotalScore", points);
        Engine.LoadScene(1);
        Wait(0.1f);
        Assert.True(Click("ShopButton"));
        Engine.Frame();
        Engine.Frame();
    }

    /// <summary>
    /// Reads the names of a content object's children in child order; Object finds the object by
    /// name whether it is active or not.
    /// </summary>
    static string[] Rows(string content) =>
        Enumerable.Range(0, Object(content).transform.childCount).Select(i => Object(content).transform.GetChild(i).name).ToArray();

    [Fact]
    public void Each_section_opens_and_escape_or_the_action_button_go_back_and_the_menu_returns_to_the_game()
    {
        OpenShop(0);
        Assert.Equal(2, Engine.LoadedScene);
        var sections = new[] { ("BackgroundButton", "BackgroundPanel", "BACKGROUND"), ("CharacterButton", "CharacterPanel", "CHARACTER"),
            ("HatsButton", "HatsPanel", "HATS"), ("UpgradeButton", "UpgradePanel", "UPGRADES") };
        // Each section replaces the main menu, retitles the top bar and turns the action button
        // into a return arrow. HATS is left by that button and the others by Escape, and both lead
        // back to SHOP.
        foreach ((string button, string panel, string title) in sections)
        {
            Assert.True(Click(button));
            Assert.NotNull(Find(panel));
            Assert.Null(Find("MainMenuPanel"));
            Assert.Equal(title, TextOf("TopBar"));
            Assert.Equal("ReturnArrow", Get<UnityEngine.UI.Image>("ActionButton").sprite.name);
            if (title == "HATS")
                Assert.True(Click("ActionButton"));
            else
                Key(KeyCode.Escape);
            Assert.NotNull(Find("MainMenuPanel"));
            Assert.Null(Find(panel));
            Assert.Equal("SHOP", TextOf("TopBar"));
        }
        // Escape on the shop's main menu does not quit, unlike in the game; the action button
        // there leads back to scene 1 after a frame.
        Key(KeyCode.Escape);
        Assert.False(Engine.QuitCalled);
        Assert.True(Click("ActionButton"));
        Engine.Frame();
        Assert.Equal(1, Engine.LoadedScene);
    }

    [Fact]
    public void Buying_with_enough_points_owns_the_hat_and_with_too_few_shows_the_dialog()
    {
        // Hat 3 costs 15, so 100 points leave 85, shown and kept. Hat 18 costs 90, more than 85,
        // so the second buy shows NOT ENOUGH SCORE and the saved total stays 85.
        OpenShop(100);
        Assert.True(Click("HatsButton"));
        Assert.Equal("15 P", TextOf("HatsContent/3/Price"));
        Assert.True(Click("HatsContent/3/BuyButton"));
        Engine.Frame();
        Assert.Equal("OWNED", TextOf("HatsContent/3/Price"));
        Assert.False(Find("HatsContent/3/BuyButton").activeSelf);
        Assert.Equal("85", TextOf("TotalScore"));
        Assert.Equal("CONGRATULATIONS", TextOf("GenericDialog/Title"));
        Assert.Equal(1, PlayerPrefs.GetInt("ObjectBOWLER"));
        Assert.True(Click("AcceptButton"));
        Assert.True(Click("HatsContent/18/BuyButton"));
        Assert.Equal("NOT ENOUGH SCORE", TextOf("GenericDialog/Title"));
        Assert.Equal("90 P", TextOf("HatsContent/18/Price"));
        Assert.Equal(85, PlayerPrefs.GetInt("TotalScore"));
    }

    [Fact]
    public void Equipping_a_hat_and_a_part_saves_them_and_the_preview_and_info_panel_show()
    {
        OpenShop(100);
        GameObject preview = Object("PreviewPlayer");
        Assert.True(Click("HatsButton"));
        Assert.True(Click("HatsContent/3/BuyButton"));
        Engine.Frame();
        // Equipping saves the hat's index as EquipedHat, and hat 0 reads OWNED without being
        // bought.
        Assert.True(Click("HatsContent/3/EquipButton"));
        Engine.Frame();
        Assert.Equal(3, PlayerPrefs.GetInt("EquipedHat"));
        Assert.Equal("EQUIPED", TextOf("HatsContent/3/Price"));
        Assert.Equal("OWNED", TextOf("HatsContent/0/Price"));
        // Clicking an icon previews that item on PreviewPlayer without equipping it; closing the
        // preview puts back the equipped BOWLER.
        Assert.True(Click("HatsContent/5/Icon"));
        Assert.Equal("COWBOY HAT", TextOf("PreviewPanel/Title"));
        Assert.True(preview.activeSelf);
        Assert.Equal("COWBOY HAT", SpriteOf("Hat"));
        Assert.True(Click("ClosePreviewButton"));
        Assert.False(preview.activeSelf);
        Assert.Equal("BOWLER", SpriteOf("Hat"));
        Assert.True(Click("ActionButton"));
        Assert.True(Click("CharacterButton"));
        // Wings can be previewed before they are bought. Once bought and equipped, index 1 is
        // saved as EquipedWings and the preview's wing sits at local y 0.8, as in the game.
        Assert.True(Click("CharacterContent/1/Icon"));
        Assert.Equal("BAT WINGS", SpriteOf("LeftWing"));
        Assert.True(Click("ClosePreviewButton"));
        Assert.True(Click("CharacterContent/1/BuyButton"));
        Engine.Frame();
        Assert.True(Click("CharacterContent/1/EquipButton"));
        Engine.Frame();
        Assert.Equal(1, PlayerPrefs.GetInt("EquipedWings"));
        Assert.Equal("EQUIPED", TextOf("CharacterContent/1/Price"));
        Assert.Equal(0.8f, preview.transform.Find("LeftWing").localPosition.y, 3);
        // Each click on InfoButton flips the Fading bool on the info panel's animator.
        Assert.True(Click("InfoButton"));
        Assert.True(Object("InfoPanel").GetComponent<Animator>().GetBool("Fading"));
        Assert.Equal("35", TextOf("InfoPanel/Text"));
        Assert.True(Click("InfoButton"));
        Assert.False(Object("InfoPanel").GetComponent<Animator>().GetBool("Fading"));
    }

    [Fact]
    public void Rows_stay_one_per_item_in_order_after_purchases()
    {
        // 1000 points buy one item in each of three sections. Afterwards each list still has one
        // row per item: 21 hats, 3 upgrades, 3 backgrounds, and characters in the order 0, 1, 2,
        // 4, 3, 5 rather than by index.
        OpenShop(1000);
        Assert.True(Click("HatsButton"));
        Assert.True(Click("HatsContent/2/BuyButton"));
        Engine.Frame();
        Assert.True(Click("ActionButton"));
        Assert.True(Click("UpgradeButton"));
        Assert.True(Click("UpgradeContent/1/BuyButton"));
        Engine.Frame();
        Assert.True(Click("ActionButton"));
        Assert.True(Click("CharacterButton"));
        Assert.True(Click("CharacterContent/4/BuyButton"));
        Engine.Frame();
        Assert.Equal(Enumerable.Range(0, 21).Select(i => "" + i), Rows("HatsContent"));
        Assert.Equal(new[] { "0", "1", "2" }, Rows("UpgradeContent"));
        Assert.Equal(new[] { "0", "1", "2" }, Rows("BackgroundContent"));
        Assert.Equal(new[] { "0", "1", "2", "4", "3", "5" }, Rows("CharacterContent"));
    }

    [Fact]
    public void Owning_hats_8_9_and_15_unlocks_hat_20_and_reports_macho()
    {
        // Hats 8 and 9 are saved as owned, so hat 20 shows ACHIEVEMENT until hat 15 is bought with
        // the 75 points. Macho is reported only after scene 2 loads again and runs a frame.
        PlayerPrefs.SetInt("ObjectHELMET", 1);
        PlayerPrefs.SetInt("ObjectSOMBRERO", 1);
        OpenShop(75);
        Assert.True(Click("HatsButton"));
        Assert.Equal("ACHIEVEMENT", TextOf("HatsContent/20/Price"));
        Assert.True(Click("HatsContent/15/BuyButton"));
        Engine.Frame();
        Assert.Equal("OWNED", TextOf("HatsContent/20/Price"));
        Assert.DoesNotContain("Macho", Reported());
        Engine.LoadScene(2);
        Engine.Frame();
        Assert.Contains("Macho: 100%", Reported());
    }

    [Fact]
    public void The_backdrop_scrolls_its_shared_material_restores_it_when_disabled_and_fits_the_screen()
    {
        Engine.LoadScene(2);
        GameObject backdrop = Object("Backdrop");
        // The test writes the shared material itself, so the script must move it. After 4 seconds
        // y is 0.1, which is 0.025 a second, while x keeps its 0.25; disabling the object sets y
        // back to 0.
        Material shared = backdrop.GetComponent<SpriteRenderer>().sharedMaterial;
        shared.SetTextureOffset("_MainTex", new Vector2(0.25f, 0));
        Wait(4);
        Assert.Equal(0.1f, shared.GetTextureOffset("_MainTex").y, 3);
        Assert.Equal(0.25f, shared.GetTextureOffset("_MainTex").x, 3);
        backdrop.SetActive(false);
        Assert.Equal(0, shared.GetTextureOffset("_MainTex").y);
        // The placeholder sprite is 1 by 1, so the scale is the view's size.
        Assert.Equal(42, backdrop.transform.localScale.x, 2);
        // 74.667 is 42 × 1920 / 1080, the stub screen's height over its width.
        Assert.Equal(74.667f, backdrop.transform.localScale.y, 2);
    }
}
