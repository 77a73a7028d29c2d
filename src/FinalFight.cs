/*
 * Runs the final boss fight when the hero enters this trigger. OnTriggerEnter2D fires once, swaps
 * the side colliders, stops the level and monster generators and starts CameraController, while
 * Update widens the camera as long as enlarge is set. CameraController waits until the hero is 87
 * units above this object, freezes the hero, and pans the camera up to the UFO and back. It then
 * restarts play with spawners, guns and a 100 s timer, steps the fake sprite through four stages,
 * freezes everything again and spawns the final note. notesLogic fills and shows the note panel,
 * and closeWINNote hides it, pans upward and enables AfterWinScript.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FinalFight : MonoBehaviour
{
  public generate_monsters generatorM;
  public GeneratorScript generatorL;
  public camera_script cameraScript;
  public create_pad_script padScript;
  public LaserKill laserKS;
  public TouchPusher sideTouch;

  /// <summary>
  /// Set on the first hero entry and never cleared, so the fight sequence starts only once per
  /// instance.
  /// </summary>
  bool isActive;
  /// <summary>
  /// True from the trigger until the hero is 87 units above this object, and Update drives the
  /// camera size only while it is set.
  /// </summary>
  bool enlarge = false;

  /// <summary>
  /// The camera references are cached on trigger entry, so Update and the coroutines rely on
  /// OnTriggerEnter2D having run first.
  /// </summary>
  Camera mainCamera;
  BoxCollider2D cameraCollider;
  Transform cameraTransform;
  Transform parentTransform;
  Transform heroTransform;
  Transform myTransform;

  public Transform ufoTransform;

  public GameObject plantDrone;
  public GameObject plantBat;

  public GameObject leftGun;
  public GameObject rightGun;

  public BoxCollider2D leftOld;
  public BoxCollider2D leftNew;
  public BoxCollider2D leftNew2;
  public BoxCollider2D rightOld;
  public BoxCollider2D rightNew;
  public BoxCollider2D rightNew2;

  public AfterWinScript afterWinScript;

  public GameObject timeBar;
  public GameObject heightBar;

  /// <summary>
  /// CameraController indexes this from 0 to 3, one sprite per stage, so it needs at least four
  /// sprites.
  /// </summary>
  public Sprite[] fakeSprites;

  public SpriteRenderer fakeRenderer;

  public Transform shardsTransform;
  public ParticleSystem glassShards1;
  public ParticleSystem glassShards2;

  /// <summary>
  /// The second pan's start height and per-step increment, saved at the end of CameraController so
  /// that beforeWinScript can replay it.
  /// </summary>
  private float _startY;
  private float _incrementY;

  public GameObject noteFinal;
  public AudioSource audioNote;

  /// <summary>
  /// The spawned noteFinal instance, which notesLogic destroys 3 s after it appears.
  /// </summary>
  Object noteObj;

  public GameObject winNotesPanel;

  public Text textNote;

  public AudioSource finaFightAudio;
  public GameObject gameAudio;

  void Start()
  {
    myTransform = transform;
    heroTransform = GameObject.FindGameObjectWithTag("hero").transform;
  }

  void OnTriggerEnter2D(Collider2D her)
  {
    if ((her.gameObject.tag == "hero") && (!isActive))
    {
      global_value.isFinalFight = true;
      isActive = true;
      mainCamera = Camera.main;
      cameraTransform = mainCamera.gameObject.transform;
      // The parent's height plus 15.3 becomes the target of the first camera pan.
      parentTransform = transform.parent;
      generatorL.enabled = false;
      generatorM.is_spawn_blocked = true;
      cameraCollider = cameraTransform.gameObject.GetComponent<BoxCollider2D>();
      // The old collider on each side is switched off and the two new ones on that side are
      // switched on.
      leftOld.enabled = false;
      leftNew.enabled = true;
      leftNew2.enabled = true;
      rightOld.enabled = false;
      rightNew.enabled = true;
      rightNew2.enabled = true;
      enlarge = true;
      padScript.isFinalFightBegun = true;
      StartCoroutine("CameraController");
    }
  }

  void Update()
  {
    if (enlarge == true)
    {
      // The bracket is the visible half-width: it grows one unit for every 15 units the camera
      // sits above this object, and multiplying by height/width turns it into the orthographic
      // half-height. At 30 units above, 10.3 + 2 = 12.3, which on a 1080×1920 screen gives a size
      // of 12.3 × 1920 / 1080 ≈ 21.9.
      float size = (10.3f + (cameraTransform.position.y - myTransform.position.y) / 15) * Screen.height / Screen.width;
      mainCamera.orthographicSize = size;
    }
  }

  IEnumerator CameraController()
  {
    // The emission modules are taken up front so that both shard systems' rates can be zeroed at
    // the end of the fight.
    var shardsEmitter1 = glassShards1.emission;
    var shardsEmitter2 = glassShards2.emission;
    while (true)
    {
      // Polls once a second until the hero is more than 87 units above this object. Clearing
      // enlarge then stops Update from resizing, so the pans below control the size.
      if (myTransform.position.y + 87 < heroTransform.position.y)
      {
        enlarge = false;
        break;
      }
      yield return new WaitForSeconds(1);
    }
    heightBar.SetActive(false);
    sideTouch.enabled = false;
    
    // Freezes the hero for the cutscene with zero velocity, no gravity and a kinematic body. The
    // camera collider stays off until play resumes.
    Rigidbody2D heroRgBody = GameObject.FindGameObjectWithTag("hero").GetComponent<Rigidbody2D>();
    heroRgBody.velocity = new Vector2(0, 0);
    heroRgBody.gravityScale = 0;
    heroRgBody.isKinematic = true;
    cameraCollider.enabled = false;
    float startY = cameraTransform.position.y;
    // Converts the current size back to a half-width, the inverse of Update, so the zoom is
    // interpolated in half-width toward 17.54 while the camera moves to the parent's height plus
    // 15.3. Because i runs from 0 to 100 inclusive, the last step lands exactly on both targets
    // after about 3 s.
    float startS = mainCamera.orthographicSize * Screen.width / Screen.height;
    float incrementY = (parentTransform.position.y + 15.3f - startY) / 100;
    float incrementS = (17.54f - startS) / 100;
    for (int i = 0; i <= 100; i++)
    {
      float size = (startS + incrementS * i) * Screen.height / Screen.width;
      mainCamera.orthographicSize = size;
      cameraTransform.position = new Vector3(0, startY + incrementY * i, -5);
      // Keeps the camera collider centred 4.5 units below the bottom edge of the view as the size
      // changes.
      cameraCollider.offset = new Vector2(0, -1 * size - 4.5f);
      yield return new WaitForSeconds(0.03f);
    }
    // The second pan runs from where the first one ended to the UFO's height, again in 100 equal
    // steps.
    startY = cameraTransform.position.y;
    incrementY = (ufoTransform.position.y - startY) / 100;
    for (int i = 0; i <= 100; i++)
    {
      cameraTransform.position = new Vector3(0, startY + incrementY * i, -5);
      yield return new WaitForSeconds(0.03f);
    }
    yield return new WaitForSeconds(2);
    // After a 2 s hold, the same steps run in reverse and return the camera to the height the
    // second pan started from.
    for (int i = 0; i <= 100; i++)
    {
      cameraTransform.position = new Vector3(0, startY + incrementY * (100 - i), -5);
      yield return new WaitForSeconds(0.03f);
    }
    yield return new WaitForSeconds(0.4f);
    // Play resumes: the hero falls again with gravity 1.7, the spawners activate, cameraScript is
    // turned off so the camera stays at the pan's end, the music switches and a 100 s timer
    // starts.
    heroRgBody.velocity = new Vector2(0, 0);
    heroRgBody.gravityScale = 1.7f;
    heroRgBody.isKinematic = false;
    plantBat.SetActive(true);
    plantDrone.SetActive(true);
    cameraScript.enabled = false;
    cameraCollider.enabled = true;
    sideTouch.enabled = true;
    gameAudio.SetActive(false);
    finaFightAudio.Play();
    timeBar.SetActive(true);
    timeBar.GetComponent<finalFightTimer>().fightTime(100f);
    yield return new WaitForSeconds(2);
    leftGun.SetActive(true);
    rightGun.SetActive(true);
    
    // Each of the four stages lowers the shards by 0.4 and shows the next fake sprite. The waits
    // after the timer starts add up to 2 + 30 + 30 + 30 + 8 = 100 s, which matches
    // fightTime(100f).
    shardsTransform.position += new Vector3(0, -0.4f, 0);
    fakeRenderer.sprite = fakeSprites[0];
    yield return new WaitForSeconds(30);
    shardsTransform.position += new Vector3(0, -0.4f, 0);
    fakeRenderer.sprite = fakeSprites[1];
    yield return new WaitForSeconds(30);
    shardsTransform.position += new Vector3(0, -0.4f, 0);
    fakeRenderer.sprite = fakeSprites[2];
    yield return new WaitForSeconds(30);
    shardsTransform.position += new Vector3(0, -0.4f, 0);
    fakeRenderer.sprite = fakeSprites[3];
    yield return new WaitForSeconds(8);
    // A zero emission rate stops new shards from being emitted.
    shardsEmitter1.rate = (ParticleSystem.MinMaxCurve)0;
    shardsEmitter2.rate = (ParticleSystem.MinMaxCurve)0;
    yield return new WaitForSeconds(0.1f);
    // The fight ends here: controls are off, the hero is frozen again, and the spawners and timer
    // are hidden. Deactivating the plant objects also stops their spawn coroutines.
    padScript.enabled = false;
    sideTouch.enabled = false;
    heroRgBody.velocity = new Vector2(0, 0);
    heroRgBody.gravityScale = 0;
    heroRgBody.isKinematic = true;
    cameraCollider.enabled = false;
    plantBat.SetActive(false);
    plantDrone.SetActive(false);
    timeBar.SetActive(false);

    _startY = startY;
    _incrementY = incrementY;
    yield return new WaitForSeconds(2);

    noteObj = Instantiate(noteFinal, heroTransform.position, transform.rotation);
    StartCoroutine("notesLogic");
  }

  IEnumerator beforeWinScript()
  {
    // Replays the second pan forward for steps 0 to 65 only, so it stops 65% of the way toward the
    // UFO. With a start of 100 and the UFO at 200, the camera ends at 165. Enabling afterWinScript
    // then runs its OnEnable coroutines.
    for (int i = 0; i <= 65; i++)
    {
      cameraTransform.position = new Vector3(0, _startY + _incrementY * i, -5);
      yield return new WaitForSeconds(0.03f);
    }
    yield return new WaitForSeconds(0.2f);
    afterWinScript.enabled = true;
  }

  /// <summary>
  /// Public entry point that hides the note panel and starts the closing pan.
  /// </summary>
  public void closeWINNote()
  {
    winNotesPanel.SetActive(false);
    StartCoroutine("beforeWinScript");
  }

  IEnumerator notesLogic()
  {
    // After 3 s the note pickup is destroyed and its sound plays. The text is chosen by
    // currentCharacter 1, 2 or 3 and by the stored language, with Russian giving the Russian text
    // and any other value the English one. Any other character value leaves textNote unchanged,
    // but the panel is still shown.
    yield return new WaitForSeconds(3);
    Destroy(noteObj);
    audioNote.Play();
    if (global_value.currentCharacter == 1)
    {
      if (PlayerPrefs.GetString("isLanguage") == "Russian")
      {
        textNote.text = "«Если ты читаешь эту записку, значит я либо мертв, либо выбрался из этой чертовой тюрьмы. Этот текст - моё напутствие и раскаяние. Читай же.\nМир катится в пропасть. Всю свою жизнь я искал людей, которые понимают это - и за неполных 40 лет нашел только двоих. Ты не представляешь, как я был рад хотя бы этой находке. Вместе, объединившись, мы сделали ужасную вещь, за которую я до сих пор не могу простить себя - убили два миллиона людей и обрекли мир на катастрофу, чтобы хоть как-то разбудить эту планету. Это ужасно, подло, бесчеловечно… но я не вижу другого способа спасти нас от вымирания. Если понадобится, я снова пойду на это. Потому что выбора у нас нет.\nУ меня к тебе просьба. Скорее всего, эту записку ты нашел среди истлевших костей в красном плаще. Так вот, запомни эти кости. Эти кости - кости человека, который боролся, дрался и прыгал за лучшее будущее. Запомни и прыгай. Прыгай так высоко, как сможешь. Продолжи наше дело. Борись. И удачи.\nС уважением, Хайвер.»";
      } else
      {
        textNote.text = "If you are reading this memo, I'm either dead or have finally got out of this damn prison. This text is my farewell and my redemption. Hear me now. \nThe world is hellbound. All my life I've been searching for people who understand this. And over the period close to 40 years I could only find two. You couldn't imagine how happy I was even about this finding. Together we did a terrible, for which to this day I cannot forgive myself. We killed two million people and doomed the world to a catastrophe. Everything just to stir up this planet a little. This is horrible, mean, inhuman... yet I can't see any other way to save us from extinction. And if I had to - I would do this again. Because we have no choice. \nI have a favour to ask you. Chances are you have found this note in a pile of bonedust covered with a red raincoat. I want you to remember these bones. They belonged to a man that struggeld, fought and jumped for a better future. Remember this and jump. Jump so high as you can. Carry on our mission. Fight. And good luck. \nYours faithfully, Hyver.";
      }
    }
    if (global_value.currentCharacter == 2)
    {
      if (PlayerPrefs.GetString("isLanguage") == "Russian")
      {
        textNote.text = "«Ири, сынок! Если ты читаешь это письмо, значит, ты забрал свой спасательный комплект и бежал с острова. Я написала всё это потому, что моё сердце предчувствует большую беду. Не сердись на старую дуру, если моя интуиция меня обманула.\nЕсли вдруг мы больше никогда не увидимся, я хочу, чтобы ты помнил об одной очень важной вещи. Мы, беженцы - последний оплот знаний в этом увядающем мире. Не станет нас - и некому будет учить новые поколения, у Корпорации не будет конкурентов. Человечество будет обречено.\nПоэтому, если вдруг тебе придётся покинуть остров, срочно делай то, что я сейчас опишу. Плыви в Рио-де-Жанейро и найди там аэропорт. Вместе с письмом я положила поддельные документы и немного монет - этого должно хватить на перелёт до Нью-Йорка. Там, в трущобах, найди человека по имени Хайвер. Этот повстанец поможет тебе. На этом всё. Удачи. Я люблю тебя, сынок.\nТвоя мама, Ева.»";
      } else
      {
        textNote.text = "Iri, son! If you're reading this letter, that would mean you've taken rescue kit and fleed from the island. I've written all this because my heart senses big trouble. Don't be mad at an old silly woman, if it's only a mistake of my intuition. \nIf we are never to meet again, I want you to remember one thing. We, refugees, are the last stronghold of knowledge in this withering world. When we are no more, there will be no one left to educate generations to come, the Corporation will no longer have competition. Humanity will be condemned. \nThat is why, if you have to leave the island, do as I tell you without further thinking. Take a boat straight to Rio de Janeiro and find an airport there. Here's some coins and a fake passport, this should be enough until New York. There, in the suburbs, find a man called Hyver. This rebel will help you.\nThat's it. Good luck. Love you, son.\nYour mom, Eva. ";
      }
    }
    if (global_value.currentCharacter == 3)
    {
      if (PlayerPrefs.GetString("isLanguage") == "Russian")
      {
        textNote.text = "«Вэг, не пугайся. Эти черви разумны. Я подкормила одного из них, чтобы он передал тебе эту записку. Пришлось пронести торт через пост охраны. Шума было много, но это отдельная история.\nСразу к делу. Ваш теракт не прошел даром. После волны катаклизмов позиции Корпорации во всем мире сильно сдали. Люди стали выходить на улицы, потому что сложно смотреть телевизор, когда твой дом сносит цунами. Бедствия подорвали экономику. Растет голод, а с ним и недовольство. Ученые стали на вес золота, простые люди берут в руки оружие, чтобы защитить умников в халатах от репрессий. Но есть и плохие новости.\nВашей тюрьмой очень заинтересовались НЛО. Мы не знаем, кто скрывается в тарелках и чего они хотят, но летательные аппараты пришельцев постоянно кружат над куполом, игнорируя ПВО и попытки выйти на связь. Честно говоря, я думаю, что их интересуете вы. Поэтому будьте предельно аккуратны - если вы попытаетесь сбежать (а я подозреваю, что вы попытаетесь), на выходе вас могут ждать гости. Так что желаю удачи. И не сдохни там, больной старикашка.\nУкротительница червей и твоя подруга, Элиз Кейт.";
      } else
      {
        textNote.text = "Vag, don't be scared. These worms have intellect. I fed one to make it pass this note to you. I had to sneak through guards with a cake. Quite a noise it was, but that's a whole other story.\nStraight to the point. Your attack has had an impact. Following a wave of cataclysms, the positions of the Corporation around the world have fallen drastically. People started coming out on the streets. Watching tv became difficult with a tsunami washing away your house. These disasters have undermined the economy. Hunger is on the rise, and with it - the discontent. Scientists are now on demand, common people are getting armed to protect the brainy ones in lab robes from persecution. But we also have bad news.\nUFOs find your prison very interesting. We don't know who's in them, nor what they want, but their ships are constantly orbiting around the dome, ignoring the AA defence and all attempts at contact. Honestly, I think it's you they are so curious about. Be very observant, if you try to escape (and this I suppose is exactly what you'll try to do), there will be someone waiting for you at the exit. So I wish you good luck. And don't you get yourself killed there, sick old man. \nYour friend, the Worm-tamer, Elise Kate.";
      }
    }
    winNotesPanel.SetActive(true);
  }
}
