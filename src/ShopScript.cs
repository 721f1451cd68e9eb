/*
 * Runs a shop screen with four lists: backgrounds, upgrades, character parts and hats. At start it
 * takes the catalog arrays from a ShopArrays component, seeds and reads ownership flags from
 * PlayerPrefs, and builds one row per catalog entry by cloning a template row into a content
 * panel. Each row is named with its catalog index, so button handlers get the index by parsing the
 * name of the selected button's parent. A purchase subtracts the price from totalScore, marks the
 * entry owned, writes ownership and score back with SavePrefs, then destroys and rebuilds that
 * list. Equipped wings, body, head and hat are stored in PlayerPrefs as catalog indices and read
 * back whenever the preview character is drawn.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[System.Serializable]
public class ShopScript : MonoBehaviour {
	
	/// <summary>
	/// True while the top-level shop menu is showing. Update and ActionButtonFunction use it to
	/// choose between returning to the menu and leaving the scene.
	/// </summary>
	public bool mainMenu;
	
	public GameObject eventSystem;
	
	public GameObject backgroundPanel;
	public GameObject characterPanel;
	public GameObject hatsPanel;
	public GameObject upgradePanel;
	public GameObject mainMenuPanel;
	
	/// <summary>
	/// Its sprite switches between returnArrow, shown inside a category, and cross, shown on the
	/// main menu.
	/// </summary>
	public Button actionButton;
	public Text topBarText;
	
	public Sprite returnArrow;
	public Sprite cross;
	
	public GameObject infoPanel;
	/// <summary>
	/// Set by ShowInfoPanel and cleared by HideInfoPanel. ManageInfoPanel toggles between the two
	/// based on this flag.
	/// </summary>
	public bool infoPanelOpened;
	public GameObject infoButton;
	/// <summary>
	/// Template rows cloned by the Create methods. ScaleGUI sizes their LayoutElements before any
	/// cloning, so every clone starts with the scaled size.
	/// </summary>
	public GameObject mainObject;
	public GameObject mainBackground;
	public GameObject mainUpgrade;
	public GameObject mainParts;
	/// <summary>
	/// Row height in pixels, computed in ScaleGUI from the screen height.
	/// </summary>
	public int preferedLocalHeight;
	
	/// <summary>
	/// Parents of the cloned rows. The Delete methods remove rows by child position, so these
	/// panels are expected to hold the rows in creation order starting at child 0.
	/// </summary>
	public Transform backgroundContentPanel;
	public Transform characterContentPanel;
	public Transform hatsContentPanel;
	public Transform upgradeContentPanel;
	
	/// <summary>
	/// equipedColor tints the equipped row. objectColor tints even-indexed hat rows that are not
	/// equipped. textColor is applied to every name and price label. whiteColor and blackColor tint
	/// the preview panel while a background is shown and after it is closed.
	/// </summary>
	public Color objectColor;
	public Color equipedColor;
	public Color aviableColor;
	public Color textColor;
	public Color blackColor;
	public Color whiteColor;
	
	/// <summary>
	/// Found by name in Start. Supplies the catalog arrays and, in the preview methods, the wing
	/// offsets.
	/// </summary>
	public GameObject arraysContainer;
	
	//OBJECTS
	static public string [] objectsName;
	/// <summary>
	/// Parallel arrays that share one catalog index per hat. Arrays are reference types, so after
	/// SetArrays these statics point at the same arrays ShopArrays holds, and writing
	/// objectsOwned[i] changes that shared array. objectsPriceType must be false for a purchase to
	/// go through. objectsType 0 marks a buyable entry; any other value gives an achievement row.
	/// </summary>
	static public Sprite [] objectsSprite;
	static public int [] objectsPrice;
	static public bool [] objectsPriceType;
	static public bool [] objectsOwned;
	static public int [] objectsType;
	
	//BACKGROUND
	static public string [] backgroundsName;
	/// <summary>
	/// Background catalog, indexed like the hat arrays. Every background gets a row, whatever its
	/// other fields hold.
	/// </summary>
	static public Sprite [] backgroundsSprite;
	static public Material [] backgroundsTexture;
	static public int [] backgroundsPrice;
	static public bool [] backgroundsPriceType;
	static public bool [] backgroundsOwned;
	
	//UPGRADES
	static public string [] upgradesName;
	/// <summary>
	/// Upgrade catalog. CreateUpgrades only builds rows for entries whose upgradesType is 0.
	/// </summary>
	static public Sprite [] upgradesSprite;
	static public int [] upgradesPrice;
	static public bool [] upgradesPriceType;
	static public int [] upgradesType;
	static public bool [] upgradesOwned;
	
	//PLAYER PARTS
	static public string [] playerPartsName;
	/// <summary>
	/// Character parts catalog. playerPartsType 0, 1 and 2 are stored under EquipedWings,
	/// EquipedBody and EquipedHead. The right wing uses playerPartsRightSprite at the same index as
	/// the left wing's sprite. wingsOffset holds a per-wing vertical offset; only its y is used.
	/// </summary>
	static public Sprite [] playerPartsSprite;
	static public Sprite [] playerPartsRightSprite;
	static public int [] playerPartsPrice;
	static public bool [] playerPartsPriceType;
	static public int [] playerPartsType;
	static public bool [] playerPartsOwned;
	static public Vector2 [] wingsOffset;
	
	//previsualizer
	public GameObject player;
	public GameObject previsualizerPanel;
	
	//Dialogs
	public GameObject genericDialogPanel;
	
	/// <summary>
	/// In-memory balance. CheckPrefs loads it when the TotalScore key exists, purchases reduce it,
	/// and SavePrefs writes it back.
	/// </summary>
	public int totalScore;
	public Text totalScoreText;
	
	/// <summary>
	/// The order of steps matters: the arrays must be set before the prefs loops read their
	/// lengths, the templates must be scaled before they are cloned, and ownership must be loaded
	/// before rows read it.
	/// </summary>
	void Start () 
	{	
		// GameObject.Find returns null when no active object has this name, and SetArrays would
		// then fail on the null reference.
		arraysContainer = GameObject.Find ("ArraysContainer");
		
		SetArrays();
		
		mainMenu = true;
		
		ScaleGUI();
		// CheckPrefs creates any missing ownership keys with value 0 and writes the default equip
		// indices. LoadPrefs then turns stored 1 values into owned flags.
		CheckPrefs();
		LoadPrefs();
		
		// Hat entry 0 is marked owned on every start, before the hat rows are built. CreateHats
		// also hides the icon on that entry's row.
		objectsOwned[0] = true;
		CreateShop();
		
		arraysContainer.GetComponent<ShopArrays>().SetFromShop();
		// Shows the stored score rather than the totalScore field. The two match once CheckPrefs
		// has run.
		totalScoreText.text = string.Empty + PlayerPrefs.GetInt("TotalScore");
		
		// Draws the preview with the equipped wing, body and head indices. Each stored index must
		// be within the length of playerPartsSprite; the hat sprite is not set here.
		player.transform.Find("LeftWing").gameObject.GetComponent<SpriteRenderer>().sprite = playerPartsSprite[PlayerPrefs.GetInt("EquipedWings")];
		player.transform.Find("RightWing").gameObject.GetComponent<SpriteRenderer>().sprite = playerPartsRightSprite[PlayerPrefs.GetInt("EquipedWings")];
		player.transform.Find("Body").gameObject.GetComponent<SpriteRenderer>().sprite = playerPartsSprite[PlayerPrefs.GetInt("EquipedBody")];
		player.transform.Find("Head").gameObject.GetComponent<SpriteRenderer>().sprite = playerPartsSprite[PlayerPrefs.GetInt("EquipedHead")];
		
	}	
	
	/// <summary>
	/// Escape returns to the main menu only from inside a category. On the main menu it does
	/// nothing.
	/// </summary>
	void Update () 
	{
		if (Input.GetKeyDown (KeyCode.Escape))
			if (!mainMenu)
				OpenMainMenu();
	}
	
	/// <summary>
	/// Copies array references, not contents. Every later ownership change is made in the arrays
	/// that ShopArrays also holds. Running it again, as each Start does, points the statics at the
	/// newest ShopArrays arrays.
	/// </summary>
	public virtual void SetArrays () 
	{	
		ShopArrays myScript = arraysContainer.GetComponent<ShopArrays>();
		
		objectsName = myScript.objectsName;
		objectsSprite = myScript.objectsSprite;
		objectsPrice = myScript.objectsPrice;
		objectsPriceType = myScript.objectsPriceType;
		objectsOwned = myScript.objectsOwned;
		objectsType = myScript.objectsType;
		
		backgroundsName = myScript.backgroundsName;
		backgroundsSprite = myScript.backgroundsSprite;
		backgroundsTexture = myScript.backgroundsTexture;
		backgroundsPrice = myScript.backgroundsPrice;
		backgroundsPriceType = myScript.backgroundsPriceType;
		backgroundsOwned = myScript.backgroundsOwned;
		
		upgradesName = myScript.upgradesName;
		upgradesSprite = myScript.upgradesSprite;
		upgradesPrice = myScript.upgradesPrice;
		upgradesPriceType = myScript.upgradesPriceType;
		upgradesType = myScript.upgradesType;
		upgradesOwned = myScript.upgradesOwned;
		
		playerPartsName = myScript.playerPartsName;
		playerPartsSprite = myScript.playerPartsSprite;
		playerPartsRightSprite = myScript.playerPartsRightSprite;
		playerPartsType = myScript.playerPartsType;
		playerPartsPrice = myScript.playerPartsPrice;
		playerPartsPriceType = myScript.playerPartsPriceType;
		playerPartsOwned = myScript.playerPartsOwned;
		
		wingsOffset = myScript.wingsOffset;
	}
	
	/// <summary>
	/// Each key is a category prefix plus the item name, for example "Background" followed by a
	/// background's name. Only missing keys get 0, so values already saved are kept. Two entries
	/// with the same name share one key.
	/// </summary>
	public virtual void CheckPrefs () 
	{
		for (int i = 0; i < objectsName.Length; i++)
			if (!PlayerPrefs.HasKey("Object" + objectsName[i]))
				PlayerPrefs.SetInt("Object" + objectsName[i], 0);
			
		for (int i = 0; i < backgroundsName.Length; i++)
			if (!PlayerPrefs.HasKey("Background" + backgroundsName[i]))
				PlayerPrefs.SetInt("Background" + backgroundsName[i], 0);
			
		for (int i = 0; i < upgradesName.Length; i++)
			if (!PlayerPrefs.HasKey("Upgrade" + upgradesName[i]))
				PlayerPrefs.SetInt("Upgrade" + upgradesName[i], 0);
		
		for (int i = 0; i < playerPartsName.Length; i++)
			if (!PlayerPrefs.HasKey("PlayerParts" + playerPartsName[i]))
				PlayerPrefs.SetInt("PlayerParts" + playerPartsName[i], 0);
		
		// Logs any PlayerParts key whose suffix is a number from 0 to 99. It only logs and changes
		// no state.
		for (int i = 0; i < 100; i++)
			if (PlayerPrefs.HasKey("PlayerParts" + i))
				Debug.Log("Player Prefs Contains :" + i);
			
		// When the key is missing, it is created as 0 and totalScore keeps the value it already
		// had.
		if (!PlayerPrefs.HasKey("TotalScore"))
			PlayerPrefs.SetInt("TotalScore", 0);
		else
			totalScore = PlayerPrefs.GetInt("TotalScore");
		
		
		// Default equip indices into the player parts arrays, written only the first time. Start
		// indexes playerPartsSprite with them right away, so they must be valid indices.
		if (!PlayerPrefs.HasKey("EquipedWings"))
			PlayerPrefs.SetInt("EquipedWings", 0);
		
		if (!PlayerPrefs.HasKey("EquipedBody"))
			PlayerPrefs.SetInt("EquipedBody", 2);
		
		if (!PlayerPrefs.HasKey("EquipedHead"))
			PlayerPrefs.SetInt("EquipedHead", 3);		
	}
	
	/// <summary>
	/// Sets an owned flag only when the stored value is 1. It never clears a flag, so entries
	/// already true in the ShopArrays data stay owned.
	/// </summary>
	public virtual void LoadPrefs () 
	{
		
		for (int i = 0; i < objectsName.Length; i++)
			if (PlayerPrefs.HasKey("Object" + objectsName[i]) && PlayerPrefs.GetInt("Object" + objectsName[i]) == 1)
				objectsOwned[i] = true;
				
		// When hat entries 9, 8 and 15 are all owned, entry 20 is marked owned and "Macho" is sent
		// to this GameObject. SendMessage with its default options logs an error if no component
		// on the object has a method of that name.
		if (objectsOwned[9] && objectsOwned[8] && objectsOwned[15])
			{
				gameObject.SendMessage("Macho");
				objectsOwned[20] = true;
			}

		// Entry 19's flag follows the separate DevilOwned key. If the key is missing, it is
		// created as 0 and the flag is forced false, even if the loop above had set it from its
		// Object key. A stored value other than 1 leaves the flag as it was.
		if (!PlayerPrefs.HasKey("DevilOwned"))
		{
			PlayerPrefs.SetInt("DevilOwned", 0);
			objectsOwned[19] = false;
		}
		else if (PlayerPrefs.GetInt("DevilOwned") == 1)
			objectsOwned[19] = true;
		
		for (int i = 0; i < backgroundsName.Length; i++)
			if (PlayerPrefs.HasKey("Background" + backgroundsName[i]) && PlayerPrefs.GetInt("Background" + backgroundsName[i]) == 1)
				backgroundsOwned[i] = true;
			
		for (int i = 0; i < upgradesName.Length; i++)
			if (PlayerPrefs.HasKey("Upgrade" + upgradesName[i]) && PlayerPrefs.GetInt("Upgrade" + upgradesName[i]) == 1)
				upgradesOwned[i] = true;
		
		for (int i = 0; i < playerPartsName.Length; i++)
			if (PlayerPrefs.HasKey("PlayerParts" + playerPartsName[i]) && PlayerPrefs.GetInt("PlayerParts" + playerPartsName[i]) == 1)
				playerPartsOwned[i] = true;
		
	}
	
	/// <summary>
	/// Writes 1 only for owned entries whose key already exists, which CheckPrefs ensures. It never
	/// writes 0, so nothing here can make an entry unowned again.
	/// </summary>
	public virtual void SavePrefs () 
	{
		// Repeats the entry 20 rule from LoadPrefs, without sending the message.
		if (objectsOwned[9] && objectsOwned[8] && objectsOwned[15])
			objectsOwned[20] = true;
		
		for (int i = 0; i < objectsName.Length; i++)
			if (PlayerPrefs.HasKey("Object" + objectsName[i]) && objectsOwned[i] == true)
				PlayerPrefs.SetInt("Object" + objectsName[i], 1);
			
		for (int i = 0; i < backgroundsName.Length; i++)
			if (PlayerPrefs.HasKey("Background" + backgroundsName[i]) && backgroundsOwned[i] == true )
				PlayerPrefs.SetInt("Background" + backgroundsName[i], 1);
			
		for (int i = 0; i < upgradesName.Length; i++)
			if (PlayerPrefs.HasKey("Upgrade" + upgradesName[i]) && upgradesOwned[i] == true)
				PlayerPrefs.SetInt("Upgrade" + upgradesName[i], 1);
		
		for (int i = 0; i < playerPartsName.Length; i++)
			if (PlayerPrefs.HasKey("PlayerParts" + playerPartsName[i]) && playerPartsOwned[i] == true)
				PlayerPrefs.SetInt("PlayerParts" + playerPartsName[i], 1);
		
		PlayerPrefs.SetInt("TotalScore", totalScore);
		
	}
	
	public virtual void ScaleGUI () 
	{
		// Fits four rows into 57% of the screen height. With a 1920-pixel-high screen: 1920 × 0.57
		// / 4 = 273.6, which the int cast truncates to 273.
		preferedLocalHeight = (int)(Screen.height*0.57f / 4);
		
		// Every template is given the full screen width.
		mainObject.GetComponent<LayoutElement>().preferredHeight = preferedLocalHeight;
		mainObject.GetComponent<LayoutElement>().preferredWidth = Screen.width;
		
		mainBackground.GetComponent<LayoutElement>().preferredHeight = preferedLocalHeight;
		mainBackground.GetComponent<LayoutElement>().preferredWidth = Screen.width;
		
		mainUpgrade.GetComponent<LayoutElement>().preferredHeight = preferedLocalHeight;
		mainUpgrade.GetComponent<LayoutElement>().preferredWidth = Screen.width;

		mainParts.GetComponent<LayoutElement>().preferredHeight = preferedLocalHeight;
		mainParts.GetComponent<LayoutElement>().preferredWidth = Screen.width;	
	}
	
	/// <summary>
	/// Builds the four lists, each into its own content panel. It is called once from Start; the
	/// Reset methods rebuild a single list afterwards.
	/// </summary>
	public virtual void CreateShop () 
	{
		CreateBackgroundShop();
		CreateUpgradesShop();
		CreatePlayerParts();
		CreateHats();
	}
	
	public virtual void CreateBackgroundShop () 
	{
		CreateBackgrounds();
	}
	
	/// <summary>
	/// Entries whose upgradesType is not 0 get no row. A row's sibling position therefore matches
	/// its catalog index only while every earlier upgrade has type 0.
	/// </summary>
	public virtual void CreateUpgrades () 
	{		
		for (int i = 0; i < upgradesName.Length; i++)
			if (upgradesType[i] == 0)
			{
				GameObject clone = Instantiate(mainUpgrade);
				// SetParent with one argument keeps the world transform, so the template's scale
				// and position are copied onto the clone afterwards.
				clone.transform.SetParent(upgradeContentPanel);
				clone.transform.localScale = mainUpgrade.transform.localScale;
				clone.transform.position = mainUpgrade.transform.position;		
				
				clone.transform.Find("Icon").GetComponent<Image>().sprite = upgradesSprite[i];
				clone.transform.Find("Name").GetComponent<Text>().text = upgradesName[i];
				clone.transform.Find("Name").GetComponent<Text>().color = textColor;
				
				// Unowned rows show the price with a " P" suffix, so a price of 500 shows "500 P".
				// Owned rows show OWNED and lose their buy button.
				if (upgradesOwned[i] == false)
					clone.transform.Find("Price").GetComponent<Text>().text = upgradesPrice[i] + " P";
				else
					clone.transform.Find("Price").GetComponent<Text>().text = "OWNED";
					
				clone.transform.Find("Price").GetComponent<Text>().color = textColor;

				if (upgradesOwned[i] == true)
					clone.transform.Find("BuyButton").gameObject.SetActive(false);
				

				// The numeric name is how BuyUpgrade finds the catalog index again. Int32.Parse
				// throws on a name that is not a number.
				clone.name = string.Empty + i;
			}
	}
	
	/// <summary>
	/// Destroy takes effect at the end of the frame, so for that frame the new rows are appended
	/// after the old ones. The score label is read from PlayerPrefs, which SavePrefs has already
	/// updated.
	/// </summary>
	public virtual void ResetUpgradesShop () 
	{
		DeleteUpgradesShop();
		CreateUpgradesShop();	
		totalScoreText.text = string.Empty + PlayerPrefs.GetInt("TotalScore");
	}
	
	/// <summary>
	/// Destroys the child at position i for each type-0 index i, relying on rows sitting at the
	/// same positions as their catalog indices.
	/// </summary>
	public virtual void DeleteUpgradesShop () 
	{
		for (int i = 0; i < upgradesName.Length; i++)
			if (upgradesType[i] == 0)
				Destroy(upgradeContentPanel.transform.GetChild(i).gameObject);	
	}
	
	public virtual void CreateUpgradesShop () 
	{							
		CreateUpgrades();		
	}
	
	/// <summary>
	/// Builds the list in three passes: all wings (type 0), then all bodies (type 1), then all
	/// heads (type 2). Rows are grouped by type rather than kept in catalog order, but each row is
	/// still named with its catalog index.
	/// </summary>
	public virtual void CreatePlayerParts () 
	{		
		for (int i = 0; i < playerPartsName.Length; i++)
			if (playerPartsType[i] == 0)
			{
				GameObject clone = Instantiate(mainParts);
				clone.transform.SetParent(characterContentPanel);
				clone.transform.localScale = mainUpgrade.transform.localScale;
				clone.transform.position = mainUpgrade.transform.position;		
				
				clone.transform.Find("Icon").GetComponent<Image>().sprite = playerPartsSprite[i];
				clone.transform.Find("Name").GetComponent<Text>().text = playerPartsName[i];
				clone.transform.Find("Name").GetComponent<Text>().color = textColor;
				
				// Owned rows show OWNED and turn on their equip button. Unowned rows keep the buy
				// button and show the price.
				if (playerPartsOwned[i] == false)
					clone.transform.Find("Price").GetComponent<Text>().text = playerPartsPrice[i] + " P";
				else if (playerPartsOwned[i] == true)
				{
					clone.transform.Find("Price").GetComponent<Text>().text = "OWNED";
					clone.transform.Find("EquipButton").gameObject.SetActive(true);
				}
					
				clone.transform.Find("Price").GetComponent<Text>().color = textColor;

				if (playerPartsOwned[i] == true)
				{
					clone.transform.Find("BuyButton").gameObject.SetActive(false);
					
					// Within the wings group, the owned row matching EquipedWings is relabeled
					// EQUIPED and tinted. For example, with EquipedWings 0 and entry 0 owned, the
					// first wing row reads EQUIPED.
					if (PlayerPrefs.GetInt("EquipedWings") == i)
					{
						clone.transform.Find("Price").GetComponent<Text>().text = "EQUIPED";
						clone.GetComponent<Image>().color = equipedColor;
					}
				}

				clone.name = string.Empty + i;
			}
			
		for (int i = 0; i < playerPartsName.Length; i++)
			if (playerPartsType[i] == 1)
			{
				GameObject clone = Instantiate(mainParts);
				clone.transform.SetParent(characterContentPanel);
				clone.transform.localScale = mainUpgrade.transform.localScale;
				clone.transform.position = mainUpgrade.transform.position;		
				
				clone.transform.Find("Icon").GetComponent<Image>().sprite = playerPartsSprite[i];
				clone.transform.Find("Name").GetComponent<Text>().text = playerPartsName[i];
				clone.transform.Find("Name").GetComponent<Text>().color = textColor;
				
				if (playerPartsOwned[i] == false)
					clone.transform.Find("Price").GetComponent<Text>().text = playerPartsPrice[i] + " P";
				else if (playerPartsOwned[i] == true)
				{
					clone.transform.Find("Price").GetComponent<Text>().text = "OWNED";
					clone.transform.Find("EquipButton").gameObject.SetActive(true);
				}
					
				clone.transform.Find("Price").GetComponent<Text>().color = textColor;

				if (playerPartsOwned[i] == true)
				{
					clone.transform.Find("BuyButton").gameObject.SetActive(false);
					
					// Same rule for bodies. With the default EquipedBody of 2, entry 2's row reads
					// EQUIPED once it is owned.
					if (PlayerPrefs.GetInt("EquipedBody") == i)
					{
						clone.transform.Find("Price").GetComponent<Text>().text = "EQUIPED";
						clone.GetComponent<Image>().color = equipedColor;
					}
				}

				clone.name = string.Empty + i;
			}
		
		for (int i = 0; i < playerPartsName.Length; i++)
			if (playerPartsType[i] == 2)
			{
				GameObject clone = Instantiate(mainParts);
				clone.transform.SetParent(characterContentPanel);
				clone.transform.localScale = mainUpgrade.transform.localScale;
				clone.transform.position = mainUpgrade.transform.position;		
				
				clone.transform.Find("Icon").GetComponent<Image>().sprite = playerPartsSprite[i];
				clone.transform.Find("Name").GetComponent<Text>().text = playerPartsName[i];
				clone.transform.Find("Name").GetComponent<Text>().color = textColor;
				
				if (playerPartsOwned[i] == false)
					clone.transform.Find("Price").GetComponent<Text>().text = playerPartsPrice[i] + " P";
				else if (playerPartsOwned[i] == true)
				{
					clone.transform.Find("Price").GetComponent<Text>().text = "OWNED";
					clone.transform.Find("EquipButton").gameObject.SetActive(true);
				}
					
				clone.transform.Find("Price").GetComponent<Text>().color = textColor;

				if (playerPartsOwned[i] == true)
				{
					clone.transform.Find("BuyButton").gameObject.SetActive(false);
					
					// Same rule for heads, compared against EquipedHead.
					if (PlayerPrefs.GetInt("EquipedHead") == i)
					{
						clone.transform.Find("Price").GetComponent<Text>().text = "EQUIPED";
						clone.GetComponent<Image>().color = equipedColor;
					}
				}

				clone.name = string.Empty + i;
			}
	}
	
	/// <summary>
	/// Removes the first playerPartsName.Length children, one per part. This matches the row count
	/// only when every part has type 0, 1 or 2.
	/// </summary>
	public virtual void DeletePlayerParts () 
	{
		for (int i = 0; i < playerPartsName.Length; i++)
				Destroy(characterContentPanel.transform.GetChild(i).gameObject);
	}
	
	public virtual void ResetCharacterPartsShop () 
	{
		DeletePlayerParts();
		CreatePlayerParts();	
		totalScoreText.text = string.Empty + PlayerPrefs.GetInt("TotalScore");
	}
	
	/// <summary>
	/// The catalog index comes from the name of the clicked button's row. A purchase goes ahead
	/// only when the price type is false. The balance check is inclusive: with 300 points and a
	/// price of 300, the part is bought and 0 points remain.
	/// </summary>
	public virtual void BuyPlayerParts () 
	{
		HideInfoPanel();

		string name = EventSystem.current.currentSelectedGameObject.transform.parent.name.ToString();
			
		if (playerPartsPriceType[System.Int32.Parse(name)] == false)
			if(totalScore >= playerPartsPrice[System.Int32.Parse(name)])
			{
				// The clicked row is removed at once. The list is then rebuilt from the updated
				// flags after the save.
				Destroy(EventSystem.current.currentSelectedGameObject.transform.parent.gameObject);
				playerPartsOwned[System.Int32.Parse(name)] = true;
				totalScore -= playerPartsPrice[System.Int32.Parse(name)];
				ShowBuyConfirmation(playerPartsName[System.Int32.Parse(name)]);
				SavePrefs();
				ResetCharacterPartsShop();

			}
			else
				ShowNoMoneyDialog(playerPartsPrice[System.Int32.Parse(name)]);
	}
	
	/// <summary>
	/// Previews the chosen part on the character, with the equipped parts in the other slots.
	/// PlayerPrefs.GetInt returns 0 for a missing key, so before any hat has been equipped the hat
	/// slot shows hat entry 0.
	/// </summary>
	public virtual void PrevPlayerParts () 
	{
		string name = EventSystem.current.currentSelectedGameObject.transform.parent.name.ToString();
			
		int index = System.Int32.Parse(name);
		
		if (playerPartsType[index] == 0)
		{
			player.transform.Find("Hat").gameObject.GetComponent<SpriteRenderer>().sprite = objectsSprite[PlayerPrefs.GetInt("EquipedHat")];
			
			player.transform.Find("LeftWing").gameObject.GetComponent<SpriteRenderer>().sprite = playerPartsSprite[index];
			player.transform.Find("RightWing").gameObject.GetComponent<SpriteRenderer>().sprite = playerPartsRightSprite[index];
			player.transform.Find("Body").gameObject.GetComponent<SpriteRenderer>().sprite = playerPartsSprite[PlayerPrefs.GetInt("EquipedBody")];
			player.transform.Find("Head").gameObject.GetComponent<SpriteRenderer>().sprite = playerPartsSprite[PlayerPrefs.GetInt("EquipedHead")];

			previsualizerPanel.transform.Find("Title").GetComponent<Text>().text = playerPartsName[index];
		
			previsualizerPanel.SetActive(true);	
			
			player.SetActive(true);
			
			// Only the y of each wing's local position changes; x and z are kept. A previewed wing
			// uses its own offset.
			float  wingY = arraysContainer.GetComponent<ShopArrays>().wingsOffset[index].y;
			Vector3 wingPos = player.transform.Find("LeftWing").transform.localPosition;
				wingPos.y = wingY;
				player.transform.Find("LeftWing").transform.localPosition = wingPos;

  			float  rwingY = arraysContainer.GetComponent<ShopArrays>().wingsOffset[index].y;
			Vector3 rwingPos = player.transform.Find("RightWing").transform.localPosition;
				rwingPos.y = rwingY;
				player.transform.Find("RightWing").transform.localPosition = rwingPos;
		}
		else if (playerPartsType[index] == 1)
		{
			player.transform.Find("Hat").gameObject.GetComponent<SpriteRenderer>().sprite = objectsSprite[PlayerPrefs.GetInt("EquipedHat")];
			
			player.transform.Find("LeftWing").gameObject.GetComponent<SpriteRenderer>().sprite = playerPartsSprite[PlayerPrefs.GetInt("EquipedWings")];
			player.transform.Find("RightWing").gameObject.GetComponent<SpriteRenderer>().sprite = playerPartsRightSprite[PlayerPrefs.GetInt("EquipedWings")];
			player.transform.Find("Body").gameObject.GetComponent<SpriteRenderer>().sprite = playerPartsSprite[index];
			player.transform.Find("Head").gameObject.GetComponent<SpriteRenderer>().sprite = playerPartsSprite[PlayerPrefs.GetInt("EquipedHead")];

			previsualizerPanel.transform.Find("Title").GetComponent<Text>().text = playerPartsName[index];
		
			previsualizerPanel.SetActive(true);	
			
			player.SetActive(true);
			
			// When previewing a body or head, the wings keep the offset of the equipped wings.
			float  wingY = arraysContainer.GetComponent<ShopArrays>().wingsOffset[PlayerPrefs.GetInt("EquipedWings")].y;
			Vector3 wingPos = player.transform.Find("LeftWing").transform.localPosition;
				wingPos.y = wingY;
				player.transform.Find("LeftWing").transform.localPosition = wingPos;

  			float  rwingY = arraysContainer.GetComponent<ShopArrays>().wingsOffset[PlayerPrefs.GetInt("EquipedWings")].y;
			Vector3 rwingPos = player.transform.Find("RightWing").transform.localPosition;
				rwingPos.y = rwingY;
				player.transform.Find("RightWing").transform.localPosition = rwingPos;
		}
		else if (playerPartsType[index] == 2)
		{
			player.transform.Find("Hat").gameObject.GetComponent<SpriteRenderer>().sprite = objectsSprite[PlayerPrefs.GetInt("EquipedHat")];
			
			player.transform.Find("LeftWing").gameObject.GetComponent<SpriteRenderer>().sprite = playerPartsSprite[PlayerPrefs.GetInt("EquipedWings")];
			player.transform.Find("RightWing").gameObject.GetComponent<SpriteRenderer>().sprite = playerPartsRightSprite[PlayerPrefs.GetInt("EquipedWings")];
			player.transform.Find("Body").gameObject.GetComponent<SpriteRenderer>().sprite = playerPartsSprite[PlayerPrefs.GetInt("EquipedBody")];
			player.transform.Find("Head").gameObject.GetComponent<SpriteRenderer>().sprite = playerPartsSprite[index];

			previsualizerPanel.transform.Find("Title").GetComponent<Text>().text = playerPartsName[index];
		
			previsualizerPanel.SetActive(true);	
			
			player.SetActive(true);
			
			float  wingY = arraysContainer.GetComponent<ShopArrays>().wingsOffset[PlayerPrefs.GetInt("EquipedWings")].y;
			Vector3 wingPos = player.transform.Find("LeftWing").transform.localPosition;
				wingPos.y = wingY;
				player.transform.Find("LeftWing").transform.localPosition = wingPos;

  			float  rwingY = arraysContainer.GetComponent<ShopArrays>().wingsOffset[PlayerPrefs.GetInt("EquipedWings")].y;
			Vector3 rwingPos = player.transform.Find("RightWing").transform.localPosition;
				rwingPos.y = rwingY;
				player.transform.Find("RightWing").transform.localPosition = rwingPos;
		}
	}
	
	/// <summary>
	/// Only an owned part is equipped, under the key chosen by its type. The wing offset is then
	/// refreshed from the equipped wings, so equipping a body or head leaves the offset unchanged.
	/// </summary>
	public virtual void EquipParts () 
	{
		
		string name = EventSystem.current.currentSelectedGameObject.transform.parent.name.ToString();
			
		int index = System.Int32.Parse(name);
		
		if (playerPartsOwned[index] == true)
		{

			if (playerPartsType[index] == 0)
				PlayerPrefs.SetInt("EquipedWings", System.Int32.Parse(name));
			else if (playerPartsType[index] == 1)
				PlayerPrefs.SetInt("EquipedBody", System.Int32.Parse(name));
			else if (playerPartsType[index] == 2)
				PlayerPrefs.SetInt("EquipedHead", System.Int32.Parse(name));
			
			float  wingY = arraysContainer.GetComponent<ShopArrays>().wingsOffset[PlayerPrefs.GetInt("EquipedWings")].y;
			Vector3 wingPos = player.transform.Find("LeftWing").transform.localPosition;
				wingPos.y = wingY;
				player.transform.Find("LeftWing").transform.localPosition = wingPos;

  			float  rwingY = arraysContainer.GetComponent<ShopArrays>().wingsOffset[PlayerPrefs.GetInt("EquipedWings")].y;
			Vector3 rwingPos = player.transform.Find("RightWing").transform.localPosition;
				rwingPos.y = rwingY;
				player.transform.Find("RightWing").transform.localPosition = rwingPos;
		}
		
		// The rebuild and the dialog run after either branch of the ownership check. Type 2 makes
		// the dialog take the name from playerPartsName.
		ResetCharacterPartsShop();	
		ShowEquipedObject(index, 2);	

		
	
	}
	
	/// <summary>
	/// Works like BuyPlayerParts, but on the upgrade arrays, with the index read from the clicked
	/// row's name.
	/// </summary>
	public virtual void BuyUpgrade  (int itemNumber) 
	{
		HideInfoPanel();

		string name = EventSystem.current.currentSelectedGameObject.transform.parent.name.ToString();
			
		if (upgradesPriceType[System.Int32.Parse(name)] == false)
			if(totalScore >= upgradesPrice[System.Int32.Parse(name)])
			{
				Destroy(EventSystem.current.currentSelectedGameObject.transform.parent.gameObject);
				upgradesOwned[System.Int32.Parse(name)] = true;
				totalScore -= upgradesPrice[System.Int32.Parse(name)];
				ShowBuyConfirmation(upgradesName[System.Int32.Parse(name)]);
				SavePrefs();
				// On a successful purchase the background list is rebuilt here. The upgrade list
				// is rebuilt below, whatever the outcome.
				ResetBackgroundsShop();

			}
			else
				ShowNoMoneyDialog(upgradesPrice[System.Int32.Parse(name)]);
			
		ResetUpgradesShop();
	}
	
	/// <summary>
	/// Every background gets a row, named with its index. A background that is owned loses its buy
	/// button and shows OWNED.
	/// </summary>
	public virtual void CreateBackgrounds () 
	{
		for (int i = 0; i < backgroundsName.Length; i++)
		{
			GameObject clone = Instantiate(mainBackground);
			clone.transform.SetParent(backgroundContentPanel);
			clone.transform.localScale = mainBackground.transform.localScale;
			clone.transform.position = mainBackground.transform.position;		
			
			clone.transform.Find("Icon").GetComponent<Image>().sprite = backgroundsSprite[i];
			clone.transform.Find("Name").GetComponent<Text>().text = backgroundsName[i];
			clone.transform.Find("Name").GetComponent<Text>().color = textColor;
			
			if (backgroundsOwned[i] == false)
				clone.transform.Find("Price").GetComponent<Text>().text = backgroundsPrice[i] + " P";
			else
				clone.transform.Find("Price").GetComponent<Text>().text = "OWNED";
			
			clone.transform.Find("Price").GetComponent<Text>().color = textColor;

			if (backgroundsOwned[i] == true)
				clone.transform.Find("BuyButton").gameObject.SetActive(false);
			

			clone.name = string.Empty + i;
		}
	}
	
	/// <summary>
	/// One row per background, so children 0 to Length-1 are removed.
	/// </summary>
	public virtual void DeleteBackgroundsShop () 
	{
		for (int i = 0; i < backgroundsName.Length; i++)
			Destroy(backgroundContentPanel.transform.GetChild(i).gameObject);	
	}
	
	public virtual void ResetBackgroundsShop () 
	{
		DeleteBackgroundsShop();
		CreateBackgroundShop();	
		totalScoreText.text = string.Empty + PlayerPrefs.GetInt("TotalScore");
	}
	
	/// <summary>
	/// Same purchase flow as the other Buy methods, on the background arrays.
	/// </summary>
	public virtual void BuyBackground (int itemNumber) 
	{
		HideInfoPanel();

		string name = EventSystem.current.currentSelectedGameObject.transform.parent.name.ToString();
			
		if (backgroundsPriceType[System.Int32.Parse(name)] == false)
			if(totalScore >= backgroundsPrice[System.Int32.Parse(name)])
			{
				Destroy(EventSystem.current.currentSelectedGameObject.transform.parent.gameObject);
				backgroundsOwned[System.Int32.Parse(name)] = true;
				totalScore -= backgroundsPrice[System.Int32.Parse(name)];
				ShowBuyConfirmation(backgroundsName[System.Int32.Parse(name)]);
				SavePrefs();
				ResetBackgroundsShop();

			}
			else
				ShowNoMoneyDialog(backgroundsPrice[System.Int32.Parse(name)]);
			
	}
	
	/// <summary>
	/// Shows the chosen background on the preview panel behind the equipped character. A white tint
	/// leaves the sprite's own colors unchanged; HidePrevisualizer restores the black tint and
	/// clears the sprite.
	/// </summary>
	public virtual void PrevBackgrounds () 
	{
		string name = EventSystem.current.currentSelectedGameObject.transform.parent.name.ToString();
			
		int index = System.Int32.Parse(name);

		previsualizerPanel.GetComponent<Image>().color = whiteColor;
		previsualizerPanel.GetComponent<Image>().sprite = backgroundsSprite[index];
		
		player.transform.Find("Hat").gameObject.GetComponent<SpriteRenderer>().sprite = objectsSprite[PlayerPrefs.GetInt("EquipedHat")];
			
		player.transform.Find("LeftWing").gameObject.GetComponent<SpriteRenderer>().sprite = playerPartsSprite[PlayerPrefs.GetInt("EquipedWings")];
		player.transform.Find("RightWing").gameObject.GetComponent<SpriteRenderer>().sprite = playerPartsRightSprite[PlayerPrefs.GetInt("EquipedWings")];
		player.transform.Find("Body").gameObject.GetComponent<SpriteRenderer>().sprite = playerPartsSprite[PlayerPrefs.GetInt("EquipedBody")];
		player.transform.Find("Head").gameObject.GetComponent<SpriteRenderer>().sprite = playerPartsSprite[PlayerPrefs.GetInt("EquipedHead")];
		
		previsualizerPanel.transform.Find("Title").GetComponent<Text>().text = backgroundsName[index];
			
		float  wingY = arraysContainer.GetComponent<ShopArrays>().wingsOffset[PlayerPrefs.GetInt("EquipedWings")].y;
		Vector3 wingPos = player.transform.Find("LeftWing").transform.localPosition;
			wingPos.y = wingY;
			player.transform.Find("LeftWing").transform.localPosition = wingPos;

		float  rwingY = arraysContainer.GetComponent<ShopArrays>().wingsOffset[PlayerPrefs.GetInt("EquipedWings")].y;
		Vector3 rwingPos = player.transform.Find("RightWing").transform.localPosition;
			rwingPos.y = rwingY;
			player.transform.Find("RightWing").transform.localPosition = rwingPos;
		
		previsualizerPanel.SetActive(true);	
			
		player.SetActive(true);
	}

	/// <summary>
	/// Builds only the hat rows.
	/// </summary>
	public virtual void CreateCharacterShop () 
	{		
		CreateHats();
	}
	
	/// <summary>
	/// Every hat gets a row. Type 0 entries are buyable. Any other type shows ACHIEVEMENT while
	/// unowned and never shows a buy button.
	/// </summary>
	public virtual void CreateHats () 
	{
		for (int i = 0; i < objectsName.Length; i++)
			if (objectsType[i] == 0)
			{
				GameObject clone1 = Instantiate(mainObject);
				clone1.transform.SetParent(hatsContentPanel);
				clone1.transform.localScale = mainObject.transform.localScale;
				clone1.transform.position = mainObject.transform.position;		

				// Entry 0's row hides its icon instead of showing a sprite.
				if (i != 0)
					clone1.transform.Find("Icon").GetComponent<Image>().sprite = objectsSprite[i];
				else
					clone1.transform.Find("Icon").gameObject.SetActive(false);

				clone1.transform.Find("Name").GetComponent<Text>().text = objectsName[i];
				clone1.transform.Find("Name").GetComponent<Text>().color = textColor;
				
				// Label priority is: unowned shows the price, equipped shows EQUIPED, anything
				// else shows OWNED. Because a missing EquipedHat key reads as 0, entry 0 shows as
				// equipped until a hat is equipped.
				if (objectsOwned[i] == false)
					clone1.transform.Find("Price").GetComponent<Text>().text = objectsPrice[i] + " P";
				else if (PlayerPrefs.GetInt("EquipedHat") == i)
				{
					clone1.transform.Find("Price").GetComponent<Text>().text = "EQUIPED";
					clone1.GetComponent<Image>().color = equipedColor;
				}	
				else if (objectsOwned[i] == true)
					clone1.transform.Find("Price").GetComponent<Text>().text = "OWNED";
					
						
				clone1.transform.Find("Price").GetComponent<Text>().color = textColor;
				
				if (objectsOwned[i] == true)
				{
					clone1.transform.Find("BuyButton").gameObject.SetActive(false);
					clone1.transform.Find("EquipButton").gameObject.SetActive(true);
				}

				clone1.name = string.Empty + i;
				
				// Even-indexed rows that are not equipped get objectColor, which stripes the list.
				// For example, row 4 is tinted when unequipped, row 5 keeps the template color,
				// and the equipped row keeps equipedColor.
				if (i%2 == 0)
					if (PlayerPrefs.GetInt("EquipedHat") != i)
						clone1.GetComponent<Image>().color = objectColor;
				
				
			}
		else
			{
				GameObject clone1 = Instantiate(mainObject);
				clone1.transform.SetParent(hatsContentPanel);
				clone1.transform.localScale = mainObject.transform.localScale;
				clone1.transform.position = mainObject.transform.position;		
				
				clone1.transform.Find("Icon").GetComponent<Image>().sprite = objectsSprite[i];
				clone1.transform.Find("Name").GetComponent<Text>().text = objectsName[i];
				clone1.transform.Find("Name").GetComponent<Text>().color = textColor;
				
				if (objectsOwned[i] == false)
					clone1.transform.Find("Price").GetComponent<Text>().text = "ACHIEVEMENT";
				else if (PlayerPrefs.GetInt("EquipedHat") == i)
				{
					clone1.transform.Find("Price").GetComponent<Text>().text = "EQUIPED";
					clone1.GetComponent<Image>().color = equipedColor;
				}		
				else if (objectsOwned[i] == true)
					clone1.transform.Find("Price").GetComponent<Text>().text = "OWNED";
				
				clone1.transform.Find("Price").GetComponent<Text>().color = textColor;
				
				// Achievement rows never show a buy button, so the only way to own them is through
				// the flags set in LoadPrefs and SavePrefs.
				clone1.transform.Find("BuyButton").gameObject.SetActive(false);
				
				if (objectsOwned[i] == true)
				{
					clone1.transform.Find("BuyButton").gameObject.SetActive(false);
					clone1.transform.Find("EquipButton").gameObject.SetActive(true);
				}
					
				clone1.name = string.Empty + i;
				
				if (i%2 == 0)
					if (PlayerPrefs.GetInt("EquipedHat") != i)
						clone1.GetComponent<Image>().color = objectColor;
			}
	}
	
	/// <summary>
	/// One row per hat, so children 0 to Length-1 are removed.
	/// </summary>
	public virtual void DeleteHatsShop () 
	{
		for (int i = 0; i < objectsName.Length; i++)
			Destroy(hatsContentPanel.transform.GetChild(i).gameObject);
	}
	
	public virtual void ResetHatsShop () 
	{
			DeleteHatsShop();
			CreateHats();	
			totalScoreText.text = string.Empty + PlayerPrefs.GetInt("TotalScore");
	}
	
	/// <summary>
	/// Same purchase flow as the other Buy methods, on the hat arrays; on success the hat list is
	/// rebuilt.
	/// </summary>
	public virtual void BuyCharacterObjects (int itemNumber) 
	{
		HideInfoPanel();

		string name = EventSystem.current.currentSelectedGameObject.transform.parent.name.ToString();
			
		if (objectsPriceType[System.Int32.Parse(name)] == false)
			if(totalScore >= objectsPrice[System.Int32.Parse(name)])
			{
				Destroy(EventSystem.current.currentSelectedGameObject.transform.parent.gameObject);
				objectsOwned[System.Int32.Parse(name)] = true;
				totalScore -= objectsPrice[System.Int32.Parse(name)];
				ShowBuyConfirmation(objectsName[System.Int32.Parse(name)]);
				SavePrefs();
				ResetHatsShop();

			}
			else
				ShowNoMoneyDialog(objectsPrice[System.Int32.Parse(name)]);
		
	}
	
	/// <summary>
	/// No ownership check is made here. CreateHats turns on the equip button only on owned rows.
	/// </summary>
	public virtual void  EquipCharacterObjects (int itemNumber) 
	{
		HideInfoPanel();

		string name = EventSystem.current.currentSelectedGameObject.transform.parent.name.ToString();
			
		if (!PlayerPrefs.HasKey("EquipedHat"))
			PlayerPrefs.SetInt("EquipedHat", 0);
		
		// Stores the row's catalog index. The rebuild then relabels that row EQUIPED, and type 0
		// makes the dialog use objectsName.
		PlayerPrefs.SetInt("EquipedHat", System.Int32.Parse(name));
		ResetHatsShop();	
		ShowEquipedObject(System.Int32.Parse(name), 0);	
		Debug.Log("Equiped Hat: " + PlayerPrefs.GetInt("EquipedHat"));
	}

	/// <summary>
	/// Each Open method hides the other four panels, shows its own panel, sets the title, clears
	/// mainMenu, shows the return arrow and turns on the info button.
	/// </summary>
	public virtual void OpenBackground () 
	{
		characterPanel.SetActive(false);
		mainMenuPanel.SetActive(false);
		upgradePanel.SetActive(false);
		hatsPanel.SetActive(false);
		backgroundPanel.SetActive(true);
		
		topBarText.text = "BACKGROUND";
		mainMenu = false;
		actionButton.image.sprite = returnArrow;
		
		infoButton.SetActive(true);
	}
	
	public virtual void OpenCharacter () 
	{
		mainMenuPanel.SetActive(false);
		backgroundPanel.SetActive(false);
		upgradePanel.SetActive(false);
		hatsPanel.SetActive(false);
		characterPanel.SetActive(true);
		
		topBarText.text = "CHARACTER";
		mainMenu = false;
		actionButton.image.sprite = returnArrow;
		
		infoButton.SetActive(true);
	}
	
	public virtual void OpenUpgrade () 
	{
		mainMenuPanel.SetActive(false);
		backgroundPanel.SetActive(false);
		characterPanel.SetActive(false);
		hatsPanel.SetActive(false);
		upgradePanel.SetActive(true);
		
		topBarText.text = "UPGRADES";
		mainMenu = false;
		actionButton.image.sprite = returnArrow;
		
		infoButton.SetActive(true);
	}

	public virtual void OpenHats () 
	{
		mainMenuPanel.SetActive(false);
		backgroundPanel.SetActive(false);
		upgradePanel.SetActive(false);
		characterPanel.SetActive(false);
		hatsPanel.SetActive(true);
		
		topBarText.text = "HATS";
		mainMenu = false;
		actionButton.image.sprite = returnArrow;
		
		infoButton.SetActive(true);
	}

	/// <summary>
	/// Closes the info panel first, then shows only the menu panel and restores the cross icon and
	/// the SHOP title.
	/// </summary>
	public virtual void OpenMainMenu () 
	{
		HideInfoPanel();
		characterPanel.SetActive(false);
		backgroundPanel.SetActive(false);
		upgradePanel.SetActive(false);
		hatsPanel.SetActive(false);
		mainMenuPanel.SetActive(true);
	
		topBarText.text = "SHOP";
		mainMenu = true;
		actionButton.image.sprite = cross;
		
		infoButton.SetActive(false);
	}
	
	/// <summary>
	/// On the main menu it loads the scene at build index 1; inside a category it goes back to the
	/// main menu.
	/// </summary>
	public virtual void ActionButtonFunction () 
	{
		HideInfoPanel();

		if (mainMenu)
			 Application.LoadLevel(1);
		else
			OpenMainMenu();
	}
	
	/// <summary>
	/// Reuses the shared dialog: it sets the title and text, shows the text and the accept panel,
	/// and hides the yes/no panel. A price of 750 reads "YOU NEED AT LEAST 750 POINTS TO BUY THIS
	/// OBJECT".
	/// </summary>
	public virtual void ShowNoMoneyDialog (int requiredMoney) 
	{
		genericDialogPanel.transform.Find("GenericDialog").Find("Title").GetComponent<Text>().text = "NOT ENOUGH SCORE";
		genericDialogPanel.transform.Find("GenericDialog").Find("Text").GetComponent<Text>().text = "YOU NEED AT LEAST " + requiredMoney + " POINTS TO BUY THIS OBJECT";
   
		genericDialogPanel.transform.Find("GenericDialog").Find("Text").gameObject.SetActive(true);
		genericDialogPanel.transform.Find("GenericDialog").Find("YesNoPanel").gameObject.SetActive(false);
  		genericDialogPanel.transform.Find("GenericDialog").Find("AcceptPanel").gameObject.SetActive(true);
		genericDialogPanel.SetActive(true);
	}
	
	/// <summary>
	/// Buys hat entry index directly. It destroys the clicked row, marks the entry owned, subtracts
	/// objectsPrice[index], saves and rebuilds the hat list; it shows no dialog.
	/// </summary>
	public virtual void ShowConfirmBuyDialog (int index, string objectName, int objectPrice) 
	{
		Destroy(EventSystem.current.currentSelectedGameObject.transform.parent.gameObject);
		objectsOwned[index] = true;
		totalScore -= objectsPrice[index];
		SavePrefs();
		ResetHatsShop();
	}
	
	/// <summary>
	/// type selects the name array: 0 for hats, 1 for backgrounds, 2 for player parts. Any other
	/// value leaves the previous dialog text in place while still showing the panel.
	/// </summary>
	public virtual void ShowEquipedObject (int index, int type) 
	{
		genericDialogPanel.transform.Find("GenericDialog").Find("Title").GetComponent<Text>().text = "CONGRATULATIONS";
		
		if(type == 0)
			genericDialogPanel.transform.Find("GenericDialog").Find("Text").GetComponent<Text>().text = "YOU HAVE SUCCESSFULLY EQUIPED \n\n" + objectsName[index];
		else if(type == 1)
			genericDialogPanel.transform.Find("GenericDialog").Find("Text").GetComponent<Text>().text = "YOU HAVE SUCCESSFULLY EQUIPED \n\n" + backgroundsName[index];
		else if(type == 2)
			genericDialogPanel.transform.Find("GenericDialog").Find("Text").GetComponent<Text>().text = "YOU HAVE SUCCESSFULLY EQUIPED \n\n" + playerPartsName[index];
		
        genericDialogPanel.transform.Find("GenericDialog").Find("Text").gameObject.SetActive(true);
		genericDialogPanel.transform.Find("GenericDialog").Find("YesNoPanel").gameObject.SetActive(false);
  		genericDialogPanel.transform.Find("GenericDialog").Find("AcceptPanel").gameObject.SetActive(true);
		genericDialogPanel.SetActive(true);
	}
	
	/// <summary>
	/// Same dialog layout as the other Show methods, with the purchase message and the item's name.
	/// </summary>
	public virtual void ShowBuyConfirmation (string name) 
	{
		genericDialogPanel.transform.Find("GenericDialog").Find("Title").GetComponent<Text>().text = "CONGRATULATIONS";
		genericDialogPanel.transform.Find("GenericDialog").Find("Text").GetComponent<Text>().text = "YOU HAVE SUCCESSFULLY PURCHASED \n\n" + name;
        genericDialogPanel.transform.Find("GenericDialog").Find("Text").gameObject.SetActive(true);
		genericDialogPanel.transform.Find("GenericDialog").Find("YesNoPanel").gameObject.SetActive(false);
  		genericDialogPanel.transform.Find("GenericDialog").Find("AcceptPanel").gameObject.SetActive(true);
		genericDialogPanel.SetActive(true);
	}
	
	public virtual void HideDialog () 
	{
		genericDialogPanel.SetActive(false);
	}
	
	/// <summary>
	/// Toggles the info panel based on infoPanelOpened.
	/// </summary>
	public virtual void ManageInfoPanel () 
	{
		if (infoPanelOpened)
			HideInfoPanel();
		else
			ShowInfoPanel();
	}
	
	/// <summary>
	/// Turns on the Animator, which the scene may start disabled, and sets Fading. The text shows
	/// the in-memory totalScore.
	/// </summary>
	public virtual void ShowInfoPanel () 
	{
		infoPanel.GetComponent<Animator>().enabled = true;
		infoPanel.GetComponent<Animator>().SetBool("Fading",true);
		infoPanel.transform.Find("Text").GetComponent<Text>().text = string.Empty + totalScore;
		infoPanelOpened = true;
	}
	
	/// <summary>
	/// Leaves the Animator enabled and only clears Fading. Calling it while the panel is already
	/// closed sets the same values again.
	/// </summary>
	public virtual void HideInfoPanel () 
	{
		infoPanel.GetComponent<Animator>().SetBool("Fading",false);
		infoPanelOpened = false;
	}
	
	/// <summary>
	/// Hat preview: only the Hat sprite is replaced. The other slots keep the sprites already on
	/// the character, which HidePrevisualizer resets to the equipped parts. The wings use the
	/// equipped wings' offset.
	/// </summary>
	public virtual void ShowPrevisualizer () 
	{
		string name = EventSystem.current.currentSelectedGameObject.transform.parent.name.ToString();
			
		int index = System.Int32.Parse(name);
		
		player.transform.Find("Hat").gameObject.GetComponent<SpriteRenderer>().sprite = objectsSprite[index];

		float  wingY = arraysContainer.GetComponent<ShopArrays>().wingsOffset[PlayerPrefs.GetInt("EquipedWings")].y;
		Vector3 wingPos = player.transform.Find("LeftWing").transform.localPosition;
			wingPos.y = wingY;
			player.transform.Find("LeftWing").transform.localPosition = wingPos;

  		float  rwingY = arraysContainer.GetComponent<ShopArrays>().wingsOffset[PlayerPrefs.GetInt("EquipedWings")].y;
		Vector3 rwingPos = player.transform.Find("RightWing").transform.localPosition;
			rwingPos.y = rwingY;
			player.transform.Find("RightWing").transform.localPosition = rwingPos;

		previsualizerPanel.transform.Find("Title").GetComponent<Text>().text = objectsName[index];
		
		previsualizerPanel.SetActive(true);	
			
		player.SetActive(true);
	}
	
	/// <summary>
	/// Closes the preview and puts back everything the preview methods change: the panel's black
	/// tint, its empty sprite, and all five slots drawn from the equipped indices. Wing offsets are
	/// not reset here.
	/// </summary>
	public virtual void HidePrevisualizer () 
	{
		previsualizerPanel.SetActive(false);
		player.SetActive(false);
		previsualizerPanel.GetComponent<Image>().color = blackColor;
		previsualizerPanel.GetComponent<Image>().sprite = null;
		player.transform.Find("Hat").gameObject.GetComponent<SpriteRenderer>().sprite = objectsSprite[PlayerPrefs.GetInt("EquipedHat")];
		
		player.transform.Find("LeftWing").gameObject.GetComponent<SpriteRenderer>().sprite = playerPartsSprite[PlayerPrefs.GetInt("EquipedWings")];
		player.transform.Find("RightWing").gameObject.GetComponent<SpriteRenderer>().sprite = playerPartsRightSprite[PlayerPrefs.GetInt("EquipedWings")];
		player.transform.Find("Body").gameObject.GetComponent<SpriteRenderer>().sprite = playerPartsSprite[PlayerPrefs.GetInt("EquipedBody")];
		player.transform.Find("Head").gameObject.GetComponent<SpriteRenderer>().sprite = playerPartsSprite[PlayerPrefs.GetInt("EquipedHead")];
		
	}

}
