/*
 * Holds the configured jobs and the one current job. On the server, SpawnCheck requests a fuel job
 * whenever none is active; OnJobRequested makes it current and has the network player spawn it
 * with a request line, and OnJobCompleted clears it.
 */
using UnityEngine;

/// <summary>
/// Settings for one job kind: objects to spawn, spawn points and the payment given on completion.
/// </summary>
[System.Serializable]
public class Job
{
    public JobType jobType;
    public GameObject[] spawnableObjects;
    public Transform[] spawnablePositions;
    public float payment;

}

public class JobsManager : MonoBehaviour
{
    public static JobsManager instance;
    public Job[] jobs;
    [HideInInspector]
    public Job currentJob;

    /// <summary>
    /// Returns the first job whose type matches, or null when none is configured.
    /// </summary>
    public Job GetJob(JobType type)
    {
        foreach (Job p in jobs)
        {
            if (p.jobType == type)
            {
                return p;
            }
        }
        return null;
    }

    private void Awake()
    {
        instance = this;
        currentJob = null;
    }

    private void Start()
    {
        InvokeRepeating("SpawnCheck", 10, 10);
    }

    void SpawnCheck()
    {
        // Proceeds only with no active job and a local player that is the server, so clients never
        // start jobs.
        if (currentJob == null && GameManager.instance && GameManager.instance.networkPlayer && GameManager.instance.networkPlayer.isServer)
        {
            OnJobRequested(JobType.Fuel);
        }
    }

    void OnJobRequested(JobType jobType)
    {
        Job job = GetJob(jobType);
        currentJob = job;

        string text = "Default";
        switch (jobType)
        {
            case JobType.Fuel:
                text = "Can you get me 10gal fuel?";
                break;
            case JobType.Oil:
                text = "Can you get me oil?";
                break;
        }

        GameManager.instance.networkPlayer.SpawnJob(job, text);
    }

    public void OnJobCompleted()
    {
        currentJob = null;
    }
}
