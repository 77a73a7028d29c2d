/*
 * A falling rock. When it touches the hero or a touch-tagged object, it plays its impact sound and
 * stops its drop sound, and a touched platform is destroyed. The rock switches itself off 7 s
 * after being enabled.
 */
using UnityEngine;

public class rock_script : MonoBehaviour
{

    public AudioSource audio;
    public AudioSource rockDropOff;

    void OnTriggerEnter2D(Collider2D her)
    {
        if (her.gameObject.tag == "hero")
        {
            audio.Play();
            rockDropOff.Stop();
        };

        if (her.gameObject.tag == "touch")
        {

            audio.Play();
            rockDropOff.Stop();
            her.gameObject.GetComponent<create_pad_script>().destroyPlatform();

        };

    }

    void OnEnable()
    {
        Invoke("Fade", 7f);
    }

    void OnDisable()
    {
        CancelInvoke();
    }

    void Fade()
    {
        CancelInvoke();
        gameObject.SetActive(false);
    }


}
