/*
 * Drives a scripted tutorial as a chain of pauses: each step sets Time.timeScale to 0, puts the
 * step's localized text in the message box via numberAction, and closeMsBoxPanel then shows the
 * matching action_N button. That button's act_ method resumes time and starts coroutines that lead
 * to the next pause. The hero falling past y = 0 triggers step 1, and a bounce off the tutorial
 * wall unlocks step 2. Steps 3 to 5 follow from coroutines ending, and OkBtn returns to the main
 * canvas.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class trainingScript : MonoBehaviour {

	public GameObject mainCanvas;
	public GameObject NotesSystemObj;
	public GameObject Hero;
	public GameObject TrainingCanvas;
	private bool isAction1;
	private bool isAction2 = true;
	private bool isAction3;
	public Transform heroTransform;
	public Rigidbody2D heroRigidbody;
	public Sprite[] platformSprite;

	public GameObject action_1;
	public GameObject action_2;
	public GameObject action_3;
	public GameObject action_4;
	public GameObject action_5;

	public Transform platformTransform;
	public GameObject platformObj;
	private SpriteRenderer platformIMG;

	private int x;
	private int y;
	private float time;
	private int count;

	public Transform ghostTransform;
	public GameObject ghostObj;

	public SpriteRenderer laserSprite;
	public Image laserKill;
	public trainingGhostScript script;

	public GameObject fireFly;
	public Transform fireFlyTransform;

	public GameObject goldEffect;

	public GameObject winPanel;
	public GameObject notes;
	public Transform animNote;

	/// <summary>
	/// Holds exactly five entries, so messageRU and messageENG must have no more than five items or
	/// the copy loops go out of range.
	/// </summary>
	private string[] message = new string[5];
	public string[] messageRU;
	public string[] messageENG;
	public GameObject msBox;
	public Text textInMsBox;
	private int numberAction;

	public Text winText;

	public void getLanguage() {
		// If the saved value is neither "Russian" nor "notRussian", message and winText keep
		// whatever they held before.
		string str = PlayerPrefs.GetString ("isLanguage");
		if (str == "Russian") {
			for(int i = 0; i < messageRU.Length; i++) {
				message[i] = messageRU[i];
			}
			message[0] += "\n";
			winText.text = "Отлично. Вижу, годы заточения на тебе не сказались. Мы с Ири пришли к выводу, что наша троица " +
				"слегка засиделась в этой тюрьме. Пора делать ноги.\n";
			winText.text += "Ты с нами?";
		}
		if (str == "notRussian") {
			for(int i = 0; i < messageENG.Length; i++) {
				message[i] = messageENG[i];
			}
			message[0] += "\n";
			winText.text = "Great. I see years in prison haven't taken their toll on you. " +
				"Iri and myself, we came to a conclusion that the tree of us have vegetated a little too much in this place. " +
					"Time we unbury our hatchets.\n";
			winText.text += "Are you with us?";
		}
	}

	/// <summary>
	/// Resets flags and the step counter on every enable, so the tutorial can be replayed.
	/// isAction2 starts true so step 2 cannot fire before the wall bounce clears it.
	/// </summary>
	void OnEnable() {
		getLanguage ();
		isAction1 = false;
		isAction2 = true;
		isAction3 = false;
		count = 0;
		notes.transform.position = new Vector2 (0f, 5f);
		laserKill.color = new Color (1f, 1f, 1f, 55f / 255f);
		heroRigidbody.gravityScale = 1.3f;
		heroTransform.position = new Vector2 (0f, 7f);
		platformIMG = platformObj.GetComponent<SpriteRenderer> ();
	}

	// Update is called once per frame
	void Update () {
		// Step 1 fires once, the first frame the hero has fallen to y = 0.
		if (heroTransform.position.y <= 0f && !isAction1) {
			isAction1 = true;
			numberAction = 1;
			Time.timeScale = 0f;
			confirmReadMessage();
			msBox.SetActive(true);
		}
		// Step 2 needs the hero left of x = 2 and below y = 0.75 after the wall trigger has set
		// isAction2 to false.
		if (heroTransform.position.x < 2f) {
				if (heroTransform.position.y < 0.75 && !isAction2) {
				isAction2 = true;
				numberAction = 2;
				Time.timeScale = 0f;
				confirmReadMessage();
				msBox.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Places the platform under the hero and, after 0.5 seconds, launches the hero at (9, 9)
	/// through dellay.
	/// </summary>
	public void act_one() {
		action_1.SetActive (false);
		platformTransform.position = new Vector2 (0f, -2.8f);
		platformObj.SetActive (true);
		StartCoroutine ("animationPlatform");
		Time.timeScale = 1f;
		x = 9;
		y = 9;
		heroRigidbody.velocity = new Vector2 (0f, 0f);
		time = 0.5f;
		StartCoroutine ("dellay");
	}

	/// <summary>
	/// Clears the sprite so animationPlatform rebuilds the platform from its first frame. The hero
	/// is launched at (1, 13) after 0.3 seconds.
	/// </summary>
	public void act_two() {
		action_2.SetActive (false);
		platformTransform.position = new Vector2 (-2.3f, -2f);
		platformIMG.sprite = null;
		platformObj.SetActive (true);
		StartCoroutine ("animationPlatform");
		Time.timeScale = 1f;
		x = 1;
		y = 13;
		time = 0.3f;
		StartCoroutine ("dellay");
		isAction3 = true;
	}

	/// <summary>
	/// count separates the two launches: the first call only sets the velocity. On the second (from
	/// act_two), after a further 0.25 seconds the hero is frozen in midair with zero gravity and
	/// the ghost appears.
	/// </summary>
	IEnumerator dellay() {
		count++;
		yield return new WaitForSeconds (time);
		heroRigidbody.velocity = new Vector2 (0f, 0f);
		heroRigidbody.velocity = new Vector2 (x, y);
		if (count == 2) {
			yield return new WaitForSeconds (0.25f);
			heroRigidbody.gravityScale = 0f;
			heroRigidbody.velocity = new Vector2(0f, 0f);
			StartCoroutine("appearencGhost");
		}
	}

	IEnumerator animationPlatform() {
		for(int i = 0; i < platformSprite.Length; i++) {
			platformIMG.sprite = platformSprite[i];
			yield return new WaitForSeconds (0.02f);
		}
	}

	/// <summary>
	/// Reverses only the horizontal speed, so the hero bounces off the wall, and arms step 2.
	/// </summary>
	void OnTriggerEnter2D(Collider2D her) {
		if (her.tag == "wallTutorial") {
			heroRigidbody.velocity = new Vector2(heroRigidbody.velocity.x * -1f, heroRigidbody.velocity.y);
			isAction2 = false;
		}
	}

	IEnumerator appearencGhost() {
		ghostObj.SetActive (true);
		// Scales grow 0, 0.2, 0.4, 0.6, 0.8 over 0.5 seconds; the last value is 0.8, not 1.
		for(int i = 0; i < 5; i++) {
			ghostTransform.localScale = new Vector3(0.2f*i, 0.2f*i, 0.2f*i);
			yield return new WaitForSeconds(0.1f);
		}
		Time.timeScale = 0f;
		laserKill.enabled = true;
		numberAction = 3;
		confirmReadMessage();
		msBox.SetActive(true);
	}

	public void act_three() {
		Time.timeScale = 1f;
		StartCoroutine ("laserKillShow");
	}

	/// <summary>
	/// The laser shows for 0.1 seconds before the ghost is destroyed. The firefly then grows like
	/// the ghost and time pauses for step 4.
	/// </summary>
	IEnumerator laserKillShow() {
		action_3.SetActive (false);
		laserKill.color = new Color (1f, 1f, 1f, 1f);
		laserSprite.enabled = true;
		yield return new WaitForSeconds(0.1f);
		laserSprite.enabled = false;
		script.destroyGhost ();
		yield return new WaitForSeconds (1f);
		fireFly.SetActive (true);
		for (int i = 0; i < 5; i++) {
			fireFlyTransform.localScale = new Vector3(0.2f*i, 0.2f*i, 0.2f*i);
			yield return new WaitForSeconds(0.1f);
		}
		Time.timeScale = 0f;
		numberAction = 4;
		confirmReadMessage();
		msBox.SetActive(true);
	}

	public void act_four() {
		Time.timeScale = 1f;
		action_4.SetActive (false);
		goldEffect.SetActive (true);
		StartCoroutine ("win");
	}

	/// <summary>
	/// Shows the notes after 0.5 seconds, then waits 2.2 seconds before pausing for step 5.
	/// </summary>
	IEnumerator win() {
		yield return new WaitForSeconds (0.5f);
		notes.SetActive (true);
		yield return new WaitForSeconds (2.2f);
		Time.timeScale = 0f;
		numberAction = 5;
		confirmReadMessage();
		msBox.SetActive(true);
	}

	public void act_five() {
		notes.SetActive (false);
		// Puts the note animation back at its starting spot for the next run.
		animNote.localPosition = new Vector2 (-236f, 88f);
		Time.timeScale = 1f;
		action_5.SetActive (false);
		winPanel.SetActive (true);
	}

	public void OkBtn() {
		winPanel.SetActive (false);
		goldEffect.SetActive (false);
		fireFly.SetActive (false);
		Hero.SetActive (false);
		platformObj.SetActive (false);
		TrainingCanvas.SetActive (false);
		mainCanvas.SetActive (true);
		NotesSystemObj.SetActive (true);
	}

	/// <summary>
	/// Maps step numbers 1 to 5 to message[0] to message[4]; any other value leaves the text
	/// unchanged.
	/// </summary>
	public void confirmReadMessage() {
		if (numberAction == 1) {
			textInMsBox.text = message[0];
		}
		if (numberAction == 2) {
			textInMsBox.text = message[1];
		}
		if (numberAction == 3) {
			textInMsBox.text = message[2];
		}
		if (numberAction == 4) {
			textInMsBox.text = message[3];
		}
		if (numberAction == 5) {
			textInMsBox.text = message[4];
		}
	}

	/// <summary>
	/// The step number from the last pause picks which action button appears, and that button calls
	/// the matching act_ method.
	/// </summary>
	public void closeMsBoxPanel() {
		msBox.SetActive (false);
		if (numberAction == 1) {
			action_1.SetActive(true);
		}
		if (numberAction == 2) {
			action_2.SetActive(true);
		}
		if (numberAction == 3) {
			action_3.SetActive(true);
		}
		if (numberAction == 4) {
			action_4.SetActive(true);
		}
		if (numberAction == 5) {
			action_5.SetActive(true);
		}
	}
}
