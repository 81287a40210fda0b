/*
 * Trigger zone that, when any collider enters, switches the shared music source to a random clip
 * from its list, then turns the disco spotlights and dance floor colour effects on or off
 * depending on isDisco. It changes nothing when no SoundManager or music source exists.
 */
using UnityEngine;

public class MusicChangeArea : MonoBehaviour
{
    public AudioClip[] clip;    //The music clips to pick from when entering this area.
    public bool isDisco;

    //////////////////////////////////////////////
    private void OnTriggerEnter(Collider other)
    {
        //When something enters the area play a random clip from the list.
        if (!SoundManager.instance || !SoundManager.instance.musicSource)
            return;

        // Random.Range with ints excludes the upper bound, so with 3 clips the index is 0, 1 or 2;
        // an empty array throws here.
        SoundManager.instance.musicSource.clip = clip[Random.Range(0, clip.Length)];
        SoundManager.instance.musicSource.Play();

        if (isDisco)
        {
            //////////
            foreach(ScrollUV_Spotlight scrollUV_Spotlight in ScrollUV_Spotlight.scrollUV_Spotlights)
            {
                // Unity's null check also skips destroyed components still held in the shared
                // list.
                if (scrollUV_Spotlight)
                    scrollUV_Spotlight.enabled = true;
            }

            //////////
            foreach (DanceFloor_RandomColours danceFloor_RandomColours in DanceFloor_RandomColours.danceFloor_RandomColours)
            {
                if (danceFloor_RandomColours)
                    danceFloor_RandomColours.enabled = true;
            }
        }
        else    //Disable the specifics
        {
            //////////
            foreach (ScrollUV_Spotlight scrollUV_Spotlight in ScrollUV_Spotlight.scrollUV_Spotlights)
            {
                if (scrollUV_Spotlight)
                    scrollUV_Spotlight.enabled = false;
            }

            //////////
            foreach (DanceFloor_RandomColours danceFloor_RandomColours in DanceFloor_RandomColours.danceFloor_RandomColours)
            {
                if (danceFloor_RandomColours)
                    danceFloor_RandomColours.enabled = false;
            }
        }
    }
}
