/*
 * Drives the main menu: language choice, level unlocking and launch, the gold display, and a hero
 * upgrade screen that draws rows of partly filled triangle images for three stats. The hero-select
 * and upgrade buttons set flags that Update picks up on the next frame, clears, and then acts on,
 * either drawing a hero's rows or buying one upgrade step. Stat points, gold, language and
 * unlocked levels live in PlayerPrefs, and the chosen hero's stats are copied into global_value. A
 * hero must be chosen through isHeroSelect before any upgrade, because its name forms the
 * PlayerPrefs key that upgrades write to.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.SceneManagement;

public class Menu_Script : MonoBehaviour {

    //Character strenghts
    public GameObject mBox;
    /// <summary>
    /// Message label inside mBox, filled with the coin shortfall when an upgrade cannot be
    /// afforded.
    /// </summary>
    public Text text;
    /// <summary>
    /// Rows holding the triangle objects for each stat, laid out as the opening triangle at index
    /// 0, one triangle per level slot, then the end triangle last; the counting loops skip index 0
    /// and the last child and read the Image on child 0 of each slot.
    /// </summary>
    public GameObject panelStrength;
    public GameObject panelAgility;
    public GameObject panelIntellect;
    /// <summary>
    /// Prefabs instantiated once per level slot in drawTriangle; the Image on their first child
    /// carries the fillAmount that records progress.
    /// </summary>
    public GameObject triangleStr;
    public GameObject triangleAgl;
    public GameObject triangleInt;
    /// <summary>
    /// Opening triangle prefabs, one per stat; endTriangle closes every row.
    /// </summary>
    public GameObject firstStrTriangle;
    public GameObject firstAglTriangle;
    public GameObject firstIntTriangle;
    public GameObject endTriangle;
    private bool backButton;

    /// <summary>
    /// Shows the selected hero's sprite; Update swaps in hywer, iri or weg for heroes one to three.
    /// </summary>
    public Image CharacterSprite;
    public Sprite hywer;
    public Sprite iri;
    public Sprite weg;
    
    //Level locks
    public GameObject[] levelLocks;
    /// <summary>
    /// Paired by index with levelLocks: ShowLockedLevels unlocks entry i in both arrays together,
    /// so both need at least as many entries as unlockedlevel minus one.
    /// </summary>
    public Button[] levelButtons;

    ///Heros characteristics

    //Point skills value HERO ONE
    public int strengtnOne;
    public int agilityOne;
    public int intellectOne;
    //Point skills value HERO TWO
    public int strengtnTwo;
    public int agilityTwo;
    public int intellectTwo;
    //Point skills value HERO THREE
    public int strengtnThree;
    public int agilityThree;
    public int intellectThree;

    herojump_script hrjs;
    /// <summary>
    /// Current hero suffix, "One", "Two" or "Three"; upHeroSkill appends it to "StrHero", "AglHero"
    /// or "IntHero" to build the PlayerPrefs key.
    /// </summary>
    private string heroSelectNow;

    
    private GameObject textGold;
    private Text gold;
    /// <summary>
    /// Gold read from PlayerPrefs every frame in Update; upHeroSkill compares prices against this
    /// cached copy.
    /// </summary>
    private int GoldCoins;

    /// <summary>
    /// One-frame request flags set by the select handlers and consumed in Update.
    /// </summary>
    private bool HeroOne; //Выбран первый персонаж
    private bool HeroTwo;
    private bool HeroThree;

    /// <summary>
    /// Set by the up buttons and cleared by Update before it calls upHeroSkill, so each press buys
    /// at most one step.
    /// </summary>
    private bool upStr; //Увеличить персонаж
    private bool upAgl;
    private bool upInt;

    private float StrValue;
    private float AglValue;
    private float IntValue;


    //Стоимость увеличения параметра
    public Text priceStrength;
    public Text priceAgility;
    public Text priceIntellect;

    /// <summary>
    /// Both show the same gold total, refreshed every frame.
    /// </summary>
    public Text coins1;
    public Text coins2;

    public string one = "Count triangle HERO ONE";
    public string two = "Count triangle HERO TWO";
    public string three = "Count triangle HERO THREE";

    /// <summary>
    /// Language labels; the active one gets full alpha and the other 113/255.
    /// </summary>
    public Text RUtxt;
    public Text ENGtxt;
    public Toggle switchTogle;

    /// <summary>
    /// Upgrade buttons disabled by checkCostUp when their row is full and re-enabled by
    /// delDrawTriangle.
    /// </summary>
    public Button btnUpHeroS;
    public Button btnUpHeroA;
    public Button btnUpHeroI;
    
    public  Button  blockPlayBtn;
    public Text blockText;
    public GameObject cheatImg;
    public GameObject creditsPanel;

    /// <summary>
    /// Snapshot of the first four level start positions, taken when the component is created;
    /// play_pressed indexes it, so valid levels are 0 to 3.
    /// </summary>
    private float[] levels_starts = new float[] { global_value.levelBeginings[0], global_value.levelBeginings[1], global_value.levelBeginings[2], global_value.levelBeginings[3] };
    public void Awake()
    {
        // GetInt returns 0 for a missing key, so zero marks a first launch; the flag is set at
        // once, so the system language is read only until PlayerPrefs is cleared, as resetValue
        // does.
        if (PlayerPrefs.GetInt("languageGirstLaunch") == 0)
        {
            PlayerPrefs.SetInt("languageGirstLaunch", 1);
            // A Russian system language turns the toggle on and any other language turns it off;
            // switchLanguage then stores the matching value.
            switch (Application.systemLanguage)
            {
                case SystemLanguage.Russian:
                    PlayerPrefs.SetString("isLanguage", "Russian");
                    RUtxt.color = new Color(1f, 0.42745098f, 0f, 1f);
                    ENGtxt.color = new Color(1f, 0.42745098f, 0f, 113f/255f);
                    switchTogle.isOn = true;
                    switchLanguage();
                    break;

                default:
                    PlayerPrefs.SetString("isLanguage", "notRussian");
                    RUtxt.color = new Color(1f, 0.42745098f, 0f, 113f / 255f);
                    ENGtxt.color = new Color(1f, 0.42745098f, 0f, 1f);
                    switchTogle.isOn = false;
                    switchLanguage();                   
                    break;
            }
        }
        else {
            // Later launches restore the toggle from the stored value; a value other than the two
            // known ones leaves the toggle and labels as they are.
            string textLanguage;
            textLanguage = PlayerPrefs.GetString("isLanguage");
            if (textLanguage == "Russian")
            {
                RUtxt.color = new Color(1f, 0.42745098f, 0f, 1f);
                ENGtxt.color = new Color(1f, 0.42745098f, 0f, 113f / 255f);
                switchTogle.isOn = true;
                switchLanguage();
            }
            if (textLanguage == "notRussian")
            {
                RUtxt.color = new Color(1f, 0.42745098f, 0f, 113f / 255f);
                ENGtxt.color = new Color(1f, 0.42745098f, 0f, 1f);
                switchTogle.isOn = false;
                switchLanguage();
            }
        }
    }

    /// <summary>
    /// Takes the language from the toggle's current state, so callers set isOn first; it highlights
    /// the chosen label and saves "Russian" or "notRussian".
    /// </summary>
    public void switchLanguage() {
   
        if (switchTogle.isOn)
        {
            RUtxt.color = new Color(1f, 0.42745098f, 0f, 1f);
            ENGtxt.color = new Color(1f, 0.42745098f, 0f, 113f/255f);
            PlayerPrefs.SetString("isLanguage", "Russian");
        }
        if (!switchTogle.isOn)
        {
            RUtxt.color = new Color(1f, 0.42745098f, 0f, 113f/255f);
            ENGtxt.color = new Color(1f, 0.42745098f, 0f, 1f);
            PlayerPrefs.SetString("isLanguage", "notRussian");
        }

    }

    /// <summary>
    /// level indexes levels_starts, so it must be 0 to 3; the start position, the level index and a
    /// cleared final-fight flag go into global_value before scene build index 3 loads.
    /// </summary>
    public void play_pressed(int level) { //Запуск уровня при нажатии на кнопку
        global_value.starting_position = levels_starts[level];
        global_value.currentHeightlevel = level;
        global_value.isFinalFight = false;
        SceneManager.LoadScene(3);
    }

    /// <summary>
    /// With global_value.openUpHeroPanel set, reselects the hero stored by currentCharacter (1 to
    /// 3; other values do nothing) so Update redraws the upgrade panel on the next frame.
    /// </summary>
    public void OnEnable()
    {        
        if (global_value.openUpHeroPanel)
        {
            switch (global_value.currentCharacter)
            {
                case 1:
                    isHeroSelect("One");
                    HeroOneSelect();
                    break;
                case 2:
                    isHeroSelect("Two");
                    HeroTwoSelect();
                    break;
                case 3:
                    isHeroSelect("Three");
                    HeroThreeSelect();
                    break;
                default:
                    break;
            }
        }       
        if (global_value.isOpenCreditsPanel)
        {
            // Cleared before opening, so the credits panel opens once per request.
            global_value.isOpenCreditsPanel = false;
            creditsPanel.SetActive(true);
        }
    }
    
    public void Start() {
      
        //Функция блокировки уровней
        ShowLockedLevels();
        DigitalRuby.Pooling.SpawningPool.RecycleActiveObjects();
        

        //Функция анлока чита
        if (PlayerPrefs.GetInt("gold") >= 987654)
        {
            cheatImg.SetActive(true);
            blockPlayBtn.enabled = false;

            string fullTextHoroscope="";
            DateTime newTime = DateTime.Today;

            string checkLanguage;
            checkLanguage = PlayerPrefs.GetString("isLanguage");
            if (checkLanguage == "Russian") {                                         
                fullTextHoroscope = string.Format("Гороскоп для Пирата на {0}:\n«Вы боитесь сложностей и пытаетесь обойти их простыми, но нечестными путями. Вас успокаивает отсутствие ответственности и безразличие к другим. Но одумайтесь – может, ещё не поздно набраться смелости и встретиться лицом к лицу с трудностями?»", newTime.ToString("d"));
                blockText.text = fullTextHoroscope;
            }
            if (checkLanguage == "notRussian") 
            {
                fullTextHoroscope = string.Format("Pirates' horoscope, {0}:\nYou are afraid of difficulties and trying to get around them using simple but dishonest ways. You are soothed with the lack of responsibility and indifference to others. But think again, maybe it's not too late to find courage to face the difficulties.", newTime.ToString("d"));
                blockText.text = fullTextHoroscope;
            }
        }
        else if(PlayerPrefs.GetInt("gold") < 987654)
        {
            blockText.enabled = false;
        }

    }

    /// <summary>
    /// Wipes every PlayerPrefs key, including language, stats and unlocked levels, relocks all
    /// levels while unlockedlevel reads 0, then grants 10000 gold.
    /// </summary>
    public void resetValue() {
        PlayerPrefs.DeleteAll();
        ShowLockedLevels();
        
        PlayerPrefs.SetInt("gold",10000);
    }

    public void Update()
    {
       // Polling PlayerPrefs each frame keeps the labels in step with any code that changes gold.
       GoldCoins = PlayerPrefs.GetInt("gold");
       coins1.text = GoldCoins.ToString();
       coins2.text = GoldCoins.ToString();
    

        //Нажали кнопку ап
        if (upStr)
        {
            upStr = false;
            upHeroSkill(panelStrength, "StrHero");
        }
        if (upAgl)
        {
            upAgl = false;
            upHeroSkill(panelAgility, "AglHero");
        }
        if (upInt)
        {
            upInt = false;
            upHeroSkill(panelIntellect, "IntHero");
        }

        //Прорисовка и вывод характеристик если персонаж выбран
        if (HeroOne)
        {
            // Rows are drawn first, then optimizationPointSkills fills them from saved points;
            // checkCostUp must come last because prices are counted from the fill state. Old rows
            // are not cleared here; backButtonPressed removes them.
            CharacterSprite.sprite = hywer;
            HeroOne = false;
            drawTriangle(strengtnOne, agilityOne, intellectOne);
            optimizationPointSkills(panelStrength, "HeroOne", "Str");
            optimizationPointSkills(panelAgility , "HeroOne", "Agl");
            optimizationPointSkills(panelIntellect, "HeroOne", "Int");
            checkCostUp();
          
        }
        if (HeroTwo)
        {
            CharacterSprite.sprite = iri;
            HeroTwo = false;
            drawTriangle(strengtnTwo, agilityTwo, intellectTwo);
            optimizationPointSkills(panelStrength, "HeroTwo", "Str");
            optimizationPointSkills(panelAgility, "HeroTwo", "Agl");
            optimizationPointSkills(panelIntellect, "HeroTwo", "Int");
            checkCostUp();

        }
        if (HeroThree)
        {
            CharacterSprite.sprite = weg;
            HeroThree = false;
            drawTriangle(strengtnThree, agilityThree, intellectThree);
            optimizationPointSkills(panelStrength, "HeroThree", "Str");
            optimizationPointSkills(panelAgility, "HeroThree", "Agl");
            optimizationPointSkills(panelIntellect, "HeroThree", "Int");
            checkCostUp();

        }
    }

    /// <summary>
    /// Records the hero suffix, persists it under isHeroChoiseNumber and loads that hero's three
    /// stats into global_value, with missing keys reading as 0. upHeroSkill calls it again after a
    /// purchase to refresh global_value.
    /// </summary>
    public void isHeroSelect(string isHero) { //Функция определяющая какой герой выбран

        heroSelectNow = isHero;

        PlayerPrefs.SetString("isHeroChoiseNumber",isHero); //Записываем в PlayerPrefs ключ, характеризующий текущего персонажа, далее используется в аниматоре
        
        global_value.strength = PlayerPrefs.GetFloat("StrHero" + isHero); //Устанавливаем текущее значение очков для параметра, увеличивается в UpHero
        global_value.agility = PlayerPrefs.GetFloat("AglHero" + isHero);
        global_value.intelect = PlayerPrefs.GetFloat("IntHero" + isHero);


    }
    
    public void pressedUpStr() { //Нажата кнопка увеличения параметра
        upStr = true;   
    }
    public void pressedUpAgl()
    {
        upAgl = true;
    }
    public void pressedUpInt()
    {
        upInt = true;
    }
    public void HeroOneSelect()
    { //Выбран первый герой
        HeroOne = true;
    }
    public void HeroTwoSelect() { //Выбран второй герой
        HeroTwo = true;
    }
    public void HeroThreeSelect() { //Выбран третий герой
        HeroThree = true;
        
    }
    /// <summary>
    /// Removes all drawn triangles so the next selection starts from empty rows.
    /// </summary>
    public void backButtonPressed()
    {
        backButton = true;
        delDrawTriangle();
    }
    public void drawTriangle(int countStr, int countAgl, int countInt) { //Прорисовка треугольничков для STR, AGL и INT
      
        // Width unit for one triangle: half the screen split into 22 parts, rounded to an int; a
        // 1100-pixel-wide screen gives 25.
        int wOneTriangle = Convert.ToInt32(Screen.width * 0.5 / 22d);

        //Параметр Сила
        firstTriangleDraw(panelStrength, firstStrTriangle);
        for (int i = 0; i < countStr; i++)
        {
            GameObject newDrawTriangleStr = Instantiate(triangleStr);
            newDrawTriangleStr.transform.SetParent(panelStrength.transform);

            HorizontalLayoutGroup _group = panelStrength.GetComponent<HorizontalLayoutGroup>();
            // Right padding shrinks by one unit per slot; the final value for the row comes from
            // endTriangleDraw after the loop.
            _group.padding.right = (20-countStr)*wOneTriangle;
        }
        endTriangleDraw(panelStrength, endTriangle, countStr);

        //Параметр Ловкость
        firstTriangleDraw(panelAgility, firstAglTriangle);
        for (int i = 0; i < countAgl; i++)
        {
            GameObject newDrawTriangleAgl = Instantiate(triangleAgl);
            newDrawTriangleAgl.transform.SetParent(panelAgility.transform);

            HorizontalLayoutGroup _group = panelAgility.GetComponent<HorizontalLayoutGroup>();
            _group.padding.right = (20 - countAgl) * wOneTriangle;                 
        }
     
        //Параметр Интеллект
        firstTriangleDraw(panelIntellect, firstIntTriangle);
        endTriangleDraw(panelAgility, endTriangle, countAgl);
        for (int i = 0; i < countInt; i++)
        {
            GameObject newDrawTriangleInt = Instantiate(triangleInt);
            newDrawTriangleInt.transform.SetParent(panelIntellect.transform);

            HorizontalLayoutGroup _group = panelIntellect.GetComponent<HorizontalLayoutGroup>();
            _group.padding.right = (20 - countInt) * wOneTriangle; 
        }
        endTriangleDraw(panelIntellect, endTriangle, countInt);
        
    }

    /// <summary>
    /// Adds the opening triangle as the row's first child (index 0) and sets the right padding to
    /// 22 units, the value for an empty row.
    /// </summary>
    public void firstTriangleDraw( GameObject panleTriangle, GameObject firstTriangle) {
        //Первый треугольник
        int wOneTriangle = Convert.ToInt32(Screen.width * 0.5 / 22d);
        GameObject firstTrigStr = Instantiate(firstTriangle);
        firstTrigStr.transform.SetParent(panleTriangle.transform);

        HorizontalLayoutGroup _gr = panleTriangle.GetComponent<HorizontalLayoutGroup>();
        _gr.padding.right = 22 * wOneTriangle;
    }

    /// <summary>
    /// Appends the closing triangle as the last child and sets the right padding to (22 - value)
    /// units; with value 5 and a 25-pixel unit that is 425. The firstTriangle parameter receives
    /// the end prefab.
    /// </summary>
    public void endTriangleDraw(GameObject panleTriangle , GameObject firstTriangle, int value) {    

        int wOneTriangle = Convert.ToInt32(Screen.width * 0.5 / 22d);     
        GameObject firstTrigStr = Instantiate(firstTriangle);
        firstTrigStr.transform.SetParent(panleTriangle.transform);

        HorizontalLayoutGroup _gr = panleTriangle.GetComponent<HorizontalLayoutGroup>();
        _gr.padding.right = (22 - value) * wOneTriangle;
    }

    public void delDrawTriangle()
    { //Функция удаления объектов треугольников
 
        backButton = false;
        // Destroy takes effect at the end of the frame, so the children still count in childCount
        // until then.
        foreach (Transform item in panelStrength.transform)
        {
            Destroy(item.gameObject);
        }
        foreach (Transform item in panelAgility.transform)
        {
            Destroy(item.gameObject);
        }
        foreach (Transform item in panelIntellect.transform)
        {
            Destroy(item.gameObject);
        }
        // Buttons disabled by checkCostUp for full rows are turned back on for the next hero.
        btnUpHeroS.enabled = true;
        btnUpHeroA.enabled = true;
        btnUpHeroI.enabled = true;

    }

    /// <summary>
    /// Buys one 0.33 fill step on the first slot that is not full. The price comes from
    /// checkColdCoinsUP before anything changes; if gold is short, a message shows the difference,
    /// for example a price of 150 with 100 gold shows 50.
    /// </summary>
    public void upHeroSkill(GameObject panel, string hero) { //Увеличение способности

        int gold = checkColdCoinsUP(panel);
        if (GoldCoins >= gold)
        {
            int countShowState = 1;
            // Starts at index 1 to skip the opening triangle and stops before the last child;
            // countShowState ends at the slot that was filled, or one past the last slot when all
            // are full.
            for (int i = 1; i < panel.transform.childCount - 1; i++)
            {
                GameObject findStateStrNotFill = panel.transform.GetChild(countShowState).GetChild(0).gameObject;
                Image triangleStateNotFill = findStateStrNotFill.GetComponent<Image>();
                if (triangleStateNotFill.fillAmount != (0.99f))
                {
                    triangleStateNotFill.fillAmount = triangleStateNotFill.fillAmount + 0.33f;
                    break;
                }
                else
                {
                    countShowState = countShowState + 1;
                }
            }
            // Only a fill that landed on a real slot is paid for: with five slots the row has
            // seven children, and five full slots leave countShowState at 6, which is not below 6,
            // so no points or gold change.
            if (panel.transform.childCount - 1 > countShowState)
            {
                // The key is the stat prefix plus the hero suffix, for example "StrHero" + "One".
                float currentStat = PlayerPrefs.GetFloat(hero + heroSelectNow);                
                PlayerPrefs.SetFloat(hero + heroSelectNow, currentStat + 0.33f);
                PlayerPrefs.SetInt("gold", GoldCoins - gold);
                isHeroSelect(heroSelectNow);
                
            }
        }
        else
        {
            mBox.SetActive(true);
            int value = gold - GoldCoins;
            string checkLanguage;
            checkLanguage = PlayerPrefs.GetString("isLanguage");
            if (checkLanguage == "Russian") {
                text.text = "Вам нужно " + value + " монет";
            }
            if (checkLanguage == "notRussian") {
                text.text = "You need " + value + " coins";
            }
        }
        // Runs even after a failed purchase, so prices and max states stay current.
        checkCostUp();
    }


    /// <summary>
    /// Counts full slots from index 1 up to the first one that is not full; the price is 50 times
    /// that count plus one, so no full slots cost 50 and two full slots cost 150.
    /// </summary>
    public int checkColdCoinsUP(GameObject panel) { //Функция проверки цены для следующего уровня параметра
        int gold = 0;
        int countShowState = 1;
        for (int i = 1; i < panel.transform.childCount - 1; i++)
        {
            GameObject findStateStrNotFill = panel.transform.GetChild(i).GetChild(0).gameObject;
            Image triangleStateNotFill = findStateStrNotFill.GetComponent<Image>();
            if (triangleStateNotFill.fillAmount == (0.99f))
            {                              
                countShowState = countShowState + 1;                                             
            }
            else {
                break;
            }                      
        }
        gold = countShowState * 50;
        return gold;
    }
    
    /// <summary>
    /// Replays saved points onto freshly drawn rows. The key is skill plus hero name, for example
    /// "Str" + "HeroOne", the same string upHeroSkill writes as "StrHero" + "One". Each 0.33 step
    /// of the saved value adds 0.33 fill to the current slot, moving to the next slot once the
    /// current one compares equal to 0.99f. Zero or missing points leave the row empty.
    /// </summary>
    public void optimizationPointSkills(GameObject panel, string heroName, string skill) { //Оптимизация списка существующих параметров
       
       int countShowState = 1;
        float countStr = PlayerPrefs.GetFloat(skill+heroName);//На сколько убрать очки        
        float chechBalanceStat = 0f ;
       
        if (countStr > 0f) //Если очки не нулевые убираем
        {
            for (float i = 0; i < countStr; i = i + 0.33f)
            {
                GameObject findStateStrNotFill = panel.transform.GetChild(countShowState).GetChild(0).gameObject;
                Image triangleStateNotFill = findStateStrNotFill.GetComponent<Image>();
                if (triangleStateNotFill.fillAmount == (0.99f))
                {
                    countShowState = countShowState + 1;
                    findStateStrNotFill = panel.transform.GetChild(countShowState).GetChild(0).gameObject;
                    triangleStateNotFill = findStateStrNotFill.GetComponent<Image>();
                    triangleStateNotFill.fillAmount = triangleStateNotFill.fillAmount + 0.33f;
                }
                else
                {
                    triangleStateNotFill.fillAmount = triangleStateNotFill.fillAmount + 0.33f;
                }

            }
            PlayerPrefs.SetFloat(skill+heroName, chechBalanceStat + countStr);
          
        }
     
    }


    //Блокировка уровней
    public void ShowLockedLevels() {
        foreach (GameObject lock_image in levelLocks)
        {
            lock_image.SetActive(true);
        }
        foreach (Button levelButton in levelButtons)
        {
            levelButton.enabled = false;
        }
        // Every level is locked first, then indices below unlockedlevel - 1 are opened; with
        // unlockedlevel 3, levels 0 and 1 open, while 0 or 1 leaves all locked.
        int unlocked = PlayerPrefs.GetInt("unlockedlevel"); //Здесь и далее вытаскиваем сколько было пройдено уровней
        for (int i = 0; i < unlocked -1 ; i++)
        {
            levelLocks[i].SetActive(false);
            levelButtons[i].enabled = true; //Включение кнопки которая уже была пройдена
        }
    }

    /// <summary>
    /// Stores 1, 2 or 3 in global_value so OnEnable can reselect that hero when the upgrade panel
    /// is reopened.
    /// </summary>
    public void currentCharacter(int value) {
        global_value.currentCharacter = value;
    }

    /// <summary>
    /// Writes all three prices, then overwrites a price with "max" and disables its button when
    /// every slot in that row compares full, that is when the count reaches childCount - 1.
    /// </summary>
    public void checkCostUp() { //Обработка вывода цен для параметров

        priceStrength.text = checkColdCoinsUP(panelStrength).ToString(); 
        priceAgility.text = checkColdCoinsUP(panelAgility).ToString();
        priceIntellect.text = checkColdCoinsUP(panelIntellect).ToString();

        //Проверка заполненности панелей

        int countShowState = 1;
        for (int i = 1; i < panelStrength.transform.childCount - 1; i++)
        {
            GameObject findStateStrNotFill = panelStrength.transform.GetChild(countShowState).GetChild(0).gameObject;
            Image triangleStateNotFill = findStateStrNotFill.GetComponent<Image>();
            if (triangleStateNotFill.fillAmount == (0.99f))
            {
                countShowState = countShowState + 1;

            }
            else
            {
                break;
            }

        }
        // A row with no slots, only its two end triangles, has childCount - 1 equal to 1, so it
        // counts as max at once.
        if (panelStrength.transform.childCount - 1 <= countShowState) {
            priceStrength.text = "max";
            btnUpHeroS.enabled = false;
        }

        countShowState = 1;
        for (int i = 1; i < panelAgility.transform.childCount - 1; i++)
        {
            GameObject findStateStrNotFill = panelAgility.transform.GetChild(countShowState).GetChild(0).gameObject;
            Image triangleStateNotFill = findStateStrNotFill.GetComponent<Image>();
            if (triangleStateNotFill.fillAmount == (0.99f))
            {
                countShowState = countShowState + 1;

            }
            else
            {
                break;
            }

        }
        if (panelAgility.transform.childCount - 1 <= countShowState)
        {
            priceAgility.text = "max";
            btnUpHeroA.enabled = false;
        }



        countShowState = 1;
        for (int i = 1; i < panelIntellect.transform.childCount - 1; i++)
        {
            GameObject findStateStrNotFill = panelIntellect.transform.GetChild(countShowState).GetChild(0).gameObject;
            Image triangleStateNotFill = findStateStrNotFill.GetComponent<Image>();
            if (triangleStateNotFill.fillAmount == (0.99f))
            {
                countShowState = countShowState + 1;

            }
            else
            {
                break;
            }

        }
        if (panelIntellect.transform.childCount - 1 <= countShowState)
        {
            priceIntellect.text = "max";
            btnUpHeroI.enabled = false;
        }
    }
}
