/*
 * Runs the story-notes screen for three heroes. Each hero has a scroll-snap page and a grid of up
 * to 13 note slots that can be bought with gold, read in a panel, and used to unlock the second
 * and third hero. All progress is kept in PlayerPrefs. "hero1".."hero3" count the notes owned, and
 * each "NreadHeroNotesI" key moves from 1 (bought, unread) to 2 (opened) to 3 (closed and
 * counted). Update follows the current scroll page and calls ClickOne, ClickTwo or ClickThree,
 * which reset the grid, reopen owned slots and highlight unread ones. Three pulse coroutines
 * animate the hero buttons in turn through shared flags. setTextStorys fills the note texts per
 * language, and getLanguageStorys copies the chosen language into the arrays that are shown.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Analytics;

/// <summary>
/// Unity calls Start once before the first Update, then calls Update every frame. All public
/// references are scene objects assigned in the Inspector, and most methods use them without null
/// checks, so each one must be set before the screen runs.
/// </summary>
public class notes_system_script: MonoBehaviour
{
	private int number;
	private Text[] tmp;
	/// <summary>
	/// These three labels show "owned/13" for heroes 1, 2 and 3. storyClick writes them from the
	/// "hero1".."hero3" counts, so they only update when storyClick runs, including after a
	/// purchase.
	/// </summary>
	public Text notesOpenHeroOne;
	public Text notesOpenHeroTwo;
	public Text notesOpenHeroThree;
	/// <summary>
	/// notesSprites, buttons, buyButton and images all use the same slot index 0..12. getSprite
	/// walks buttons.Length and indexes notesSprites with it. checkOpenNotes indexes notesSprites,
	/// buttons and buyButton up to the owned count. newNotes and CloseNotes index images up to 12.
	/// Each array therefore needs at least as many entries as the index that reaches it.
	/// </summary>
	public Image[] notesSprites;
	public Button[] buttons;
	/// <summary>
	/// Per-slot tint images. Alpha 1 marks a note that was bought but not yet read. Alpha 130/255
	/// (about 0.51) marks every other state; newNotes and CloseNotes set these values.
	/// </summary>
	public Image[] images;
	/// <summary>
	/// Header sprites for the three pages. ClickOne, ClickTwo and ClickThree swap the header so it
	/// matches the hero whose page is shown.
	/// </summary>
	public Sprite slideOne;
	public Sprite slideTwo;
	public Sprite slideThree;
	public Image header;
	/// <summary>
	/// Parent of the slot buttons. Update deactivates it while the scroll view reports a drag and
	/// reactivates it otherwise.
	/// </summary>
	public GameObject buttonsBody;
	/// <summary>
	/// Slot art for an owned note of each hero. checkOpenNotes receives one of these per hero, and
	/// getSprite first resets every slot to closeNotes.
	/// </summary>
	public Sprite hywer;
	public Sprite iri;
	public Sprite weg;
	public Sprite closeNotes;
	/// <summary>
	/// Selected hero, 1 to 3. It is 0 until Start sets it to 1. notesClick uses it to pick the
	/// story array and key prefix, and buyNote uses it to pick which hero's count and note key to
	/// write.
	/// </summary>
	private int isHero;

	public GameObject notesPanel;
	/// <summary>
	/// One-based slot number of the note to show, set by getNumberNotes. notesClick subtracts one
	/// to index both the story array and the "readHeroNotes" key suffix.
	/// </summary>
	private int numberNotes;
	public Text notesPanelTXT;
	public GameObject scrollStoryPanel;
	/// <summary>
	/// The ScrollSnapRect on scrollStoryPanel, cached in Start. Update and the three Click methods
	/// call it, so Start must have run before any of them.
	/// </summary>
	private ScrollSnapRect script;
	/// <summary>
	/// Latches for the page now handled: isH for page 0, isI for page 1, isW for page 2. They make
	/// Update run each page's Click method once per arrival on that page instead of every frame.
	/// </summary>
	private bool isH;
	private bool isW;
	private bool isI;
	/// <summary>
	/// The choice buttons and lock overlays for heroes 2 and 3. isOpenHero enables the buttons and
	/// hides the overlays once the unlock condition in PlayerPrefs holds.
	/// </summary>
	public Button choiseHero2;
	public Button choiseHero3;
	public Image closeImgHero2;
	public Image closeImgHero3;
	/// <summary>
	/// Pulse images for the three hero buttons, each with a matching "Down" image. Update starts a
	/// pulse only when both images of a pair are enabled and that pair's running flag is false.
	/// </summary>
	public Image clickEffect_1;
	public Image clickEffect_2;
	public Image clickEffect_3;
	public Image clickEffectDown_1;
	public Image clickEffectDown_2;
	public Image clickEffectDown_3;

	/// <summary>
	/// Enabled by isOpenHero when hero 2 or hero 3 unlocks. pulseOne and pulseTwo read these
	/// enabled states to decide whether to pass the pulse on to the next hero or loop back.
	/// </summary>
	public Image clickBtnEnabled2;
	public Image clickBtnEnabled3;

	/// <summary>
	/// Upgrade and story buttons for heroes 2 and 3. Like the choice buttons, they are switched on
	/// in isOpenHero.
	/// </summary>
	public Button upHero2;
	public Button upHero3;
	/// <summary>
	/// Page objects for heroes 3 and 2. isOpenHero moves each one under parentContainer and
	/// activates it when its hero unlocks.
	/// </summary>
	public GameObject W;
	public GameObject I;

	public GameObject parentContainer;
	public Button storyHero2;
	public Button storyHero3;
	/// <summary>
	/// One buy button per slot. checkOpenNotes shows them all, then hides the ones for slots
	/// already owned, so only unowned slots offer a purchase.
	/// </summary>
	public GameObject[] buyButton;
	public GameObject buyNoteInfo;
	public GameObject shopPanel;
	/// <summary>
	/// Info buttons for the locked heroes. infoPanel2 and infoPanel3 fill the shared info panel
	/// with the unlock requirement, and isOpenHero disables each button once its hero is open.
	/// </summary>
	public Button infoBtn2;
	public Button infoBtn3;
	public GameObject infoPanel;
	public Text textMessagesInfo;
	/// <summary>
	/// Pulse turn flags. A false value lets Update start that hero's pulse. isEffectOne starts
	/// false while isEffectTwo and isEffectThree start true, so pulseOne always runs first and the
	/// others only start when a pulse clears their flag.
	/// </summary>
	private bool isEffectOne;
	public Text textAboutOpenedHero;
	public GameObject panelMSG;
	/// <summary>
	/// The three unsuffixed arrays hold the texts shown on screen. The RU and ENG arrays are the
	/// sources that getLanguageStorys copies from, always 13 entries per hero, one per note slot.
	/// </summary>
	private string[] StoryHywer = new string[13];
	private string[] StoryIri = new string[13];
	private string[] StoryWeg = new string[13];
	private string[] StoryHywerENG = new string[13];
	private string[] StoryIriENG = new string[13];
	private string[] StoryWegENG = new string[13];
	private string[] StoryHywerRU = new string[13];
	private string[] StoryIriRU = new string[13];
	private string[] StoryWegRU = new string[13];
	private bool isEffectTwo = true;
	private bool isEffectThree = true;

	/// <summary>
	/// Sets up the screen on hero 1 in the same order as ClickOne, except that the scroll view is
	/// not asked to move. The order matters: script must be cached before anything else uses it,
	/// and getSprite must reset the grid before checkOpenNotes reopens owned slots. setTextStorys
	/// only fills the RU and ENG source arrays. The shown arrays stay empty until storyClick,
	/// through getLanguageStorys, copies one language into them.
	/// </summary>
	public void Start ()
	{
		script = scrollStoryPanel.GetComponent<ScrollSnapRect> ();
		header.sprite = slideOne;
		getSprite (); 
		checkOpenNotes (1,hywer);
		isHero = 1;
		newNotes (1);
		setTextStorys ();
	}

	/// <summary>
	/// This fades both click images of button one from alpha 255 to 5 in 10 steps of 25, then back
	/// to 255. It takes 21 steps of 0.04 s, about 0.84 s in all.
	/// </summary>
	IEnumerator pulseOne ()
	{
		// Marks pulse one as running so Update does not start it again. It also sets isEffectThree
		// so a third pulse cannot start while this one plays.
		isEffectOne = true;
		isEffectThree = true;
		float alfaOne = 255f;
		for (int i = 0; i < 10; i++) {

			clickEffectDown_1.color = new Color (1f, 1f, 1f, alfaOne / 255f);
			clickEffect_1.color = new Color (1f, 1f, 1f, alfaOne / 255f);
			alfaOne = alfaOne - 25f;
			yield return new WaitForSeconds (0.04f);
		}

		for (int i = 0; i <= 10; i++) {

			clickEffectDown_1.color = new Color (1f, 1f, 1f, alfaOne / 255f);
			clickEffect_1.color = new Color (1f, 1f, 1f, alfaOne / 255f);
			alfaOne = alfaOne + 25f;
			yield return new WaitForSeconds (0.04f);
		}
		// Decides where the pulse goes next. If hero 2 is still locked, it waits 1.6 s and clears
		// isEffectOne, so pulseOne repeats about every 0.84 + 1.6 = 2.44 s. If hero 2 is open, it
		// clears isEffectTwo instead, and Update starts pulseTwo on the next frame while
		// isEffectOne stays true.
		if (!clickBtnEnabled2.enabled) {
			yield return new WaitForSeconds (1.6f);
			isEffectOne = false;
		} else {
			isEffectTwo = false;
		}
	}

	/// <summary>
	/// Same fade-out and fade-in as pulseOne, applied to the second pair of click images. It runs
	/// only after pulseOne clears isEffectTwo, and only while both second-pair images are enabled.
	/// </summary>
	IEnumerator pulseTwo ()
	{
		// Keeps pulse one blocked and marks pulse two as running for the whole fade.
		isEffectOne = true;
		isEffectTwo = true;

		float alfaTwo = 255f;
		for (int i = 0; i < 10; i++) {

			clickEffectDown_2.color = new Color (1f, 1f, 1f, alfaTwo / 255f);
			clickEffect_2.color = new Color (1f, 1f, 1f, alfaTwo / 255f);
			alfaTwo = alfaTwo - 25f;
			yield return new WaitForSeconds (0.04f);
		}
		for (int i = 0; i <= 10; i++) {

			clickEffectDown_2.color = new Color (1f, 1f, 1f, alfaTwo / 255f);
			clickEffect_2.color = new Color (1f, 1f, 1f, alfaTwo / 255f);
			alfaTwo = alfaTwo + 25f;
			yield return new WaitForSeconds (0.04f);
		}
		// If hero 3 is locked, the turn returns to hero 1 after 0.8 s by clearing isEffectOne,
		// giving a 1→2→1 cycle. If hero 3 is open, clearing isEffectThree passes the turn to
		// pulseThree.
		if (!clickBtnEnabled3.enabled) {
			yield return new WaitForSeconds (0.8f);
			isEffectOne = false;
		} else {
			isEffectThree = false;
		}
	}

	/// <summary>
	/// Final step of the 1→2→3 chain, using the third pair of click images and the same 21 steps of
	/// 0.04 s as the other pulses.
	/// </summary>
	IEnumerator pulseThree ()
	{
		// Marks pulse three as running and keeps pulse two blocked, so neither restarts during the
		// fade.
		isEffectThree = true;
		isEffectTwo = true;
		float alfaTree = 255f;
		for (int i = 0; i < 10; i++) {

			clickEffectDown_3.color = new Color (1f, 1f, 1f, alfaTree / 255f);
			clickEffect_3.color = new Color (1f, 1f, 1f, alfaTree / 255f);
			alfaTree = alfaTree - 25f;
			yield return new WaitForSeconds (0.04f);
		}

		for (int i = 0; i <= 10; i++) {

			clickEffectDown_3.color = new Color (1f, 1f, 1f, alfaTree / 255f);
			clickEffect_3.color = new Color (1f, 1f, 1f, alfaTree / 255f);
			alfaTree = alfaTree + 25f;
			yield return new WaitForSeconds (0.04f);
		}
		// Clearing isEffectOne hands the turn back to pulseOne, which closes the cycle 1→2→3→1
		// when both heroes are open. isEffectTwo and isEffectThree stay true until pulseOne and
		// pulseTwo clear them again.
		isEffectOne = false;
	}

	/// <summary>
	/// Each frame this reads the page and drag state from the scroll view, runs the selection for a
	/// newly reached page, shows or hides the slot buttons, and starts any pulse whose turn has
	/// come.
	/// </summary>
	void Update ()
	{
		// Any page number other than 0, 1 or 2 matches none of the checks below, so nothing is
		// selected for it.
		int page = script.GetCurrentPage ();	
		bool isdrag = script.GetisDrag ();
		// Example: moving from page 0 to page 1 finds isI false, so ClickTwo runs once and isI is
		// set, which blocks repeats. isH is cleared at the same time, so going back to page 0 runs
		// ClickOne again. On the first frame isH is false, so ClickOne runs even though Start has
		// already set up hero 1.
		if (page == 0 && !isH) {
			ClickOne ();
			isH = true;
			isW = false;
			isI = false;
		}
		if (page == 1 && !isI) {
			ClickTwo ();
			isH = false;
			isW = false;
			isI = true;
		}
		if (page == 2 && !isW) {
			ClickThree ();
			isH = false;
			isW = true;
			isI = false;
		}
		// Hides the slot buttons while the player drags between pages and shows them again once
		// the drag ends.
		if (isdrag) {
			buttonsBody.SetActive (false);
		} else {
			buttonsBody.SetActive (true);
		}
		// StartCoroutine is given the method name as a string, so renaming a pulse method without
		// changing these strings would stop it from starting. The running flags prevent a second
		// copy from starting while one is active.
		if (clickEffectDown_1.enabled && clickEffect_1.enabled && !isEffectOne) {
			StartCoroutine ("pulseOne");
		}
		if (clickEffectDown_2.enabled && clickEffect_2.enabled && !isEffectTwo) {
			StartCoroutine ("pulseTwo");
		}

		if (clickEffectDown_3.enabled && clickEffect_3.enabled && !isEffectThree) {
			StartCoroutine ("pulseThree");
		}
	}

	/// <summary>
	/// Selects hero 1. The scroll view is asked to move to page 0, which is also the page Update
	/// saw when it called this. The grid is reset, slots are reopened up to "hero1", and unread
	/// notes are highlighted. getSprite must run before checkOpenNotes, or slots left open for a
	/// hero with more notes would stay open for one with fewer.
	/// </summary>
	public void ClickOne ()
	{
		script.setLerpToPage (0);
		header.sprite = slideOne;
		getSprite ();
		checkOpenNotes (1, hywer);
		isHero = 1;
		newNotes (1);
	}

	/// <summary>
	/// Selects hero 2 with the same steps as ClickOne, using page 1, slideTwo, the iri slot art and
	/// key prefix 2.
	/// </summary>
	public void ClickTwo ()
	{
		script.setLerpToPage (1);
		header.sprite = slideTwo;
		getSprite (); 
		checkOpenNotes (2, iri);
		isHero = 2;
		newNotes (2);
	}

	/// <summary>
	/// Selects hero 3 with the same steps, using page 2, slideThree, the weg slot art and key
	/// prefix 3.
	/// </summary>
	public void ClickThree ()
	{
		script.setLerpToPage (2);
		header.sprite = slideThree;
		getSprite (); 
		checkOpenNotes (3, weg);
		isHero = 3;
		newNotes (3);
	}

	/// <summary>
	/// Sets every slot to the closed-note art and disables its button, so nothing can be clicked
	/// until checkOpenNotes reopens the owned slots for the current hero.
	/// </summary>
	public void getSprite ()
	{
		for (int i = 0; i < buttons.Length; i++) {
			notesSprites [i].sprite = closeNotes;
			buttons [i].enabled = false;
		}
	}

	/// <summary>
	/// Reopens the first N slots, where N is the saved count "hero" + i. Example: with "hero2" = 3,
	/// every buy button is first shown, then slots 0, 1 and 2 get needSprite, become clickable and
	/// lose their buy button, while slots from 3 on keep the closed art and buy button. A missing
	/// key reads as 0, so no slot opens. A count larger than an array's length would index past
	/// that array.
	/// </summary>
	public void checkOpenNotes (int i, Sprite needSprite)
	{
		for (int j = 0; j < buyButton.Length; j++) {
			buyButton [j].SetActive (true);
		}
		int tmpOpenHero = PlayerPrefs.GetInt ("hero" + i);
		for (int j = 0; j < tmpOpenHero; j++) {
			notesSprites [j].sprite = needSprite;
			buttons [j].enabled = true;
			buyButton [j].SetActive (false);
		}


	}

	/// <summary>
	/// Refreshes the three "owned/13" labels (a missing key shows as "0/13") and reloads the shown
	/// note texts for the saved language. buyNote calls this after a purchase so both the labels
	/// and the texts stay current.
	/// </summary>
	public void storyClick ()
	{
		notesOpenHeroOne.text = PlayerPrefs.GetInt ("hero1") + "/13";
		notesOpenHeroTwo.text = PlayerPrefs.GetInt ("hero2") + "/13";
		notesOpenHeroThree.text = PlayerPrefs.GetInt ("hero3") + "/13";
		getLanguageStorys ();
	}

	/// <summary>
	/// Shows the text of the selected note and moves its key from 1 to 2. Precondition: numberNotes
	/// is 1..13, so numberNotes - 1 is a valid index for both the array and the key. Example:
	/// isHero 2 and numberNotes 5 show StoryIri[4] and change "2readHeroNotes4" from 1 to 2. A note
	/// already at 3 stays at 3, so reading it again is not counted twice. If isHero is 0, the panel
	/// opens with its previous text.
	/// </summary>
	public void notesClick ()
	{
		notesPanel.SetActive (true);
		if (isHero == 1) {
			notesPanelTXT.text = StoryHywer [(numberNotes - 1)];
			if (PlayerPrefs.GetInt ("1readHeroNotes" + (numberNotes - 1)) == 1) {
				PlayerPrefs.SetInt ("1readHeroNotes" + (numberNotes - 1), 2);
			}
		}
		if (isHero == 2) {
			
			notesPanelTXT.text = StoryIri [(numberNotes - 1)];
			if (PlayerPrefs.GetInt ("2readHeroNotes" + (numberNotes - 1)) == 1) {
				PlayerPrefs.SetInt ("2readHeroNotes" + (numberNotes - 1), 2);
			}
		}
		if (isHero == 3) {
			notesPanelTXT.text = StoryWeg [(numberNotes - 1)];
			if (PlayerPrefs.GetInt ("3readHeroNotes" + (numberNotes - 1)) == 1) {
				PlayerPrefs.SetInt ("3readHeroNotes" + (numberNotes - 1), 2);
			}
		}
	}

	/// <summary>
	/// Clears the panel text, then checks all 39 note keys (heroes 1 to 3, slots 0 to 12). Every
	/// key at 2, meaning opened since the last close, is counted once in "readStoryHero" + j, its
	/// slot is dimmed, and the key moves to 3. Unlock checks compare keys to 3, so a note only
	/// counts toward unlocking after the panel is closed here. isShowMessage runs last so it sees
	/// the updated keys.
	/// </summary>
	public void CloseNotes ()
	{
		notesPanelTXT.text = string.Empty;
		for (int j = 1; j < 4; j++) {
			for (int i = 0; i < 13; i++) {
				if (PlayerPrefs.GetInt (j + "readHeroNotes" + i) == 2) {

					// The first pass of the loop has j = 1 and i = 0. If "1readHeroNotes0" is 2 at
					// that point, the event is sent and the key becomes 3 in the same pass, so
					// every later pass sees 3. The event is therefore sent only on the close that
					// finishes the first hero-1 note.
					if (PlayerPrefs.GetInt ("1readHeroNotes0") == 2) {
						Analytics.CustomEvent ("Players who have read the first note");
					}
                    // Adds one to the per-hero counter of read notes for each key that moves from
                    // 2 to 3 during this close.
                    PlayerPrefs.SetInt("readStoryHero" + j,PlayerPrefs.GetInt("readStoryHero" + j) + 1);
					// images is one grid shared by all heroes, so this dims slot i whichever
					// hero's key j matched. With at most one note opened per panel, that is the
					// slot just read.
					images [i].color = new Color (1f, 1f, 1f, 130f / 255f);
					// Setting the key to 3 keeps later closes from counting this note again,
					// because only keys at 2 are processed.
					PlayerPrefs.SetInt (j + "readHeroNotes" + i, 3);

				}
			} 
		}

		notesPanel.SetActive (false);
		isShowMessage ();
	}

	/// <summary>
	/// Stores the one-based slot number for the next notesClick. No range check is made here, so
	/// the value passed must be 1..13.
	/// </summary>
	public void getNumberNotes (int i)
	{
		numberNotes = i;
	}

	/// <summary>
	/// The parameter hides the field of the same name, so the tint follows the hero passed in, not
	/// the selected one. Only keys equal to 1 (bought but never opened) get full alpha. Values 0, 2
	/// and 3 get 130/255. Example: with "1readHeroNotes2" = 1 and all other hero-1 keys at 3, only
	/// slot 2 is bright.
	/// </summary>
	public void newNotes (int isHero)
	{
		for (int i = 0; i < 13; i++) {
			if (PlayerPrefs.GetInt (isHero + "readHeroNotes" + i) == 1) {
				images [i].color = new Color (1f, 1f, 1f, 1f); 
			} else {
				images [i].color = new Color (1f, 1f, 1f, 130f / 255f); 
			} 
		}

	}

	/// <summary>
	/// Changes the scroll view once heroes unlock. Both checks run in order, so when both hold, the
	/// later calls win and the view ends on page 1. Both read keys that only CloseNotes sets to 3,
	/// so this only reflects notes that have been read and closed.
	/// </summary>
	public void checkIsOpenHero ()
	{
		if (PlayerPrefs.GetInt ("1readHeroNotes4") == 3) {
			script.updateScollSnap (2);
			script.setLerpToPage (0);
		}
		// Hero 3 unlocks through either path: the fifth hero-2 note read, or the thirteenth hero-1
		// note read.
		if (PlayerPrefs.GetInt ("2readHeroNotes4") == 3 || PlayerPrefs.GetInt ("1readHeroNotes12") == 3) {
			script.updateScollSnap (3);
			script.setLerpToPage (1);
		}
	}

	/// <summary>
	/// Opens hero 2 when the fifth hero-1 note has been read and closed, and hero 3 under the same
	/// either-or rule as checkIsOpenHero. Running it again sets the same states. Enabling
	/// clickBtnEnabled2 or clickBtnEnabled3 here is what lets the pulse coroutines pass their turn
	/// to the next hero.
	/// </summary>
	public void isOpenHero ()
	{
		if (PlayerPrefs.GetInt ("1readHeroNotes4") == 3) {
			choiseHero2.enabled = true;
			closeImgHero2.enabled = false;
			clickEffect_2.enabled = true;
			// Restores full alpha on the lower pulse image, so the pulse starts from an opaque
			// image.
			clickEffectDown_2.color = new Color (1f, 1f, 1f, 1f);
			upHero2.enabled = true;
			storyHero2.enabled = true;
			// Setting Transform.parent keeps the object's world position. The line moves the
			// hero-2 page under the scroll content so it becomes a page the scroll view can reach.
			I.GetComponent<Transform> ().parent = parentContainer.transform;
			I.SetActive (true);
			clickBtnEnabled2.enabled = true;
			infoBtn2.enabled = false;
			// "isOpenTwoHero" is a saved flag, so this analytics event is sent only the first time
			// hero 2 is seen open on this save, not on every call.
			if(PlayerPrefs.GetInt("isOpenTwoHero")==0){ 
				PlayerPrefs.SetInt("isOpenTwoHero",1);
			Analytics.CustomEvent ("Players who open IRI");
			}
		}
		if (PlayerPrefs.GetInt ("2readHeroNotes4") == 3 || PlayerPrefs.GetInt ("1readHeroNotes12") == 3) {
			choiseHero3.enabled = true;
			closeImgHero3.enabled = false;
			clickEffect_3.enabled = true;
			clickEffectDown_3.color = new Color (1f, 1f, 1f, 1f);
			upHero3.enabled = true;
			storyHero3.enabled = true;
			// Same reparenting as for hero 2: the hero-3 page moves under parentContainer and
			// keeps its world position.
			W.GetComponent<Transform> ().parent = parentContainer.transform;
			W.SetActive (true);
			clickBtnEnabled3.enabled = true;
			infoBtn3.enabled = false;
			// A saved one-time flag for hero 3, separate from "isOpenWEG", which isShowMessage
			// uses for the on-screen message.
			if(PlayerPrefs.GetInt("isOpenThreeHero")==0){ 
				PlayerPrefs.SetInt("isOpenThreeHero",1);
			Analytics.CustomEvent ("Players who open WEG");
		}
		}
	}

	/// <summary>
	/// Hides the buy-note info panel opened by openInfoBuyNotesPanel. buyNote also hides it after a
	/// successful purchase.
	/// </summary>
	public void closeInfoBuyNote ()
	{
		buyNoteInfo.SetActive (false);
	}

	/// <summary>
	/// Buys the next note for the selected hero. Example: with gold 1500 and "hero1" = 3, gold
	/// becomes 501, "hero1" becomes 4, and "1readHeroNotes3" is set to 1, so the newly owned slot 3
	/// shows as unread. With gold 998, nothing changes and the shop panel opens.
	/// </summary>
	public void buyNote ()
	{
		// The price is 999 gold, and a balance of exactly 999 is enough, leaving 0.
		if (PlayerPrefs.GetInt ("gold") >= 999) {
			PlayerPrefs.SetInt ("gold", PlayerPrefs.GetInt ("gold") - 999);
			int tmpOpenHero = PlayerPrefs.GetInt ("hero" + isHero);
			PlayerPrefs.SetInt ("hero" + isHero, (tmpOpenHero + 1));
			// The count before the purchase equals the zero-based index of the next slot, so the
			// new note's key suffix equals the old count.
			PlayerPrefs.SetInt (isHero + "readHeroNotes" + tmpOpenHero, 1);
			// Running the matching Click method again rebuilds the grid, so the newly owned slot
			// opens at full alpha. It also asks the scroll view to move to the current hero's
			// page.
			if (isHero == 1) {
				ClickOne ();
			}
			if (isHero == 2) {
				ClickTwo (); 
			}
			if (isHero == 3) {
				ClickThree ();
			}
			buyNoteInfo.SetActive (false);
			// Updates the "owned/13" labels with the new count and reloads the shown texts.
			storyClick ();
		} else {
			shopPanel.SetActive (true);
		}  
	}

	/// <summary>
	/// Only shows the buy-note info panel. The purchase itself happens in buyNote.
	/// </summary>
	public void openInfoBuyNotesPanel ()
	{
		buyNoteInfo.SetActive (true);
	}

	/// <summary>
	/// Fills the shared info panel with the hero-2 unlock requirement in the saved language, then
	/// shows it. Only the values "Russian" and "notRussian" are recognised. Any other value,
	/// including a missing key, leaves the previous message and still shows the panel. The verbatim
	/// literals end with a newline that is part of the text.
	/// </summary>
	public void infoPanel2 ()
	{
		string russianMSGInfo = @"Вам нужно найти 5 записок HYWER
";
		string notRussionMSGInfo = @"You need to find 5 notes HYWER
";
		string language = PlayerPrefs.GetString ("isLanguage");
		if (language == "Russian") {
			textMessagesInfo.text = russianMSGInfo;
		}
		if (language == "notRussian") {
			textMessagesInfo.text = notRussionMSGInfo;
		}
		infoPanel.SetActive (true);
	}

	/// <summary>
	/// Same as infoPanel2 but with the hero-3 requirement, which matches the either-or condition
	/// used by isOpenHero. The message runs across two lines inside the verbatim literals.
	/// </summary>
	public void infoPanel3 ()
	{
		string russianMSGInfo = @"Вам нужно найти 5 записок IRI
 или 13 записок HYWER";
		string notRussionMSGInfo = @"You need to find 5 notes IRI
 or 13 notes HYWER";
		string language = PlayerPrefs.GetString ("isLanguage");
		if (language == "Russian") {
			textMessagesInfo.text = russianMSGInfo;
		}
		if (language == "notRussian") {
			textMessagesInfo.text = notRussionMSGInfo;
		}
		infoPanel.SetActive (true);
	}

	/// <summary>
	/// Hides the shared info panel used by infoPanel2 and infoPanel3.
	/// </summary>
	public void closeInfoPanel ()
	{
		infoPanel.SetActive (false);
	}

	/// <summary>
	/// Copies the 13 entries of each hero from the RU or ENG set into the shown arrays, depending
	/// on the saved "isLanguage". Only references are copied, and C# strings are immutable, so
	/// sharing them is harmless. An unrecognised language leaves the shown arrays unchanged. Before
	/// the first successful call their entries are null, which notesClick would then display.
	/// </summary>
	public void getLanguageStorys ()
	{
		string language = PlayerPrefs.GetString ("isLanguage");

		if (language == "Russian") {
			for (int i = 0; i < 13; i++) {
				StoryHywer [i] = StoryHywerRU [i];
				StoryIri [i] = StoryIriRU [i];
				StoryWeg [i] = StoryWegRU [i];
			}
		}
		if (language == "notRussian") {
			for (int i = 0; i < 13; i++) {
				StoryHywer [i] = StoryHywerENG [i];
				StoryIri [i] = StoryIriENG [i];
				StoryWeg [i] = StoryWegENG [i];
			}
		}
	}

	/// <summary>
	/// Shows a one-time unlock message for each hero, guarded by the saved flags "isOpenIRI" and
	/// "isOpenWEG". Each flag is set before the message is shown, so later closes skip it. If both
	/// heroes unlock in the same close, both blocks run, the hero-3 text replaces the hero-2 text,
	/// and the panel appears once.
	/// </summary>
	void isShowMessage ()
	{
		// Uses the same hero-2 condition as isOpenHero, so the message matches the unlock.
		if (PlayerPrefs.GetInt ("1readHeroNotes4") == 3 && PlayerPrefs.GetInt ("isOpenIRI") == 0) {
			PlayerPrefs.SetInt ("isOpenIRI", 1);
			string language = PlayerPrefs.GetString ("isLanguage");
			if (language == "Russian") {
				textAboutOpenedHero.text = "Теперь IRI может сбежать";
			}
			if (language == "notRussian") {
				textAboutOpenedHero.text = "Now IRI can escape";
			}
			panelMSG.SetActive (true);
		}

		// The hero-3 condition is checked outside the flag test, so the flag is only read once
		// either path to unlocking holds.
		if (PlayerPrefs.GetInt ("2readHeroNotes4") == 3 || PlayerPrefs.GetInt ("1readHeroNotes12") == 3) {
			if (PlayerPrefs.GetInt ("isOpenWEG") == 0) {
				PlayerPrefs.SetInt ("isOpenWEG", 1);
				string language = PlayerPrefs.GetString ("isLanguage");
				if (language == "Russian") {
					textAboutOpenedHero.text = "Теперь WEG может сбежать";
				}
				if (language == "notRussian") {
					textAboutOpenedHero.text = "Now WEG can escape";
				}
				panelMSG.SetActive (true);
			}
		} 

	}

	/// <summary>
	/// Hides the unlock message panel shown by isShowMessage.
	/// </summary>
	public void closeMSG ()
	{
		panelMSG.SetActive (false);
	}
//HywerRU
	private void setTextStorys ()
	{
		// Fills all six source arrays, 13 entries each, once from Start. Index i in every set is
		// the text for slot i, matching the "readHeroNotes" + i suffix, so RU and ENG entries must
		// stay at the same index for switching language to show the same note. These are verbatim
		// literals, so the line breaks and blank lines inside the quotes are part of the displayed
		// text.
		StoryHywerRU [0] = @"Листик с рисунком. Кажется, рисовал ребенок, но краска подозрительно напоминает засохшую кровь. В центре рисунка виднеется высокая башня, стоящая на земле. У подножия лежат человечки, из их животов течёт кровь, но на лицах застыла улыбка. Рядом с ними стоит коробка с треугольными рожками. На вершине башни нарисованы два треугольных глаза. Слева от них луна, куска явно не хватает. Здесь автор, кажется, серьёзно разнервничался, потому что луна густо замазана неаккуратными красными штрихами.

";

		// The second hero-1 note, slot 1, shown when numberNotes is 2.
		StoryHywerRU [1] = @"Потёртая страница из книги, номер страницы - 613, рядом с номером виднеется полустёртая надпись «J..mpon..micon»:

«Глава 42. Исход.

Я слышу Крадущийся Хаос, взывающий из Луны.

Они сотворили эту Башню и сделали её своей надеждой. Они нашли Смотрителя и разошлись по домам, уверенные в своей защите.

Кто знает, что происходит там? Кто царапает когтями холодные стены?

Они хотят не знать ответа»";

		// Slot 2 of hero 1. The text runs over several lines because the verbatim literal keeps
		// its line breaks.
		StoryHywerRU [2] = @"Ты видишь углубление в стене. В нём лежат обрывки одежды, череп, ржавая винтовка и конверт. В конверте письмо:

«Джозеф! Я скучаю. Тебя так не вовремя вытащили на это задание! Ты всё пропустил. Малышка Энн сказала своё первое слово, «папа». Теперь я должна тебе пиво. Ричард поступил в колледж - ходит с гордым видом и говорит всем, что будет лучшим врачом в мире. У меня всё нормально - только грустно засыпать без тебя, знаешь. Мы любим тебя. Возвращайся скорее. Твоя развратная жена Мэри ;) »

Под строками письма сочный отпечаток женских губ с красной помадой.";

		StoryHywerRU [3] = @"Лист с печатью организации «YSNJ»:

«Доклад о зачистке территории для предполагаемого места строительства тюрьмы повышенной надежности. Заброшенный город практически зачищен, мутировавшие животные не оказывали особого сопротивления. На территории военной лаборатории поселились какие-то психи, выкуриваем их психотропным газом. Капище ещё недостаточно разведано, но первые стычки с глубинными тварями уже были. Потери минимальные - 18 бойцов. Продолжаем операцию. Конец доклада»";

		// Slot 4 of hero 1. Reading and closing this note sets "1readHeroNotes4" to 3, which
		// unlocks hero 2 in isOpenHero and triggers the hero-2 message in isShowMessage.
		StoryHywerRU [4] = @"Вырезка из газеты «Pleasure Time»:

«Внимание! Разыскиваются особо опасные преступники. Отличительные черты: странная одежда, агрессивные манеры и желание уничтожить Землю. Подозреваются в покушении на массовый геноцид, некрофилию и растление монашек. Пока что известно только о двух преступниках, но злоумышленников может быть больше. Если вы располагаете информацией о подозрительных личностях, особенно - рассуждающих о несовершенстве системы, взрывах и Луне - пожалуйста, сообщите о них в ближайшее отделение полиции»";

		StoryHywerRU [5] = @"Несколько первых страниц книги «Будда в красном плаще»:

«Расслабься. Слушай тишину.

Вдохни поглубже. Не забудь выдохнуть. Прислушайся к своему телу. Оно знает, что делать.

Ты живешь в мире, а мир живет в тебе. Помни это.

Ты готов. Всегда был готов. Это просто. Так же просто, как дышать.

А теперь прыгни. Напряги ноги, пусти своё тело вверх, как стрелу.

И самое главное. Сконцентрируйся на…»

Остальных страниц не хватает.";

		StoryHywerRU [6] = @"Лист с печатью «YSNJ». На титульной стороне красуется надпись «Маркетинговое исследование». На обратной - текст:
«Причина исследования: падение рейтинга мультсериала «Котомышь» среди детей до 12 лет на 1.3%.
Цель исследования: выяснение причины падения рейтинга.
Метод исследования: сбор статистики по репрезентативной выборке, логический анализ.
Исследование: Опрос детей показал, что мультсериал двигает последних к проявлению шуточной агрессии и конкуренции (подражание сильному Коту и умной Мыши), а также к моделированию схожих с мультиком ситуаций в реальной жизни (научение через копинг с элементами ролевых игр).
Опрос родителей показал, что дети после просмотра мультсериала становятся менее послушными и управляемыми, меньше времени проводят перед телевизором, что мешает родителям заниматься собственными делами. Поэтому родители запрещают детям смотреть мультфильм.
Выводы: ввиду успешности франшизы «Котомышь», мультсериал не стоит закрывать, но необходимо тщательно переработать сюжет: убрать активные побуждения и добавить пассивные»";

		StoryHywerRU [7] = @"Красиво оформленный лист неспешно падает вглубь башни. Ты хватаешь его. Откуда-то сверху слышны громкие ругательства. На листе написано:

«Рекомендательное письмо Сира ван де Лэйзиворма, претендующего на место главного смотрителя Великой Тюрьмы. Сир ван де Лэйзиворм показал себя с наилучшей стороны во время работы в Центральной Окружной Тюрьме для Особо Опасных Преступников, Рецидивистов и Маньяков. Его методы работы с заключенными (включая: электрошок, голодание, пытки водой, а также несколько особо извращенных методов, придуманных самим де Лэйзивормом) прекрасно усмиряли преступников и наставляли их на путь истинный. Поэтому мы рекомендуем данного сотрудника на пост главного смотрителя Великой Тюрьмы, так как уверены, что он прекрасно справится со своими обязанностями»";

		StoryHywerRU [8] = @"Открытое письмо заместителя главного строителя корпорации «YSNJ»:

«Ребята, вы вообще нормальные? Чем больше я работаю над этим проектом, тем больше я не понимаю, что вообще происходит. Вы строите чёртову башню до стратосферы, чтобы закрыть в ней преступников, которых к космосу и близко подпускать нельзя. Может, мы ещё лифт им на тросе до луны построим? Чтобы удобнее взрывать было. Мало нам двух миллионов жертв, нужно больше. В общем, я понимаю, что это письмо мало что изменит - тюрьма готова на 73%. Но одумайтесь! Если эта падаль вырвется на свободу, второй катастрофы не избежать. Добавьте больше защиты»";

		StoryHywerRU [9] = @"Последние страницы книги «Будда в красном плаще»:

«…
И - самое главное. Сконцентрируйся на воздухе под своими ногами. Ощупай его своим сознанием.

Я расскажу тебе секрет. Воздух тоже твёрдый. Не такой твёрдый, как земля - поэтому ты думаешь, что на нем нельзя стоять. Но это не так.

Не думай о том, чему тебя учили с детства. Они привыкли стоять на земле, они не знают правды.

Просто прыгни и представь, что он твердый. Что у тебя под ногами - надежная платформа. Ты удивишься тому, как это просто.

Теперь ты готов. Я рассказал тебе всё, что знаю. Помни: для того, чтобы взлететь, нужно упасть и промахнуться мимо земли. Но для того, чтобы упасть, нужно сначала прыгнуть»";

		StoryHywerRU [10] = @"В пучину башни сверху летит очередная скомканная бумажка.
Тебе становится интересно, ты ловишь бумажку и разворачиваешь её. Внутри - текст, написанный от руки. Почерк просто ужасный:

«
«Нет!»- зокричал заключённый, - «Отпусти моего друга!»
«Ха-ха, ни за что!» - отвечал Его Приосвитейшество Граф де Маркиз де Лейзиворм, - «Я убью его, потому что он хочет убить людей, а потом я тебя убью, заключенный, а потом обдиру ваши карманы и стану самым богатым и важным героем на планете, ха-ха!»
»

Слово «важным» перечёркнуто, вверху написано «главным», «главным» тоже перечеркнуто. Кажется, кто-то пишет приключенческий рассказ. Ты скомкал бумажку и отправил её вниз.";

		StoryHywerRU [11] = @"Подшитая папка лежит на выступе стены. Кажется, внутри неё - старое досье:

«Имя преступника: Хайвер.
Возраст: 38 лет.
Гражданство: лицо без гражданства.
Информация: родился в 28.02.2104. В детстве был непослушным мальчиком, а затем и буйным подростком. Множество раз привлекался к ответственности за лазание по заборам, постройкам и прыжки в несанкционированных местах. В возрасте 17 лет открыл подпольный клуб любителей истории и классических фильмов, за что был лишен гражданства и приговорен к пожизненному заключению. Сбежал из зала суда во время вынесения приговора (выпрыгнул из окна).
Дальнейшая судьба неизвестна.
Привычки и приметы: обожает красные плащи. Обожает прыгать.
Уровень опасности: экстремальный»";

		// Slot 12, the last hero-1 entry. Closing it sets "1readHeroNotes12" to 3, which is one of
		// the two ways to unlock hero 3.
		StoryHywerRU [12] = @"Распечатка аудиозаписи доклада астронавта, находящегося на станции «Бехер» на земной орбите, утро 11.01.2130:

«Эм… Хьюстон? У меня тут проблема… Не знаю даже, как описать… Я вижу странные неопознанные объекты. Нет, это не НЛО, НЛО здесь постоянно летают. Эти больше похожи на людей в скафандрах. Они… эм… прыгают, а под ногами у них появляются странные треугольные платформы. Люди отталкиваются от них и снова прыгают. Нет, я не пьян. Высылаю вам видеозапись. Кажется, они направляются в сторону Луны. Продолжаю наблюдение. Буду держать вас в курсе. Конец связи»

";

//HywerENG

		StoryHywerENG [0] = @"A piece of paper with a drawing on it. Seems to be a child’s work, but the paint weirdly resembles dried blood. In the center of the picture you can see a high tower, men lying at its footing, their stomachs are bleeding, their faces are frozen smiling. There is a box with three-cornered little horns next to them. Two triangular eyes are drawn at the top of the tower. On their left there’s a moon, a piece of it is definitely missing. Here the moon is zealously smeared with thick red strokes. You could tell the person who painted this got really nervous.

";

		// Slot 1 of the English hero-1 set. It must stay at the same index as its Russian
		// counterpart, because getLanguageStorys copies index i of either set into slot i of
		// StoryHywer.
		StoryHywerENG [1] = @"A worn bookpage, next to the number 613 there’s a half-erased inscription «J…mpon…micon»:
 
«Chapter 2. Exodus.

I hear the Sneaking Chaos, calling on from the Moon.

They created this Tower and made it their hope. They found the Keeper and went home, confident in their defense.

Who knows what is happening there? Whose claws are scratching the cold walls?

They don’t want to know. »
";

		StoryHywerENG [2] = @"You see a hole in the wall. Lying in it there are scraps of clothing, a skull, a rusty rifle and an envelope. The letter in the envelope says: 

«Joseph! I’m missing you. You’ve been taken on this mission so untimely! You’ve missed everything. Baby Anne has said her first word, “Dad”. Now I owe you a beer. Richard went to college. He struts about, claims he is going to be the world best doctor. I’m alright. It just feels sad to go to sleep without you, you know. We love you. Come home as soon as you can. Your lewd wife Mary ;) »

At the bottom of the letter there’s a lush red lipstick imprint.";

		StoryHywerENG [3] = @"A file with a seal of the «YSNJ» corporation:

«Report on the area clean-up of the proposed construction site for the high security prison. The abandoned city is nearly cleaned-up, the mutant animals hardly showed any resistance. Some lunatics ramble about the military lab area. Smoking them out with psychoactive gas. So far the temple is explored inadequately; nevertheless the first clashes with the “depth creatures” have already taken place. Casualties are minimal - 18 soldiers. Proceeding with operation. End of report. »";

		StoryHywerENG [4] = @"«Pleasure Time» newspaper snippet: 

«Attention! Extremely dangerous fugitives wanted. Distinctive features: strange-looking clothes, aggressive behavior, and a yearning to annihilate the Earth. The fugitives are suspected of a mass genocide attempt, necrophilia, and seduction of nuns. As of this moment, two criminals are known to us, but their number can be greater. If you have information on any suspicious characters, particularly the ones who question the system perfection or discuss the Moon explosions - please inform the nearest police department. »";

		StoryHywerENG [5] = @"The first few pages from the book «Buddha in a red raincoat»:

«Relax. Listen to the silence.

Take a deep breath. Don’t forget to breathe out. Listen to your body. It knows what to do.

You live in the world, and the world lives in you. Remember it.

You are ready. You were always ready. It’s simple. As simple as breathing.

Now jump. Strain your legs, let your body go up, like an arrow.

And the most important thing. Focus on…»

The rest of the pages are missing.";

		// Inside a verbatim literal, a doubled quote becomes a single quote character in the
		// stored text. This entry and several later ones use that form.
		StoryHywerENG [6] = @"Another papersheet with a «YSNJ» seal. On the cover there’s a title «Marketing Study». The text on the flipside goes: 
«The reason for the study: 1.3% rating decline of the «Catmouse» animated series among children under 12. 
Objective: clarification of the reason for the rating decline. 
Method: collection of statistics based on a representative sample, logical analysis. 
Research: A survey of children showed that watching the animated series made them manifest comic aggression and competition (mimicking those of a strong Cat and a smart Mouse), as well as simulate in real-life environment scenes similar to those they had seen in the cartoon (learning through imitation with elements of role-playing games). A survey of parents showed that after watching the cartoon children would become less obedient and manageable, would spend less time watching TV, which would prevent parents from doing their own business. For this reason parents forbid children to watch it. 
Conclusions: taking into account the success of the ""Catmouse"" franchise, the animated series should not be closed, yet the plot needs careful revision - remove the active motivations and add the passive ones.»";

		StoryHywerENG [7] = @"A beautifully decorated page slowly descending into the tower depths. You grab it. Loud curses from above. The page reads: 

«A letter of recommendation for Sir van de Lazyworm, claiming the post of the Great Prison Chief Guard. Sir van de Lazyworm showed himself to advantage during the operation in Central District Jail for dangerous criminals, jailbirds and maniacs. His methods include electric shocker, starvation, water torture, as well as several particularly perverse techniques of his own invention, using which he manages to turn criminals into perfectly tamed animals; makes them obedient and sets them on the right track. For these reasons we believe the employee will be able to cope with his duties and we recommend him for the post of the Chief Guard of the Great Prison. »";

		StoryHywerENG [8] = @"An open letter of the chief builder deputy of the «YSNJ» corporation:

«Are you guys insane?! The more I work on this project the less I understand what’s going on. You’re building a damn tower to the stratosphere to cage criminals in it, who should never be allowed near space. Ever. Perhaps we should just build them a rope elevator to the moon?! The easier to blow it! As if two million people were not enough. You, guys, want more. Anyway, I realize this letter won't change much - the prison is 73% ready. But think again! If this carrion breaks loose, another disaster will be inevitable. Increase the security level. »";

		StoryHywerENG [9] = @"The last pages of the book «Buddha in a red raincoat»:

«And the most important thing. Focus on the air beneath your feet. Reach out and feel it with your own consciousness. 

I have a secret to tell you. The air is solid too. Not as solid as the ground, so you think you cannot stand on it. But it's not entirely true. 

Do not think what you have been taught from your childhood. People are used to standing on the ground, they do not know the truth. 

Simply jump and imagine that it is solid. What you have under your feet is a solid platform. You will be surprised how easy it is. 

Now you are ready. I've told you everything I know. Remember: to fly, you must first jump. »";

		StoryHywerENG [10] = @"Another crumpled piece of paper falling into the depth of the tower. Growing interested, you catch and unfold it. There’s a text in an awful handwriting: 

""No!"" - Shauted the prisoner, - ""Let go off my friend!"" 

""Ha-ha, no way!"" - replied his Holyness Count The Marquise de Lazyworm - ""I'll kill him! No freak's gonna murder no innocent on my shift. And then I'll kill you, prisoner, and I'll ransack your pockets and gonna become the richest and most important character in the world, ha ha!"" - The word ""important"" is crossed out. ""Superior"" is written above, ... crossed out as well. »

I think someone’s writing an adventure story. You crumple the papersheet and let it fall.";

		StoryHywerENG [11] = @"A folder lying on the ledge of the wall. There seems to be an old record inside: 

« Criminal name: Hywer. 
Age: 38. 
Citizenship: stateless. 
Information: born 28/02/2104. Growing up he was a naughty boy and later an unruly teenager. He was regularly brought to responsibility for climbing over fences, buildings and jumping in unauthorized places. At the age of 17 he opened an underground club of history and classic films for which he was deprived of his citizenship and sentenced to life imprisonment. During the judgment delivery he escaped from the courtroom (jumped out of the window). His further fate is unknown. 
Habits and features: prefers red coats. Apt at jumping.
Level of danger: extreme. »";

		// Last English hero-1 entry, copied to StoryHywer[12] when the language is "notRussian".
		StoryHywerENG [12] = @"A transcript of an astronaut's report recording; the ""Becher"" station, Earth's orbit, morning 11/01/2130: 

« Um...Houston? We have a problem. I don't even know how to describe it... I see strange unidentified objects. No, this is not a UFO, we observe UFOs here regularly. These are more like men in suits. They... uh... jump and some kind of strange triangular platforms emerge out of thin air right under their feet. They jump off up again from these platforms. No, I'm certain I'm not drunk. I'm sending you a video. Unidentified objects seem to be headed toward the moon. Proceeding with observation. I will be reporting on the updates. Becher out. »";

// IriRU
		StoryIriRU [0] = @"Отрывок детской басни «Ворона, лиса и сыр»:

«Черная, как смоль, ворона присела на ветку старинного дуба. Тяжелый треугольный кусок желтого сыра отдавал кисловатым привкусом в клюве. Сыр ворона своровала на придворной кухне, и виноватой себя совсем не считала. И вправду, почему это им можно, а ей нельзя?

Из кустов вылезла потрепанная лиса, которая отвлекала поваров, бегая по курятнику. «Делим пополам», - деловито заметила она. Ворона спустилась на землю, положила сыр. «Разломи, пожалуйста», - ласково прокаркала она. Как только лиса нагнулась за сыром, мощный удар клюва…» 

*страница обрывается*";

		// Slot 1 of the Russian hero-2 set. StoryIri is read with isHero 2 and the key prefix
		// "2readHeroNotes".
		StoryIriRU [1] = @"Лист с печатью Всемирного Полицейского Департамента:

«В ходе устранения мелкой подпольной группировки Полицией Нравов был задержан преступник, который в обмен на смягчения наказания со смертной казни на пожизненное заключение согласился дать показания. Судя по его информации, существует некая подпольная группировка, которая готовит большой теракт против медиа-корпорации «YSNJ». В составе группировки около двадцати человек, известны лидеры: Хайвер и Ири (преступники, которых уже давно и безуспешно разыскивает Интерпол). На основании показаний заключенного, мы начинаем расследование с целью предотвращения теракта и задержания злоумышленников. 

Комиссар Мелисса Рекси, старший следователь Всемирного Полицейского Департамента, 11.06.2129» ";

		StoryIriRU [2] = @"Отчёт бестиолога Элиз Кейт:

«Нам сообщили о странных созданиях, появившихся внутри Великой Тюрьмы. Отлов и исследование показали, что мы имеем дело с представителями подотряда Brachycera, или, попросту говоря, мухами. Необычности заключаются, во первых, в размере, поскольку тельце этих мух достигает двух метров в длину, а во вторых - в том, что внутри себя они хранят… монеты. Золотые. Мадагаскарской чеканки, принятые как единая валюта по всему миру. Пока что для нас остается загадкой вопрос о том, откуда мухи берут золото, но есть подозрения, что стены тюрьмы хранят в себе скрытые клады, из которых и берутся монеты. Мы уже дали этим мухам название – Brachycera Aurum, и собираемся отловить ещё десяток, после чего уйти в долгосрочный отпуск всем отделом. Конец отчета.»";

		StoryIriRU [3] = @"Листок с неразборчивым почерком. Видна отметка «День 1»:

«Дорогой дневник! Сегодня первый день на моей новой работе. Меня выбрали из тысячи кандидатов, а то и двух. А может, и трёх. Хотя я думаю, что их были сотни тысяч. А выбрали меня.
Пока что я осматриваюсь. В офисе тепло и уютно. Подо мной несколько километров пустоты, но я стараюсь не заглядывать Туда. Говорят, там обитают жуткие твари. Пауки, крысы, черви. Звучит приятно.
Заключённые ведут себя тихо. Может и нет, но на таком расстоянии я их все равно не услышу. Может, они уже гниют, и черви глодают их черепа. Я был бы не против.
На этом всё, дорогой дневник. Буду писать в тебя ещё!
P.S.: Завтра у меня установят автомат с газировкой. Не знаю, где брать на него монетки, но что-нибудь придумаю.»";

		// Slot 4 of hero 2. Closing it sets "2readHeroNotes4" to 3, the other way to unlock hero
		// 3.
		StoryIriRU [4] = @"Лист со знакомой печатью. Кажется, это Всемирный Полицейский Департамент:

«Расследование дела о предполагаемом теракте идет полным ходом. Мы взяли ещё несколько подозреваемых и узнали кое-что новое. Оказалось, лидеров трое. Последний - что-то вроде мозгового центра, всегда держится в тени. Пока мы узнали только имя - Вэг. Проводим проверку по базе.
Кроме того, теперь мы знаем, когда и где подпольная группировка собирается в следующий раз. Возьмем тепленькими, а там будем разбираться. Конец отчета. 
Комиссар Мелисса Рекси, старший следователь Всемирного Полицейского Департамента, 27.08.2129»";

		StoryIriRU [5] = @"Первая страница крупной газеты. Весь лист занят одной новостью:

«Дамы и господа! Свершилось! Мы объявляем торжественное открытие тюрьмы пониженной комфортности для особо опасных преступников! Несколько лет длилось возведение этого грозного монумента, но теперь мы можем спать спокойно. Тройка опасных преступников будет навечно заточена здесь, обреченная гнить в темноте и холоде.
Как вы можете увидеть, тюрьма в форме башни достигает длины в пару десятков километров. Из неё нет выхода, только зарешеченные окна наверху - чтобы заключённые могли страдать, смотря на свет, льющийся сверху. Кроме того, для страданий в тюрьму добавлены: ужасные монстры, смертоносные турели, древнее зло и самый суровый в мире охранник. Мы очень надеемся, что это наставит преступников на путь истинный. Желательно - посмертно.
В связи с этим событием Мировое Правительство объявило внеочередной выходной день.»";

		StoryIriRU [6] = @"Папка нового образца с досье на преступника:

«Имя преступника: Ири.
Возраст: около 27.
Гражданство: острова Триндади.
Информация: предположительно, родился в 2116. Более детальная информация недоступна ввиду отсутствия записей. Мать - историк, ученый с докторской степенью, опасный преступник (нелицензированная просветительская деятельность). Отец неизвестен. Ири родился на вулканическом острове недалеко от Бразилии, в лагере беженцев и преступников, скрывающихся от Мирового правительства. Получил хорошее по меркам отступников общее образование с упором на историю. После устранения лагеря Правительством, в ходе которого погибла его мать, скрылся в неизвестном направлении.
Привычки и приметы: предпочитает плащи. Знает историю. Обладает прирожденными лидерскими качествами.
Уровень опасности: крайне высокий.»";

		StoryIriRU [7] = @"И снова полицейский отчет. На этот раз лист помечен печатью «В архив»:

«Вечером 25.12.2127 диспетчер принял вызов от гражданки Н. Она утверждала, что у её соседей «творится что-то неладное». Патруль, прибывший на место, обнаружил женщину, лежащую в луже крови, и её сына 11 лет, сидящего перед телевизором. Впоследствии выяснилось, что женщина умерла вследствие открытой черепно-мозговой травмы, вызванной несколькими ударами тупым предметом по затылку. Расследование показало следующее: мать пыталась склонить сына к празднованию языческого праздника «Рождество» в то время, как сын играл в онлайн-шутер с друзьями. Сын взял с кухни молоток для отбивных, убил мать и продолжил играть.»
*Внизу приписано шариковой ручкой:*
«Суд оправдал подсудимого по статье 322 (Самозащита). Ребенок уже определен в приют. Дело можно сдавать в архив.»";

		StoryIriRU [8] = @"Доклад Специальной Комиссии о работе Сира ван де Лэйзиворма:

«Плановая проверка показывает, что охранник Великой Тюрьмы, Сир Лэйзиворм, прекрасно справляется со своими обязанностями. К рабочему месту нет никаких нареканий: турели блестят на солнце, опасные твари спокойно бродят по территории, заключённые сидят в глубине тюрьмы. Психологическая проверка тоже прошла без эксцессов. По словам Лэйзиворма, семья не очень сильно ждёт его возвращения, да и он сам полностью доволен своим местом пребывания. В отношении заключённых охранник выражался крайне непечатно, что комиссией было воспринято очень положительно. В общем и целом комиссия пришла к выводу, что все в порядке. Плановую проверку можно считать успешно завершенной.
P.S.: единственную тревогу вызывает очередной запрос Лэйзиворма на установку аппарата с газировкой. Это уже восемнадцатый. Он что, коллекционирует их?»";

		StoryIriRU [9] = @" Отчёт бестиолога Элиз Кейт:

«Мы еле сделали ноги из этой чёртовой тюрьмы! Если в следующий раз не предупредите о такой опасности, будете сами исследовать своих «милых зверушек», ясно?
В общем, мы встретили этого паука. Налицо основные признаки мутации: трёхметровый размер тела и желание питаться человечиной. Хотя поведение довольно странное. Мы интересовали его в качестве пищи, но наше рабочее оборудование было для него ещё более привлекательным. В принципе, поэтому мы и спаслись - запустили в него радиостанцией и смотались, пока он с удовольствием хрустел микросхемами. Кстати, для Aranei несвойственны такие огромные челюсти, но я уже ничему не удивляюсь.
Завладеть тушкой для исследования нам не удалось, да и не очень-то хотелось. Мы уже дали ему название - Araneomorphae Electrae, и на этом свой долг считаем выполненным.»";

		StoryIriRU [10] = @"Отрывок из книги по современной истории:

«…таким образом, несмотря на ранее доминирующее мнение о том, что самым крупным событием в истории является вторая мировая война (как оказалось позже, всего лишь локальное столкновение между Германией и Англией за оспариваемые территории), сейчас самым важным обстоятельством в развитии Человечества признано создание в 2054 году Мирового Сообщества, которое позже, при помощи корпорации «YSNJ», переросло в Мировое Правительство. Этот шаг в объединении наций дал стремительный толчок к развитию толерантности, безопасности и благополучию населения.

Вопросы для самопроверки:
1) Как, по вашему мнению, повлияло становление Мирового Правительства на жизнь обычных людей?
2) Приведите пять фактов о всемирно известной корпорации «YSNJ» и опишите их воздействие на жизнь населения планеты.»";

		StoryIriRU [11] = @"На листе видна печать Всемирного Полицейского Департамента и пометка «Особо важно»:

«Мы их накрыли! Группировки больше не существует. Наглецы собирались прямо у нас под носом.  В ходе операции мы наткнулись на вооруженное сопротивление, но взяли их числом. К сожалению, тройке лидеров удалось сбежать. Будем ловить по горячим следам.
Экспресс-допрос с электрошоком дал нам много интересной информации. Эти психи решили взорвать луну, чтобы обратить внимание человечества на проблемы. Не знаю, как они собирались это сделать, но угроза позади - мы нашли склад, на котором хранилась чёртова прорва взрывчатки. Осталось только накрыть лидеров. Этим мы и займемся. 
Комиссар Мелисса Рекси, старший следователь Всемирного Полицейского Департамента, 25.10.2129»";

		// Last Russian hero-2 entry. Every hero array is sized 13, so index 12 is the highest
		// valid slot.
		StoryIriRU [12] = @"Открытое обращение главы корпорации «YSNJ» к человечеству, 11.01.2130:

«Граждане! Сегодня - самый печальный день в истории. Преступники, анархисты, отбросы человечества решили нанести удар по самому ценному нашему достоянию - по мирному населению, трудящемуся во благо всей цивилизации. Уже установленные преступники взорвали часть Луны, и её осколок упал на самое сердце Земли - на остров Мадагаскар, на офис нашего любимого «YSNJ», сотрудники которого день и ночь трудились ради счастья и блага всего мира. Два миллиона людей были убиты этим зверским поступком.
Это страшный удар по всем нам. Но мы выстоим. Мы сильны, как никогда. Мы построим новый офис, наймем новых сотрудником - всё ради вас, уважаемые жители Земли. А преступники будут пойманы и отправятся в тюрьму - я, глава корпорации «YSNJ», клятвенно обещаю вам.»";
// IriENG
		StoryIriENG [0] = @"An excerpt from the children's fable «The Crow, the Fox, and the Cheese»:

« A pitch-black crow perched down on an old oak branch. A weighty triangular piece of yellow cheese was giving off a sourish taste in its beak. The crow had stolen the cheese from the court kitchen and did not feel guilty about it. Indeed, why cannot she, when they do?! 
A battered fox that had been distracting cooks running around in the chicken coop came from the bushes. ""We divide it in two."" - She remarked busily. The crow flew down on the ground, and dropped the cheese. ""Please, do. Break it in half."" - She croaked gently. The fox was bending down over the cheese, when a powerful beak blow... » 
*Page breaks*";

		// English slot 1 of hero 2, at the same index as the Russian entry so a language switch
		// keeps the note the same.
		StoryIriENG [1] = @"Looks like a report sheet, there’s a World Police Department seal on it: 

« During the elimination of a small underground group, the vice squad detained a fugitive, that agreed to speak in exchange for a lenient sentence, which in his case is from capital punishment to life in prison. We have learned that there exists a certain terrorist cell and an ongoing preparation of an attack on the «YSNJ» media corporation. This cell lists approximately twenty people with the leaders known to us being Hywer and Iri (fugitives, wanted and long time not found by Interpol). On the basis of the statement made by the detainee, we commence the operation to arrest the criminals and prevent the terrorist attack. 
Commissioner Melissa Rexy, 
World Police Department senior investigator, 6/11/2129.»";

		StoryIriENG [2] = @"Report of bestiologist Elise Kate:
 
« We were told that strange creatures had emerged within the Great Prison. Capture and research have shown that we are dealing with the specimens of the suborder ‘Brachycera’ or simply put the flies. Their distinctive features include, first of all, their three-meter long body, and secondly a peculiar fact that inside their bodies they keep - coins. Golden, Madagascar coinage, the adopted single currency across the globe. As for where the flies take all that gold, this remains a mystery to us. However one theory goes as far as to presume that there are hidden treasures stored in the very prison walls. We came up with a name for them - Brachycera Aurum. We are going to catch a dozen specimens, and then the entire department will take a long-term vacation. End of report. »";

		StoryIriENG [3] = @"A piece of paper covered with illegible handwriting. Marked “Day 1”: 

« Dear diary! Today is the first day on my new job. I was chosen from thousands of candidates, or even a couple of thousands. Or even three. Although I think there were hundreds of thousands. And I was the one they chose. 
For now I’m just getting familiar with this place. The office is warm and cozy. It’s just a few meters between me and the vast emptiness, but I try not to look there. They say terrible creatures live there. Spiders, rats, worms. Fine by me. 
Prisoners are quiet. Or maybe they’re not, I wouldn’t hear from this distance anyway. They might as well be rotting now with worms gnawing their skulls. I wouldn’t mind. That’s all, dear diary. 
P.S. Tomorrow I will install a soda machine. Don’t know where I’ll be taking coins for it, but I’ll think of something. »";

		// English slot 4 of hero 2, matched with the Russian slot that unlocks hero 3 once read
		// and closed.
		StoryIriENG [4] = @"Another reportsheet with a familiar World Police Department seal: 

« The investigation of the supposed terrorism act is at full speed. Several suspects have been caught and new information obtained. It was found there are three leaders. The third one is a kind of mastermind, always keeping a low profile. So far we only got his name - Vag. Checking through the system. 
We also know where and when the underground group is going to gather next time. We’ll take them warm. End of report. 
Commissioner Melissa Rexy, World Police Department senior investigator. 08/27/2129. »";

		StoryIriENG [5] = @"A frontpage of a major newspaper. It’s the entire page for just one news item: 

« Ladies and gentlemen! Finally! We solemnly announce the opening of a new comfort-reduced prison for dangerous criminals! The construction of this formidable monument has taken years but now we can sleep soundly. The infamous Three will be confined there till the end of times, doomed to rot in the dark cold. 
As you can see the prison has the form of a tower, and reaches out into the sky several dozen kilometers. There’s no way out, just dead-barred windows at the top. Looking at that light pouring from above will help the inmates remorse what they’ve done. In addition, to make their residence even more joyless, the architects added horrible monsters, deadly turrets, the ‘ancient evil’, and world’s most severe guard. We really hope that this will guide the offenders onto the path of righteousness. If possible, posthumously. 
Following this event the World Government has announced an extraordinary day off. »";

		StoryIriENG [6] = @"A new-type folder with a criminal record in it: 

« Offender name: Iri. 
Age: (approx.) 27. 
Citizenship: Trindade Island. 
Information: presumably, was born in 2116 (approx.). More detailed information is not available due to lack of records. Mother - a historian scientist with a doctorate, a dangerous criminal (unlicensed educational activities). Father - no information. Iri was born in Brazil, on the volcanic island near a camp for refugees and fugitives, hiding from the World Government. Got good general education - by the standards of renegades - with a focus on history. During the elimination of the camp by the Government his mother got killed, after which he fled in an unknown direction. 
Habits and features: prefers raincoats, knows history, possesses innate leadership qualities. 
Level of danger: extremely high. »";

		StoryIriENG [7] = @"Yet another police report. This time the reportsheet has an «Archive» seal on it: 

«The evening of 25/12/2127; dispatcher received a call from citizen N. She claimed that something was “wrong at her neighbors’ house”. The patrol that arrived on location found a woman lying in a pool of blood, and her 11-year-old son sitting in front of a TV. It was later discovered that the woman died of a brain injury caused by a few blows with a blunt object on the head. The investigation revealed the following: the son was playing a first-person shooter with his online friends, when, the mother tried to persuade her son to celebrate the “Christmas” pagan feast. At that point the son took a meat mallet, murdered his mother and went on to play videogames. » 
*Penwriting at the bottom:* 
""was acquitted under article 322 (self-defense). The kid is already in an orphanage. The case is to be taken to the archive. ""»";

		StoryIriENG [8] = @"Special Commission Report on Sir van de Lazyworm’s work:

« A routine check shows that the guard of the Great Prison, Sir Lazyworm, is capable to cope with his duties. There are no complaints regarding the workplace: the turrets glitter in the sun, the dangerous beasts roam the area, the prisoners are confined to their cells. Psychological tests went without incident. According to Lazyworm, his family in not looking forward to his return, and he is completely satisfied with his assignment. The security guard expressed his opinion of the prisoners in a manner highly unfit for the report pages, which however was perceived by the Commission very positively. On the whole the Commission came to the conclusion that all is in order. Scheduled inspection can be considered successfully completed. 
P.S. The only concern is yet in another Lazyworm’s request for the installation of a soda machine. This is the eighteenth. Does he run a collection? »";

		StoryIriENG [9] = @"Report of bestiologist Elise Kate: 

« We barely got of this damn prison! Next time you don’t care to inform us of such danger, you’re going to be studying these “cute little creatures” yourself, deal?
 At some point, we ran into what could be called a spider. It had downright obvious all the main indicators of mutation: the three-meter body size and a carnivorous appetite for human flesh. However the behavior was quite strange. He viewed us as food obviously, yet strangely he was even more interested in our equipment. This saved us basically. We threw a radio at him and fled while he was gladly crunching the electronics. On a side note, it’s not typical of Aranei to have such huge jaws. But after everything I’ve seen, I’m not surprised.
We were not able to capture a specimen for tests. But it’s not like someone was dying to try. We have already given it a name - Araneomorphae Electrae. Past this we consider our part of the deal done. »";

		StoryIriENG [10] = @"Looks like a fragment from a modern history book: 

«…thus, despite the former paradigm, which said that WWII was the biggest event in history (turned out to be but a local conflict between Germany and England over a disputed area), the creation of the World Community in 2054 is now considered to be the most important step in the development of mankind. This step in uniting of nations propelled the development of tolerance security, and well-being of the population. In the course of time The World Community, with the help of the «YSNJ» corporation, evolved into the World Government. 

Test questions: 
1) In what way, in your opinion, has the formation of the World Government influenced the lives of the ordinary people? 
2) Give five facts about the world-famous «YSNJ» corporation and describe its impact on the lives of the population. »";

		StoryIriENG [11] = @"It’s a World Police Department reportsheet marked “crucially important”: 

« We caught them off guard! The faction no longer exists. Insolent bastards gathered right under our noses. In the course of the operation we faced armed resistance, but they were outnumbered. Unfortunately, the three leaders managed to escape. We'll get them in hot pursuit. 
Express interrogation with tasers gave us a lot of information worth looking at. These psychos had wanted to blow up the moon to make people pay attention to the issues of humanity. It is vague as to how they were planning to carry it out but the threat is no longer. We located a warehouse teeming with a plethora of explosives. It's only a question of taking the three into custody. 
Commissioner Melissa Rexy, World Police Department senior investigator.10/25/2129. »";

		StoryIriENG [12] = @"An open letter from the head of the « YSNJ» corporation to humanity, 01/11/2130:

« Citizens! Today will be remembered as the saddest day in history. Criminals, anarchists, scum of humanity have dared  to strike at our most valuable asset - civilians, the common people who work day and night for the benefit of the entire civilization. The criminals already identified, organized an explosion on the moon, a piece of it fell down on the very heart of Earth, the Madagaskar island, on the office of our beloved «YSNJ», whose staff work selflessly day and night for the happiness and welfare of the world. Two million people fell victims of this brutal act. 
This is a terrible shock to all of us. Yet we will endure. We are stronger than ever. We will build a new headquarters, recruit new personnel - all of you, dear people of Earth. I, the «YSNJ» CEO, solemnly promise you that those responsible for this atrocity will be caught and brought to justice. »";

// ВегRU
		StoryWegRU [0] = @"Первая страница твоего дневника:

«Память уже не та, поэтому нужно вести дневник.
Вэг, запись первая. Всё очень плохо. Нашу лабораторию прикрыли - по мнению правительства, медицинские исследования больше не представляют для общества большого интереса. Идиоты. При таком раскладе дел лет через пятьдесят продолжительность жизни сократится вдвое. Я даже рад, что не доживу до этого момента.
В том, что я теперь безработный, есть свои плюсы и минусы. С одной стороны, можно заняться исследованиями, которые я давно откладывал. Домашнюю лабораторию у меня никто не отнимет. С другой - скоро мне будет нечего есть. Я слишком много вложил в эту самую лабораторию, а колбы и реторты на вкус не очень. Нужно что-то делать.
Конец записи.»";

		// Slot 1 of the Russian hero-3 set. StoryWeg is read when isHero is 3, which is set by
		// ClickThree or by reaching page 2.
		StoryWegRU [1] = @"Журнал «Познавательная наука», статья:

«Итак, свершилось. Нобелевский фонд объявил о своем банкротстве, а значит - Нобелевской премии больше не будет. И сегодня мы расскажем, почему.
В отношении целесообразности нобелевской премии в последнее время ходило много споров. Нужны ли нам открытия в области физики, если магнитное телевидение уже изобретено? Нужны ли премии по химии, если 4 года назад мы научились имплантировать ЖК-экраны в глаза? А книги - их вообще ещё кто-то читает?
Эти вопросы привели к падению статуса Нобелевской премии, а за этим - и к её полному закату. Ну, как говорится в книгах по истории, «что было - то прошло». На следующей странице мы приводим сравнение калорийности нарезанного и цельного хлеба - не пропустите! »";

		StoryWegRU [2] = @"Короткое досье:

«Имя преступника: Вэг.
Возраст: 52 года.
Гражданство: предположительно, Германия.
Информация: практически отсутствует. Сведения об этом человеке были удалены из всех баз банных, предположительно, им же. Из устных расспросов коллег (родных найти не удалось) известно, что Вэг имеет докторскую степень по химии и до роспуска медицинского департамента работал ведущим вирусологом. О личной жизни и прошлом ничего достоверно не известно.
Привычки и приметы: любит синие медицинские халаты. Крайне умён, опасен и скрытен. 
Уровень опасности: не поддается оценке.»";

		StoryWegRU [3] = @"«Вэг, запись восьмая. Гонения ученых продолжаются. У меня отобрали дом, лабораторию. Предложили место в пансионате. Послал к черту.

Недавно я познакомился с очень странными людьми. Их двое, Хайвер и Ири. Один - вечный бунтарь, второй - обозленный жизнью, но очень харизматичный парень. Оба в розыске Интерпола (забавно, что это вызывает доверие). Мы видимся временами, много говорим. Всех нас жизнь неплохо потаскала. Всем нам не нравится то, что происходит. Я чувствую, что в воздухе между нами витает какая-то очень серьёзная идея, и от этого мне чертовски приятно. Может, смогу ещё тряхнуть стариной?
Конец записи.»";

		StoryWegRU [4] = @"«Вэг, запись двадцать первая. Я не знаю, как нас ещё не вычислили. Наше подпольное сборище располагается прямо под главным офисом «YSNJ», и никто не думает поискать здесь, в канализации. 

Нас уже набралось 19 человек. Ученые, учителя, врачи, инженеры. Есть бывший библиотекарь - приносит нам запрещенные книги из личной коллекции. Молодняка почти нет, одни старые пердуны. Ири на их фоне кажется ребёнком, случайно забравшимся на концерт для тех, кому за 50. Пока что мы общаемся, помогаем друг другу с едой и кровом. Хайвер ходит с тяжелым выражением на лице. На лбу написано: «У меня есть идея, но пока я не готов о ней говорить». Но мы и так всю жизнь терпели - потерпим ещё.
Конец записи.»";

		StoryWegRU [5] = @"Слегка потрепанный доклад экологов:

«Обширный анализ почвы, атмосферы и здоровья населения дал нам весьма неутешительные выводы. Земля на грани Апокалипсиса. Ввиду массовой урбанизации остаются необработанными огромные участки почвы, что ведет к эрозии и изменению климата. Натуральную еду замещают некачественные полуфабрикаты, провоцирующие рак. Последний стал таким же частым в анамнезе, как и простуда. Кладбища ядерных отходов строятся в двадцати километрах от крупных городов, и никого это не волнует. В Индии за последние 10 лет произошли четыре техногенные катастрофы, сравнимые с Бхопальской, и никто не собирается это останавливать. Если сейчас же не принять важные структурные меры по регулированию, в ближайшие сто лет человечество утонет в продуктах своей жизнедеятельности.»";

		// Slot 6 of the Russian hero-3 set, shown when numberNotes is 7.
		StoryWegRU [6] = @"«Вэг, запись двадцать четвертая. Сегодня особый день. Хайвер собрал нас и рассказал о своей задумке. Ни много, ни мало - взорвать Луну. Цели две: заставить людей обратить внимание хоть на что-то и спровоцировать серьёзные нарушения климата. Этакая шоковая терапия для Земли.

Честно говоря, для нас это тоже оказалось шоковой терапией. Разгорелись жаркие дебаты. В основном потому, что такой шаг - это, в первую очередь, неминуемые людские жертвы. Да и если мы таки решимся - то всё равно очень много вопросов. Как до неё добраться? Как её взорвать? Хотя по последнему пункту у меня есть кое-какие мыслишки. Интересно, Хайвер именно на меня и рассчитывает? Нужно хорошенько подумать.
Конец записи.»";

		StoryWegRU [7] = @"Отрывок из брошюры «Что делать, если вы - инопланетянин?»:

«… когда-то на нашей планете царил полный экономический хаос: в разных странах люди рассчитывались разными валютами, вследствие чего иногда начиналась полнейшая неразбериха. К счастью, сейчас таких проблем нет, потому что со времен воздвижения Мирового Правительства единой валютой стали золотые монеты. Причиной такой перемены стала популярность монет в мобильном игровом бизнесе, и, чтобы упростить расчеты в играх, было предложено использовать золотые монеты так же и в реальности. Как показала практика, решение оказалось крайне удачным.
Итак, если вы - пришелец с другой планеты, и хотите приобрести наши платежные знаки - Центральный Банк с радостью купит ваши технологии, части тел или редкие минералы по курсу: …»";

		StoryWegRU [8] = @"«Вэг, запись тридцать вторая. Работа идёт полным ходом. Ири правильно настроил ребят, и мы трудимся, не покладая рук. На основе давно забытого CL-20 я синтезировал новую взрывчатку, CL-150 (давно мечтал), и создаю запасы, необходимые для уничтожения Луны. Один из наших физиков, Тэслоу, создал интересные сапоги, и Хайвер их уже тестирует. Суть обуви в том, что какими-то хитрыми способами (Николай не раскрывает секрет) она на пару секунд создает у тебя под ногами устойчивую треугольную платформу, от которой можно оттолкнуться. Правда, на сапоги уходит много золота (лучшего проводника мы не нашли), но оно определённо того стоит. Ведь мы собираемся допрыгнуть до Луны! Да, мы психи. Пометка самому себе: пока что заряда сапогов хватает на пару км прыжков. Нужно найти хороший источник питания, 384 тысячи километров - не шутка.
Конец записи.»";

		StoryWegRU [9] = @"Отчёт бестиолога Элиз Кейт:

«Эта тюрьма со своей живностью когда-нибудь доведет меня до инфаркта. Не знаю, что заставляет обычных существ мутировать в таких огромных тварей, но эти черви останутся в моей памяти надолго. Кажется, когда-то они были обычными Annelida Lumbricus, пока не разрослись метров на 15 в длину. Хотела бы я сходить на рыбалку с такими дождевыми червями, да они сожрут всю рыбу в озере. Хотя могу отметить, что агрессивными их назвать нельзя - по крайней мере, если их не злить. Злить мы их не пробовали.
Обитают в стенах тюрьмы, роют малозаметные (и как только умудряются?) тоннели. Проявляют признаки интеллекта. Даже узнают людей - думаю, по звуку шагов. Один, молодой, прибился ко мне и не отстал, пока не отдала ему всю пачку шоколадного печенья. Очень любят сладкое. Это странно, конечно, но я не горю желанием разбираться.
Кстати, я подметила, что у них какие-то особые отношения с охранником тюрьмы. Кажется, они его слушают. Приручил, что ли?»";

		StoryWegRU [10] = @"«Вэг, запись сорок вторая. Случилось то, чего я давно боялся. Нас раскрыли. Видимо, кого-то из наших взяли с поличным, и он нас выдал. Не могу его осуждать - полицейские на допросе творят страшные вещи.
Только нам троим - мне, Ири и Хайверу - удалось смыться. Остальные, как и весь наш склад взрывчатки, остались в лапах копов. Чертовски жаль, но сейчас уже ничего не попишешь. К счастью, мы успели прихватить с собой по паре ботинок и несколько килограмм CL-150, так что ещё не всё потеряно.
Конец записи.

P.S.: больной старикашка, куда ты лезешь?»";

		StoryWegRU [11] = @"«Вэг, последняя запись. Я всё-таки вырастил электроплесень и создал из неё подходящие батарейки для сапог, которых хватит на расстояние до Луны. К сожалению, на обратный путь заряда не останется.

А это значит, что нас ждет дорога в один конец. И я уже собрал чемоданы. К сожалению, взрывчатки мало - всю Луну не угробим, получится только отколоть от неё кусок. Но если расчеты окажутся верны и немного повезёт, то главному офису «YSNJ» стоит ждать очень интересного сюрприза.
Парни немного нервничают, и я их понимаю. Мы несколько лет готовились, и вот он - решающий шаг. Всё или ничего. Жизнь или смерть. Луна или пансионат. Я готов.
Время настало. Конец последней записи.»";

		// Last Russian hero-3 entry. Hero-3 notes only change the counters and tints; no unlock
		// condition reads the "3readHeroNotes" keys.
		StoryWegRU [12] = @"Распечатка теленовостей, 21.01.2130:

«Преступники пойманы! Отряд бравых космодесантников, каждый из которых уже приставлен к награде, задержал террористов, взорвавших луну. Последние не сопротивлялись, чуя свою близкую кончину. На данный момент арестанты находятся под стражей, в то время как мировая общественность решает, как с ними поступить. Толпы ожесточенных таким зверским терактом людей с негодованием громят свои телевизоры при виде террористов на экранах. По словам Мирового Правительства, смертная казнь - слишком лёгкое наказание для таких жестоких и бесчеловечных убийц. Пока преступники заморожены в криостазисе, будет построена самая высокая и защищенная тюрьма. «Она должна возвышаться немым напоминанием о том, что будет с любым, кто попытается подорвать наш общественный строй»,- заявил глава «YSNJ». После окончания постройки подонки будут тут же брошены вглубь неё, обреченные на вечные страдания.
А теперь к другим новостям. Неожиданно огромное цунами обрушилось на берега Австралии…»";

// ВегENG
		StoryWegENG [0] = @"The first pages of your diary: 

« Memory is not what it used to be so you need to keep a diary.
Weg, record one. Things are very bad. Our laboratory was closed down. According to the government, medical research no longer poses a great interest for society. Imbeciles. If they continue this way, in fifty years life expectancy will be reduced by half. I'm glad I'm not going to be around to see the day. 
Being unemployed now has its gains and downsides. On the one hand, I can do the research that I've been putting off. Nobody can take my home lab away from me. On the other hand soon I'll have nothing to eat. I have invested so much in this lab, and the flasks and retorts aren't my cuisine of choice. Need to do something. 
End of record. »";

		// English slot 1 of hero 3. The literal starts with a quote mark as part of the displayed
		// text.
		StoryWegENG [1] = @"«An article from the ""Cognitive Science"" journal: 
« Finally it has happened. The Nobel Foundation announced its bankruptcy, which means there will be no Nobel Prize from this point on. And today we'll show you why. 
In recent years there have been many disputes regarding the feasibility of the Nobel Prize. Do we need breakthroughs in physics, when magnetic television has already been invented? Do we need prizes in chemistry, when four years ago we learned to implant LCD screens in the eye? And books - does anyone read them anymore?
These reasonable questions have led to the fall of the Nobel Prize status, and later to its complete decline. Well, as they put it in history books, “what was, did pass”. On the next page we present a calorific values comparison chart of chopped and whole grain bread. Make no mistake, go check it out! »";

		StoryWegENG [2] = @"A brief record: 

« Criminal name: Weg. 
Age: 52. 
Citizenship: presumably, German. 
Information: virtually none. All information on this person was removed from all databases, presumably by himself. From oral questioning of colleagues (it was not possible to find relatives): the subject has a doctorate in chemistry and was a leading virologist before the dissolution of the Medical Department. There is no info on his private life or the past. 
Habits and features: favors blue medical scrubs. Highly intelligent, dangerous and secretive. 
Level of danger: cannot be estimated. »";

		StoryWegENG [3] = @"«Weg, record eight. The persecution of scientists goes on. They took my house, the laboratory. Offered me a place in a boarding house. I told them to go to hell. 

I've met very strange people recently. Hywer and Iri. One is an all-time rebel, the other is a man embittered by life, but a very charismatic guy at the same time. Both are wanted by Interpol (funny that this is what makes them trustworthy). We sometimes see each other, have a lot to talk about. Life has patted us all on the heads a little. None of us likes what's going on. I feel like some serious idea is being born here, like it's hovering in the air among us, and that makes me feel damn well. Perhaps I can even revive the good old days? 
End of record. »";

		StoryWegENG [4] = @"«Weg, record twenty-one. It's beyond my understanding why we haven't been found yet. Our underground concourse is directly beneath the main ""YSNJ"" office, and it doesn't occur to anyone to look here in the sewers. 

It’s already 19 of us. Scientists, teachers, doctors, engineers. We have a former librarian that brings us forbidden books from his personal collection. Hardly any youngsters, old farts for the most part. Iri in this surrounding is like a kid on a gig for those over 50. For now, we’re getting to know each other, and help everyone with food and shelter. Hywer wanders about with a heavy expression on his face. You can almost read on his forehead: ""I have an idea, but I'm not ready to talk about it."" But we have already endured a lifetime, will endure a bit more. 
End of record. »";

		StoryWegENG [5] = @"An ecologists report. It's seen some use. 
« Comprehensive analysis of the soil, the atmosphere, and the health of the population led us to rather disappointing conclusions. Earth is on the brink of apocalypse. Due to massive urbanization, vast tracts of soil remain unfathomed which leads to erosion and climate change. Natural food is substituted for poor quality half-finished products that induce cancer. The latter has become so common a part of medical history, it compares to flu. Nuclear waste repositories are built twenty kilometers from major cities and no one cares. Over the past 10 years India has experienced four man-made disasters comparable to that in Bhopal, and nobody does a thing. If we don't introduce important structural measures on regulation now, the next century will see humanity sink in its waste products. »";

		StoryWegENG [6] = @"«Weg, record twenty-four. Today is a special day. Hywer gathered everyone and shared his idea with us. Which was nothing less than to blow up the moon. The two objectives are to get people at least to think about something and to cause serious climate disturbances along the way. A sort of shock therapy for the planet. 

Frankly, it also proved to be a shock therapy for us. Hot debates started. Mainly because such step, first of all, would inevitably entail a serious death toll. And even if we do make our minds about this, there are still questions demanding answers. How do we get to it? How do we blow it? Although on this last one I have a couple of ideas to build on from. Just curious, am I the one Hywer is counting on? Need to think it through. 
End of record. »";

		StoryWegENG [7] = @"A brochure excerpt: « What to do if you're an alien? »:

« Once a complete economic chaos reigned on our planet. People from various countries used different currencies, and that resulted in a total mess. Fortunately, there are no such problems nowadays. Since the foundation of the World Government gold coins have become a single currency. The reason for this change was the popularity of the coins in the mobile gaming industry, and to simplify the calculations in games it was proposed to use the coins in real life. Time proved the decision to be a success. 
So, if you're an alien from another planet, and you would like to purchase out billing signs - Central Bank will gladly buy your technology, body parts or rare minerals at the rates: ... »";

		StoryWegENG [8] = @"«Weg, record twenty-two. Work is in full swing. Iri did a good job tuning up everyone, and we are working tirelessly. On the basis of a long-forgotten CL-20, I have synthesized a new explosive, CL-150 (my long-cherished dream). I’m also creating the reserves necessary to destroy the moon. 

One of our physicists Teslou created peculiar boots and Hyver is already running tests on them. The essence of the shoes is that in some ingenious way (Nicholas won’t disclose the secret) they create - for a couple of seconds - a stable triangular platform under your feet that you can push off from. However, the boots run on gold, and require a lot (we couldn’t find a better conductor), but it’s definitely worth it. After all, we’re going to jump our way to the moon! Yes, we are crazy. 

Personal note: as of now, the boots charge lasts only a couple of kilometers of jumping. We need to find a robust energy source, 384 thousand kilometers is no joke. 
End of record. »";

		StoryWegENG [9] = @"Report of bestiologist Elise Kate: 

« This prison with its livestock will one day lead me to a cardiac arrest. I do not know what causes ordinary beings to mutate into such huge creatures, but these worms will occupy my memory for a long while. It seems they were ordinary Annelida Lumbricus once, until one day they all of a sudden grew to the monstrous 15 meters in length. I can imagine myself go fishing with this kind of worms, but it won’t be long before they devour all the fish. It’s worth mentioning that they cannot be called aggressive - at least so long as nothing aggravates them, and we have not tried to do that. 
They live in the prison walls and dig barely noticeable tunnels. It seems they’re not entirely devoid of intelligence, they even recognize faces (I think by the sound of footsteps). This young one wouldn’t go away from me until I gave him a whole pack of chocolate biscuits. Very fond of sweets. All this is weird of course, but I’m not keen on trying to understand them. 
On a side note, it may be just me but I think they have some kind of special relationship with the prison guard, seem to be listening to him. He tamed them or something? »";

		StoryWegENG [10] = @"«Weg, record forty-two. The thing I was afraid of has happened at last. We’ve been found. Apparently, one of our guys got caught red-handed, and he let on us. I cannot blame him - the police do terrible things during interrogations. 

Only three of us - Iri, Hywer, and myself - have managed to slip away. Everyone and everything else, like our explosives supply, is in the hands of the cops. Darn sorry, but it cannot be helped now. Fortunately, we managed to grab a pair of shoes for each and a few kilos of CL-150, so nothing’s over yet. 
End of record. 

P.S. Sick old man, where do you think you’re going?! »";

		StoryWegENG [11] = @"«Vag, the last record. I’ve finally managed to grow the electrical mold to use as material for the special boots batteries that will last the distance to the moon. Unfortunately, there will be no charge left for the return journey. 

So we are to hit the one-way road. And I’ve already packed up. Also there’s a shortage of explosives which means we won’t be able to send the whole moon spinning. We’re talking here about breaking off a piece of it, tops. But if the calculations are correct and with a little luck, the main «YSNJ» office should anticipate a very interesting surprise. 
The guys are a little nervous, and I understand them. We have been preparing for several years and here it comes - the decisive step. All or nothing. Life or death. Moon or the boarding house. I’m ready. 
The time has come. End of the last record. »";

		// Last entry of all six sets. Once this assignment runs, every index 0..12 of each source
		// array is filled, so getLanguageStorys can copy all of them without leaving nulls for
		// either recognised language.
		StoryWegENG [12] = @"A script of a TV news broadcast, 21/01/2130:
« Criminals are caught! A squad of brave space marines - each and every of them has already been rewarded - detained the fugitives who had committed the moon attacks. The terrorists didn’t resist, sensing their imminent demise. As of this moment, they are in custody, while the world community is deciding their fate. Angry crowds, enraged with a most brutal of terrorist attacks, smash their TV sets at the terrorists’ sight on the screens. According to the World Government death penalty is too easy a punishment for such inhumanly cruel killers. While criminals are deep-dormant in cryostasis, the tallest and world's most secure prison in being constructed. ""It must rise as a mute reminder of what will happen to anyone who tries to undermine our social order"", stated the head of the «YSNJ». Upon completion of the prison, this scum will immediately be thrown deep into it, doomed to eternal suffering. 
And now to other news. An unforeseen huge tsunami crashed down on the coast of Australia... »";
	}
}
