/*
 * Customer NPC that finishes the current job when interacted with. Each instance receiving the
 * interaction locks the NPC, plays thanks and clears the job, its minimap marker and the phone job
 * list; only the interacting player is paid and destroys the NPC's networked parent once it is
 * unseen.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.Networking;

public class Job_Npc : Interactable
{
    bool interacted;
    private void Start()
    {
        // Child rigidbodies become kinematic; only a body on this root object stays simulated.
        Rigidbody[] rigidbodies = GetComponentsInChildren<Rigidbody>();
        foreach (Rigidbody r in rigidbodies)
        {
            if (r.transform != transform)
            {
                r.isKinematic = true;
            }
        }
        GetComponent<Animator>().SetBool("NotDriver", true);
    }
    public override void OnInteract(bool newState, NetworkInstanceId playerID)
    {
        // Returns only for a repeat interaction while no job is active; a first interaction always
        // proceeds.
        if(interacted && JobsManager.instance.currentJob == null)
        {
            return;
        }    
        bool isMe = GameManager.instance.networkPlayer.netId == playerID;
        interacted = true;
        canInteractable = false;
        GetComponent<Outline>().enabled = false;
        SoundManager.instance.PlaySound(SoundType.ThankYou, transform.position);
        if (isMe)
        {
            GameManager.instance.networkPlayer.OnAddCashToMe(JobsManager.instance.currentJob.payment);
            GameManager.instance.StartCoroutine(DestroyAfterInvisible());
        }
        OnJobComplete();
        base.OnInteract(newState, playerID);
    }

    public void OnJobComplete()
    {
        JobsManager.instance.OnJobCompleted();
        // Destroys every sibling named MinimapObject, removing the job's marker.
        for (int i = 0; i < transform.parent.childCount; i++)
        {
            if (transform.parent.GetChild(i).name == "MinimapObject")
            {
                Destroy(transform.parent.GetChild(i).gameObject);
            }
        }
        GameManager.instance.networkPlayer.smartphone.ClearJobs();
    }

    IEnumerator DestroyAfterInvisible()
    {
        // Polls once per frame until the first child skinned mesh is rendered by no camera, so the
        // removal is never seen.
        while (GetComponentInChildren<SkinnedMeshRenderer>().isVisible)
        {
            yield return null;
        }
        GameManager.instance.networkPlayer.DestroyNetworkObject(transform.parent.GetComponent<NetworkIdentity>().netId);
    }
}
