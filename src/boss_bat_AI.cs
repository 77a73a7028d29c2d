/*
 * Runs a bat boss encounter. A polling coroutine waits until the boss is just above the camera,
 * then calls the hero's Boss_Fight_Begin, locks and glides the camera, blocks global spawning,
 * dips the time scale and spawns seven monsters. After the last one, spawning resumes and the boss
 * drifts upward for five seconds. Then the hero, the block collider and the camera are restored
 * and parent_obj is destroyed. Meanwhile the boss collider bobs between two offsets and pushes the
 * hero down on contact.
 */
using System.Collections;
using UnityEngine;

public class boss_bat_AI : MonoBehaviour
{
    private Transform main_cam_transform, self_transform;
    private herojump_script hero_jump_script;
    private camera_script cameraScript;

    public GameObject monster_prefab;
    public BoxCollider2D block_collider;
    public Transform parent_transform;
    public GameObject parent_obj;
    public generate_monsters generateMonstersScript;
    public AudioSource audioSlowMotion;

    private bool isActive;

    void Start()
    {
        // Starts beyond 300 remove the whole boss. Destroy takes effect at the end of the frame,
        // so the rest of Start still runs.
        if (global_value.starting_position > 300f)
            Destroy(parent_obj);

        main_cam_transform = Camera.main.transform;
        self_transform = this.gameObject.transform;
        hero_jump_script = GameObject.FindWithTag("hero").GetComponent<herojump_script>();

        cameraScript = Camera.main.GetComponent<camera_script>();

        StartCoroutine("distance_to_camera");
        StartCoroutine("Collider2d_moving");
    }

    //Зона триггера и запуск остальных событий
    IEnumerator distance_to_camera()
    {
        while (true)
        {
            // Fires only while the boss is more than 0 and at most 7.5 units above the camera,
            // polled every 0.05 s. isActive and yield break make it a one-time start.
            if (self_transform.position.y - main_cam_transform.position.y <= 7.5f && !isActive)
            {
                if (self_transform.position.y - main_cam_transform.position.y > 0f)
                {
                    isActive = true;
                    Stop_Camera_and_Weak_Jumps();
                    Start_Spawn();
                    Stop_Global_Spawn();
                    StartCoroutine("Slow_Down");

                    yield break;
                }

            }
            yield return new WaitForSeconds(0.05f);
        }
    }

    #region Начало батлы

    void Stop_Camera_and_Weak_Jumps()
    {
        hero_jump_script.Boss_Fight_Begin();

        cameraScript.BlockCamera();
        StartCoroutine("MoveCamera");
    }

    void Start_Spawn()
    {
        StartCoroutine("Generate_Monsters");
    }

    void Stop_Global_Spawn()
    {
        generateMonstersScript.is_spawn_blocked = true;
    }

    IEnumerator Generate_Monsters()
    {
        // health starts at 7 and drops after each spawn, so exactly seven monsters appear: the
        // first after 3 s, then one every 2 s. The fight ends about 15 s of scaled time after this
        // coroutine starts.
        yield return new WaitForSeconds(3f);

        //Количество монстров
        int health = 7;

        // Each monster is placed at a random x between -7 and 7, 2 units above the boss, with a 40
        // by 40 box collider.
        while (true)
        {
            //Новый монстр
            var monster = Instantiate(monster_prefab);

            //Присваиваем ему рандомные координаты
            monster.transform.position = new Vector3(UnityEngine.Random.Range(-7f, 7f), self_transform.position.y + 2f);

            //Кол-во зоны коллайдера
            monster.GetComponent<BoxCollider2D>().size = new Vector2(40f, 40f);

            //При 0 здоровье - прекращаем спаун
            health--;

            if (health <= 0)
            {
                boss_fight_end();

                yield break;
            }

            yield return new WaitForSeconds(2f);
        }
    }

    IEnumerator Slow_Down()
    {
        //Звук
        audioSlowMotion.Play();

        while (true)
        {
            // WaitForSeconds counts scaled time, so slower steps last longer in real time; for
            // example, the 2 s hold at 0.5 takes 4 real seconds. The loop body runs once and ends
            // at normal speed.
            Time.timeScale = 0.9f;
            yield return new WaitForSeconds(0.5f);
            Time.timeScale = 0.8f;
            yield return new WaitForSeconds(0.4f);
            Time.timeScale = 0.7f;
            yield return new WaitForSeconds(0.3f);
            Time.timeScale = 0.6f;
            yield return new WaitForSeconds(0.2f);
            Time.timeScale = 0.5f;
            yield return new WaitForSeconds(2f);
            Time.timeScale = 0.6f;
            yield return new WaitForSeconds(0.6f);
            Time.timeScale = 0.7f;
            yield return new WaitForSeconds(0.7f);
            Time.timeScale = 0.8f;
            yield return new WaitForSeconds(0.8f);
            Time.timeScale = 0.9f;
            yield return new WaitForSeconds(1f);
            Time.timeScale = 1f;

            yield break;
        }
    }

    #endregion

    void OnTriggerEnter2D(Collider2D her)
    {
        if (her.tag == "hero")
            her.GetComponent<Rigidbody2D>().AddForce(new Vector2(0f, -50f));
    }

    void boss_fight_end()
    {
        StartCoroutine("Boss_Fade");
        generateMonstersScript.is_spawn_blocked = false;
    }

    IEnumerator Boss_Fade()
    {
        float start_time = Time.time;

        while (true)
        {
            parent_transform.position = new Vector2(0f, parent_transform.position.y + 0.1f);
            if (Time.time > start_time + 5f)
            {
                hero_jump_script.Boss_Fight_End();
                Destroy(parent_obj, 0f);
                block_collider.enabled = false;
                cameraScript.UnblockCamera();
            }

            yield return new WaitForSeconds(0.1f);
        }
    }

    //Коллайдер парит
    IEnumerator Collider2d_moving()
    {
        bool trig = false;
        BoxCollider2D box = GetComponent<BoxCollider2D>();

        while (true)
        {
            if (!trig)
            {
                trig = true;
                box.offset = new Vector2(0, 1.4f);
            }
            else
            {
                trig = false;
                box.offset = new Vector2(0, 1);
            }

            yield return new WaitForSeconds(0.5f);
        }
    }

    IEnumerator MoveCamera()
    {
        float currH = Camera.main.transform.position.y;
        // H is the distance that puts the camera's top edge 3 units above the boss, spread over
        // 100 steps of 0.03 s. For example, boss y 107, camera y 100 and size 5 give H 5, moved
        // 0.05 per step.
        float H = 3f + self_transform.position.y - Camera.main.transform.position.y - Camera.main.orthographicSize;

        H /= 100f;

        for (int i = 1; i <= 100; i++)
        {
            Camera.main.transform.position = new Vector3(0f, currH + H, -5f);
            currH += H;
            yield return new WaitForSeconds(0.03f);
        }

        yield break;
    }
}
