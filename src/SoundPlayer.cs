/*
 * Plays random clips through a rotating pool of audio sources. Awake publishes this object as the
 * static Instance. Play starts a coroutine unless MusicButtonController.clicked is set.
 */
using UnityEngine;
using System.Collections;

public class SoundPlayer : MonoBehaviour
{

    public static SoundPlayer Instance;
    private int nextSource;
    public AudioSource[] SourcesList;

    public AudioClip[] Clips;




    private void Awake()
    {
        Instance = this;
    }



    public void Play(int Number, int AgitationMin, int AgitationMax, float Pitch = 1)
    {
        



            if (MusicButtonController.clicked)
            {
                return;


            }
            else
            {
                StartCoroutine(PlaySounds(Number, AgitationMin, AgitationMax, Pitch));
            }
    



    }

    IEnumerator PlaySounds(int Number, int AgitationMin, int AgitationMax, float Pitch)
    {

        for (int i = 0; i < Number; i++)
        {
            // The offset lies between -0.2 and +0.05, so pitch mostly drops below the base.
            SourcesList[nextSource].pitch = Pitch + Random.Range(-0.2f, 0.05f);
            // The integer Random.Range excludes its maximum, so AgitationMax itself is never
            // picked.
            SourcesList[nextSource].PlayOneShot(Clips[Random.Range(AgitationMin, AgitationMax)]);
            // Round-robin wrap lets consecutive clips overlap on separate sources.
            nextSource++;
            if (nextSource >= SourcesList.Length)
            {
                nextSource = 0;
            }


            yield return new WaitForSeconds(Random.Range(0.05f, 0.25f));

        }
    }

   




}
