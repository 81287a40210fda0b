/*
 * Toilet whose isDirty flag sets its look and whether it can be interacted with. While dirty, its
 * colour fades toward dirtyColor, its child particles play and interaction is allowed. Interacting
 * while dirty asks the network to clean it and shows the pump for 3 seconds.
 */
using UnityEngine;

public class Toilet : Interactable
{
    public bool isDirty;
    private Material mat;

    public int index;

    public GameObject pumpObject;
    public Color dirtyColor, cleanColor;

    void Start()
    {
        mat = GetComponent<MeshRenderer>().material;
    }

    public override void OnInteract(bool newState, UnityEngine.Networking.NetworkInstanceId playerID)
    {
        // Only the client whose player caused the interaction sends the clean request, so one
        // request goes out; every client runs the pump effect.
        bool local = GameManager.instance.networkPlayer.netId == playerID;

        if (isDirty)
        {
            if (local)
            {
                GameManager.instance.networkPlayer.SetToiletToDirty(index, false);
            }

            pumpObject.SetActive(true);
            // Runs DisablePump by name after 3 seconds.
            Invoke("DisablePump", 3);
        }

        base.OnInteract(newState, playerID);
    }

    void DisablePump()
    {
        pumpObject.SetActive(false);
    }

    private void Update()
    {
        if (isDirty)
        {
            canInteractable = true;
            // Lerping by Time.deltaTime moves the colour a small share of the remaining gap each
            // frame, about 1/60 at 60 fps, so it eases in over a few seconds.
            mat.color = Color.Lerp(mat.color, dirtyColor, Time.deltaTime);

            // Play is called only when the system is not playing, so it is not restarted every
            // frame.
            if (!GetComponentInChildren<ParticleSystem>().isPlaying)
                GetComponentInChildren<ParticleSystem>().Play();
        }
        else
        {
            canInteractable = false;
            mat.color = Color.Lerp(mat.color, cleanColor, Time.deltaTime);

            if (GetComponentInChildren<ParticleSystem>().isPlaying)
                GetComponentInChildren<ParticleSystem>().Stop();
        }
    }
}
