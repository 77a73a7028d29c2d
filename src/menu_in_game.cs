/*
 * Runs the in-game screens: the pause menu, the death screen with its paid revive, the win screen
 * where the player pays Pendalf to unlock the next level, and the cradle platform. Progress lives
 * in PlayerPrefs keys ("gold", "unlockedlevel", "isLanguage") and in global_value statics. Pausing
 * is done through Time.timeScale and AudioListener.pause. Start places Pendalf and the cradle from
 * the unlocked level and starts win_checker, which opens the win screen once the hero climbs near
 * Pendalf. PayClick then raises the level, places both again and restarts the checker. The level
 * value goes 0, 2, 3, 4; it is never 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DigitalRuby.Pooling;
using UnityEngine.Analytics;

public class menu_in_game : MonoBehaviour
{
	public GameObject[] menu_items;
	bool is_menu_on;
	public GameObject[] death_menu_items;
	public GameObject[] win_menu_items;
	private Transform pendalfTransform;
	public float time;
	float startTime;
    public GameObject buyoutBtn;
    public GameObject restartBtn;
    public GameObject goToUpHero;
    public GameObject buyCoinsPanel;
    public GameObject okBtn;
    public GameObject MainCamera;
	public Text notePendalf;
	public Text noteDeath;
	public Text costBuyout;
	public Text coinsTextPanel;
    public Text howManyDoNotHaveCoins;

    public string[] needCoins;

    private int money;

    private bool isRefused;

    private bool heldBuyout;

    private int coins;

    private motion_Panel mPanel;

	private Vector3 mouse_click;

	public string[] replicsHeroRU;
	public string[] replicsHeroENG;

	/// <summary>
	/// Holds 17 slots that getLanguage fills from the Russian or English array.
	/// </summary>
	private string[] replicsHero = new string[17];

	private Collider2D [] colliders;

	private GameObject hero;

	private bool isPlatform;

	private Collider2D cameraCollider;

    private bool isCheckHeight;

    private Canvas canvas;

    public Sprite VoluntarilyExit;

    public GameObject buyoutPanelLVLnext;
    public Text coinsNeenBuyLEvelNext;

    /// <summary>
    /// Counts the paid revives in this scene and is the exponent of the revive price.
    /// </summary>
    private int countBuyout; 

	/// <summary>
	/// Pausing the app opens the in-game menu, but only while the main canvas is shown and the
	/// death menu is not.
	/// </summary>
	void OnApplicationPause()
	{
		canvas = GameObject.Find ("Canvas").GetComponent<Canvas> ();

		if (canvas.enabled && !isDeathPanel) 
		{
			show_menu ();
		}
	}

	//функуция получения языка
	// В зависимости от выбранного языка меняет текст сообщений на конкретно нужный
	public void getLanguage()
	{
		string s = PlayerPrefs.GetString ("isLanguage");

		if (s == "Russian") {
			for (int i = 0; i < replicsHeroRU.Length; i++) {

				replicsHero [i] = replicsHeroRU [i];
			}
		}

		if (s == "notRussian") {
			for (int i = 0; i < replicsHeroENG.Length; i++) {
				replicsHero [i] = replicsHeroENG [i];
			}
		}
			
	}

    public Transform cradle;
    public GameObject cradleObj; 


	void Start()
	{
        // When isMusic is 1, isSound becomes false, and resuming then sets AudioListener.pause to
        // false.
        int music = PlayerPrefs.GetInt("isMusic");

        if (music == 1)
        {
            isSound = false;
        }

        getLanguage();

		// pendalfTransform must be found before PlacePendalf, and heroTransform before Update
		// reads it.
		SpawningPool.RecycleActiveObjects ();

		pendalfTransform = GameObject.Find ("pendalf").transform;

        GameObject hero = GameObject.Find("Hero");
        heroTransform = hero.GetComponent<Transform>();

		PlacePendalf ();

        placeCradle();

		StartCoroutine ("win_checker");

        startTime = Time.time;
		hero = GameObject.Find ("Hero");

		// Every Collider2D on the hero is cached here so enableColier can switch them together.
		colliders = hero.GetComponents<Collider2D> ();

		cameraCollider = MainCamera.GetComponent<Collider2D> ();

		canvas = GameObject.Find ("Canvas").GetComponent<Canvas> ();
	}
    private bool isMotionCradle;

	void Update()
	{
		//горная платформа
		if (isMotionCradle) 
		{
            // The target is always 10 units above, so the cradle rises at a steady 13 units per
            // second.
            cradle.position = Vector2.MoveTowards(cradle.position, new Vector2(cradle.position.x, cradle.position.y + 10), 13 * Time.deltaTime);

            // Once the cradle is 20 units above the hero, it stops and placeCradle puts it at the
            // start of the level PayClick just unlocked.
            if (cradle.position.y - heroTransform.position.y > 20) 
			{
				isMotionCradle = false;
                placeCradle();
            }

		}

        //закрыть меню
        if (Input.GetKeyDown(KeyCode.Escape) && !isTap)
        {
            // isTap is cleared again by show_menu and continue_game.
            isTap = true;

            if (isDeathPanel == false)
            {

                if (is_menu_on == false)
                {
                    show_menu();
                }
                else if (is_menu_on == true)
                {
                    continue_game();
                }
            }
            else if (isDeathPanel == true)
            {
                goToMenu();
            }

        }
       

     
		//обновление счётчика времени
		if (!is_menu_on) {
			// time is the run time since Start and stops updating while the menu is open.
			this.time = Time.time - startTime ;
		} 


        //ТАЧ ДЛЯ ЗАПУСКА ПЕНДАЛЬФА
		if (Input.GetMouseButtonDown (0) && isPlatform) 
		{
			// After a revive, isPlatform arms a single tap. The tap is used up wherever it lands,
			// but it turns the hero's colliders back on only when its world x is between -5 and 5.
			isPlatform = false;
			mouse_click = Camera.main.ScreenToWorldPoint (Input.mousePosition);

			if (mouse_click.x > -5 && mouse_click.x < 5)
             {
				enableColier (true);
			}
        }

    }

    private bool isSound = true;

    private bool isDeathPanel;

    //функция вызова меню
    public void show_menu ()
	{
        isTap = false;

        AudioListener.pause = true;

		is_menu_on = true;
		Time.timeScale = 0;
		foreach(GameObject item in menu_items) {
			item.SetActive(true);
		}
	}

    //функция вызова консоли победы
    public void show_win_menu()
    {
		int level = PlayerPrefs.GetInt ("unlockedlevel");
		string s = PlayerPrefs.GetString ("isLanguage");

		if (level == 0) {
			if (s == "Russian") 
			{
				notePendalf.text = "Я бы сбросил тебя вниз прямо сейчас, но не хочу марать руки. Давай так: ты платишь мне 1000 монет, и я пускаю тебя наверх, где тебя сожрут жуткие твари. Идет?";
			
			}
			if (s == "notRussian") 
			{
				notePendalf.text = "I could throw you down right now, but I don't like getting my hands dirty. Let's see, you pay me a 1000 coins and I let you further up, where you'll be devoured by horrendous monsters. Deal?";
			}

		}

		if (level == 2) {
			if (s == "Russian") 
			{
				notePendalf.text = "Ты всё ещё жив. Не завидую тебе, ведь сейчас ты упадешь вниз с огромной высоты и умрешь. Хотя... Мы можем договориться. Заплати мне 2500 монет на новые турели, и я позволю тебе умереть от их смертоносных выстрелов.";

			} if (s == "notRussian") 
			{
				notePendalf.text = "You're still alive. Thanks God i'm not you - for you are about ot fly a long way down and that will be the end of it. Although... We could come to an agreement. You give me 2500 coins for the new turrets and I let you die from their deadly shots.";
			}
		}

		if (level == 3) {
			if (s == "Russian") 
			{
				notePendalf.text = "Решил посмотреть на то, что вы сделали? Может, раскаялся? Сожалеешь? Обзорная площадка к твоим услугам. Узри тот ужас, который вы сотворили! Кстати, могу одолжить мыло и веревку. Только вот вход платный. 5000 монет. Кредитки не принимаю.";

			} 
			if (s == "notRussian") 
			{
				notePendalf.text = "Decided to take a look at what you've done? Got conscious perhaps? Feeling remorse? The viewpoint platform at your service. Behold the atrocity you have created! By the way, I can lend you a rope and a piece of soap, just ask. The only thing is, well, there's an entrance fee. 5000. Cash only.";
			}

		}

		foreach(GameObject item in win_menu_items)
		{
			item.SetActive(true);
		}

        // The refuse button stays locked for 2.5 s of scaled time.
        refuseBTN.interactable = false;

        Invoke("delaly", 2.5f);
       
    }

    //задержка перед нажатием на кнопку возрата на платном экране
    private void delaly()
    {
        refuseBTN.interactable = true;
    }

	//функция вызова меню доигрывания
	public void show_death_menu()
	{
        isDeathPanel = true;

        AudioListener.pause = true;

        string s = PlayerPrefs.GetString("isLanguage");

        

        if (s == "Russian")
        {
            deathBill.text = "Бонус за расстояние\nБонус за скорость\nМонет собрано";
        }
        if (s == "notRussian")
        {
            deathBill.text = "Distance bonus\nSpeed bonus\nCoins collected";
        }

        // The run time is kept in global_value.jumpTime before time stops.
        global_value.jumpTime = time;

        Time.timeScale = 0;

		noteDeath.text = replicsHero [randomReplicsHero ()];

        death_menu_items [0].SetActive (true);

		okBtn.SetActive (false);


		// A refusal at Pendalf removes the revive from the next death screen only; isRefused is
		// cleared right after.
		if (!isRefused)
        {
            if (global_value.isFinalFight)
            {
				costBuyout.text = "2500";
			}
			else if (!global_value.isFinalFight)
            {
                // The price grows with each revive: the traveled-height cost times
                // 1.2^countBuyout, cast to int after multiplying; a cost of 300 gives 300, 360,
                // 432, 518.
                costBuyout.text = ((int)(PlayerPrefs.GetInt("currentTraveledCostHeight") * Mathf.Pow(1.2f, countBuyout  ))).ToString();
            }
        }
        else if (isRefused)
        {
			if (s == "Russian") 
			{
				costBuyout.text = "недоступен";
			}
			if (s == "notRussian")
            {
				costBuyout.text = "not available";
			}
				
			buyoutBtn.SetActive (false);
			isRefused = false;
		}
		
    }

    //функция рестарта
    public void restart__game()
    {
        global_value.isFinalFight = false;
        isDeathPanel = false;

        Time.timeScale = 1;

		int currentLevel = PlayerPrefs.GetInt ("unlockedlevel");

		// The checks run in ascending order, so the highest reached and unlocked level start wins.
		// The thresholds 0, 2 and 3 match the unlocked values 2, 3 and 4.
		if (global_value.height > global_value.levelBeginings [1]-1 && currentLevel > 0) {
			global_value.starting_position = global_value.levelBeginings [1];
		}
		if (global_value.height > global_value.levelBeginings [2]-1 && currentLevel > 2) {
			global_value.starting_position = global_value.levelBeginings [2];
		}
		if (global_value.height > global_value.levelBeginings [3]-1 && currentLevel > 3) {
			global_value.starting_position = global_value.levelBeginings [3];
		}

		SpawningPool.RecycleActiveObjects ();

		SceneManager.LoadScene (2);
    }

	//функция продолжения игры
	public void continue_game()
	{
        isTap = false;

        // Sound resumes only if isSound is false; otherwise audio stays paused.
        AudioListener.pause = isSound;

		is_menu_on = false;
		foreach(GameObject item in menu_items) {
			item.SetActive(false);
		}
		// The coroutine runs up to its first yield right here and adds 0.1 to the scale of 0. The
		// next line sets 0.1 again, and later steps give 0.2, 0.3, 0.4 and then 1.
		StartCoroutine ("delay_of_continue");
		Time.timeScale = 0.1f;
	}

	//функция закрытия игры
	public void close_game()
	{
        show_death_menu();

        //показывает окошко
        death_menu_items[0].GetComponent<Image>().sprite = VoluntarilyExit;

        
        buyoutBtn.SetActive(false);
        restartBtn.SetActive(false);
        goToUpHero.SetActive(false);
        costBuyout.enabled = false;
        okBtn.SetActive(true);
        noteDeath.enabled = false;

        menu_items[0].SetActive(false);

        buybackTXT.SetActive(false);
        restartTXT.SetActive(false);
        upHeroTXT.SetActive(false);
        
	}

    public Text deathBill;

    public GameObject restartTXT;
    public GameObject upHeroTXT;
    public GameObject buybackTXT;

	//усиление времени во время паузы ( также некая задержка )
	IEnumerator delay_of_continue()
	{
		int steps = 0;
		while (true) {
			// If the menu is reopened during the ramp, the loop stops and the time scale stays 0.
			if (is_menu_on) {
				yield break;
			}
			steps++;
			Time.timeScale += 0.1f;
			if (steps >= 5) {
				Time.timeScale = 1;
				yield break;
			}
			// WaitForSeconds uses scaled time, so at a scale of 0.1 this wait takes 0.5 s of real
			// time.
			yield return new WaitForSeconds (0.05f);
		}
	}

	//функция-чекер для того, чтобы понимать, когда нажимать вызывать win_menu
	IEnumerator win_checker()
	{
		// Polls once a second until the hero is above a point 2 units below Pendalf, then shows
		// the win screen once and stops.
		Transform hero = GameObject.FindGameObjectWithTag ("hero").GetComponent<Transform> ();
		while (true) {
			if (hero.position.y > pendalfTransform.position.y - 2) {
				show_win_menu ();
				yield break;
			}
			yield return new WaitForSeconds (1);

		}

	}

	//нажатие на купить проход в следующий локейшн
	public void PayClick()
	{

			// money is the cost of the current gate, set by PlacePendalf. With 700 gold and a cost
			// of 1000, the else branch shows "You need 300 coins".
			if (PlayerPrefs.GetInt ("gold") - money >= 0) {
				PlayerPrefs.SetInt ("gold", PlayerPrefs.GetInt ("gold") - money);
				coinsTextPanel.text = PlayerPrefs.GetInt ("gold").ToString ();


				foreach (GameObject item in win_menu_items) {
					item.SetActive (false);
				}


				isPay = true;

				int forLEvel = PlayerPrefs.GetInt ("unlockedlevel");
				// The order of the checks matters: 3 is tested before 2 so that 2 becomes 3 and
				// does not go on to 4; 0 and 1 become 2, and 4 or more stays the same.
				if (forLEvel == 3) {
					forLEvel = 4;
				}
				if (forLEvel == 2) {
					forLEvel = 3;
				}
				if (forLEvel < 2) {
					forLEvel = 2;
				}

				
				PlayerPrefs.SetInt ("unlockedlevel", forLEvel);

				// Called after the level is saved, so Pendalf moves to the next gate and money
				// takes that gate's price.
				PlacePendalf ();

				isMotionCradle = true;

				StartCoroutine ("win_checker");

				global_value.currentHeightlevel++;

                Analytics.CustomEvent("Players who open " + forLEvel + " level");

            }
            else
            {
				buyoutPanelLVLnext.SetActive (true);

				string ru = "Вам нужно " +  (money - PlayerPrefs.GetInt ("gold")) + " монет";
				string eng = "You need " + (money - PlayerPrefs.GetInt ("gold")) + " coins";

				string s = PlayerPrefs.GetString ("isLanguage");

				if (s == "Russian") 
				{
					coinsNeenBuyLEvelNext.text = ru;
				}

				if (s == "notRussian")
				{
					coinsNeenBuyLEvelNext.text = eng;
				}
			}

		coinsTextPanel.text = PlayerPrefs.GetInt ("gold").ToString ();
	}

    //функция нажатия на " - Пропустить всё"
    public void RefusePayClick()
    {
        foreach(GameObject item in win_menu_items)
        {
            item.SetActive(false);
        }
        // Turns off the BoxCollider2D on Pendalf's parent.
        pendalfTransform.parent.gameObject.GetComponent<BoxCollider2D>().enabled = false;
		isRefused = true;
    }

	//функция расположения PENDALFA
	private void PlacePendalf()
	{
		int level = PlayerPrefs.GetInt ("unlockedlevel");

        pendalfTransform.gameObject.SetActive(false);

		if (level == 0) {
			// Pendalf is attached to the floor object for the level's gate at a fixed local
			// offset, and money is read from needCoins[0], [1] or [2]. At level 4 it is moved to a
			// height of 5000 instead.
			pendalfTransform.parent = GameObject.Find ("100").transform;
			pendalfTransform.localPosition = new Vector3 (3.41f, 2.74f, 0);
			pendalfTransform.gameObject.SetActive(true);
			money = System.Convert.ToInt32 (needCoins [0]); 
		}

		if (level == 2) {
			pendalfTransform.parent = GameObject.Find ("250").transform;
			pendalfTransform.localPosition = new Vector3 (3.41f, 2.74f, 0);
			pendalfTransform.gameObject.SetActive(true);
			money = System.Convert.ToInt32 (needCoins [1]); 
		}
		if (level == 3) {
			pendalfTransform.parent = GameObject.Find ("500").transform;
			pendalfTransform.localPosition = new Vector3 (3.41f, 2.74f, 0);
			pendalfTransform.gameObject.SetActive(true);
			money = System.Convert.ToInt32 (needCoins [2]); 
		}
		if (level == 4) {
			pendalfTransform.position = new Vector3 (3.41f, 5000, 0);
		}

        pendalfTransform.gameObject.SetActive(true);

    }

    //горная платформа
    private void placeCradle()
    {
        // Only level 0 activates the cradle object, and level 4 hides it. Levels 2 and 3 move it
        // to the matching entry of levelBeginings.
        int level = PlayerPrefs.GetInt("unlockedlevel");
        if (level == 0)
        {
            cradleObj.SetActive(true);

            cradle.position = new Vector2(0, global_value.levelBeginings[1]);
        }
        if (level == 2)
        {
            cradle.position = new Vector2(0, global_value.levelBeginings[2]);
        }
        if (level == 3)
        {
            cradle.position = new Vector2(0, global_value.levelBeginings[3]);
        }
        if (level == 4)
        {
            cradleObj.SetActive(false);
        }
    }

	//функция рандома faq
	public int randomReplicsHero()
	{
		return Random.Range (0, replicsHero.Length);
	}

	//закрыть панель недоступно купить если нет монет
	public void closeBuyoutPanel()
	{
        death_menu_items[1].SetActive (false);
        coinsTextPanel.text = PlayerPrefs.GetInt("gold").ToString();
    }

	//закрыть панель с купить монеты
	public void CloseBUYCoinsPanel()
	{
		buyCoinsPanel.SetActive (false);
		death_menu_items[1].SetActive(false);
        coinsTextPanel.text = PlayerPrefs.GetInt("gold").ToString();
    }

    private Transform heroTransform;

    private bool isPay;

    public Rigidbody2D heroRG;

    public text_coins_script scriptTextCoins;

	//нажатие на выкуп за 
	public void buyoutBtnInput()
	{
		
		coinsTextPanel.text = PlayerPrefs.GetInt ("gold").ToString ();

		if (global_value.isFinalFight)
        {
            coins = PlayerPrefs.GetInt("gold") - 2500;
        }
        else if (!global_value.isFinalFight)
        {
            // The price must follow the same formula as the one shown on the death screen. A
            // negative result is the shortfall, shown as a positive number.
            coins = PlayerPrefs.GetInt("gold") - (int)(PlayerPrefs.GetInt("currentTraveledCostHeight") * Mathf.Pow(1.2f, countBuyout));
        }

        if (coins < 0)
        {
            death_menu_items[1].SetActive(true);




			string ru = "Вам нужно " + (-coins).ToString() + " монет";
			string eng = "You need " + (-coins).ToString() + " coins";

			string s = PlayerPrefs.GetString ("isLanguage");


			if (s == "Russian") 
			{
				howManyDoNotHaveCoins.text = ru;
			}
				
			if (s == "notRussian")
			{
				howManyDoNotHaveCoins.text = eng;
			}


		} 
		else if (coins >= 0) 
		{
            // The counter grows after the price was taken, so the next revive costs 1.2 times as
            // much.
            countBuyout++;

			PlayerPrefs.SetInt ("gold", coins);

            scriptTextCoins.UpdateCurrentGold();

            death_menu_items [0].SetActive (false);

            GameObject heroObj =  GameObject.FindGameObjectWithTag("hero");

            Transform hero_launch = heroObj.GetComponent<Transform>();
            // The hero reappears 1.5 units below the camera's lower edge, at the camera's y minus
            // orthographicSize minus 1.5, and moves upward at 15.
            hero_launch.transform.position = new Vector2(0, MainCamera.transform.position.y - Camera.main.orthographicSize - 1.5f);
            hero_launch.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 15);

			// The mass stays at 1000 for 1 s of scaled time, counted after the time scale is back
			// to 1, and then returnMass sets it back to 1.
			heroRG.mass = 1000;

            isCheckHeight = true;

			isPlatform = true;

			menu_items [0].SetActive (false);

            GameObject touchObj = GameObject.FindGameObjectWithTag("touch");
            create_pad_script playcreatepad = touchObj.GetComponent<create_pad_script>();
            playcreatepad.destroyPlatform();

            Time.timeScale = 1;

			coinsTextPanel.text = PlayerPrefs.GetInt ("gold").ToString ();

			heldBuyout = true;
            Invoke("returnMass", 1);

            isDeathPanel = false;

            AudioListener.pause = isSound;
        }
	}

    public void returnMass()
    {
        heroRG.mass = 1;
    }


	//включение и выключение колйдеров на геройчике
	public void enableColier(bool b)
	{
		foreach (Collider2D c in colliders) {
			c.enabled = b;
		}
	}

	//нажатие кнопки "Хочу больше монет"
	public void inputOpenShopPanel()
	{
		
		coinsTextPanel.text = PlayerPrefs.GetInt ("gold").ToString ();
		buyCoinsPanel.SetActive (true);
	}

	//нажатие кнопки "В главное меню" ( открывает определенное меню - тут мод высота/HERO )
	public void goToMenu()
	{
		// LoadScene finishes only at the end of the frame, so the lines after it still run here;
		// the flag decides which panel the main menu opens.
		SceneManager.LoadScene (0);
		Time.timeScale = 1;
		global_value.openUpHeroPanel = false;
		SpawningPool.RecycleActiveObjects ();
	}

	//нажатие кнопки "В главное меню" ( открывает определенное меню - тут мод HERO )
	public void goToUpHeroBtn()
	{
		Time.timeScale = 1;
		SpawningPool.RecycleActiveObjects ();
		SceneManager.LoadScene (0);
		global_value.openUpHeroPanel = true;
	}



	public void closeBuyCoinsPanelLVLNEXT()
	{
		buyoutPanelLVLnext.SetActive (false);
	}

	public bool GetIsPayPendalf()
	{
		return isPay;
	}

	public void SetIsPay(bool statement)
	{
		isPay = statement;
	}

    public Button refuseBTN;

    bool isTap;
}
