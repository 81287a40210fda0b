/*
 * Counts a basket when a Ball_Self enters the trigger, unless the cooldown is running, then
 * updates the text, spawns an effect and saves the total under a fixed key that Start reads back.
 */
using UnityEngine;
using BayatGames.SaveGameFree;

public class Ball_Hoop : MonoBehaviour
{
    public int score;

    public TextMesh scoreText;

    float lastTriggerTime;
    float delay = 0.75f;

    private void Start()
    {
        if (SaveGame.Exists("Basketball_Count"))
        {
            score = SaveGame.Load<int>("Basketball_Count", 0); 
            scoreText.text = score.ToString();
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        Vector3 pos = other.transform.position;

		// A collider whose centre is below the hoop restarts the cooldown at 1.5 seconds. For
		// example, if a ball rises into the hoop at t=10, no basket counts until after t=11.5.
		if(transform.position.y > pos.y) {
            lastTriggerTime = Time.time;
            delay = 1.5f;
        }

        if (other.GetComponent<Ball_Self>()  && (Time.time > (lastTriggerTime + delay)) )  
        {
            // A counted basket restores the normal 0.75 second cooldown.
            delay = 0.75f;
            lastTriggerTime = Time.time;

            score++;
          
            scoreText.text = score.ToString();
            EffectManager.instance.GetEffect(EffectType.Ball_Hop, this.transform.position, Quaternion.identity);

            //SAVE
            SaveGame.Save("Basketball_Count", score);
        }
    }
}
