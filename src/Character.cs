/*
 * Runs navigation for networked characters that use a NavMeshAgent. MoveTo sets a destination and
 * stores a callback, and on the server Update fires that callback once the agent is close enough.
 * WaitFor instead holds the agent in place until a UnityEvent fires, then runs its action.
 * isDoingTask marks a character as busy; a failed MoveTo or about 80 seconds of continuous busy
 * time clears it. Each instance adds itself to the static characters list in Awake and removes
 * itself when disabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.Networking;

public class Character : NetworkBehaviour
{
    [HideInInspector]
    public NavMeshAgent agent;
    /// <summary>
    /// Callback to run on arrival. MoveTo clears it first, so an earlier callback cannot fire for a
    /// later destination.
    /// </summary>
    System.Action curAction;
    public bool isDoingTask;
    [HideInInspector] public Vector3 basePos, targetPos;
    [HideInInspector] public Quaternion targetRot;
    /// <summary>
    /// doingTaskReset and doingTaskResetFloat form the busy timeout in Update: the flag starts the
    /// timer and the float counts the seconds spent busy.
    /// </summary>
    bool doingTaskReset;
    float doingTaskResetFloat;

    public static List<Character> characters = new List<Character>();

    /// <summary>
    /// Time of the last successful MoveTo; Update ignores arrival during the first second after it.
    /// </summary>
    float taskReceiveTime;
    /// <summary>
    /// Avoidance priority, rolled once in Awake. Unity treats lower values as more important.
    /// Random.Range with ints excludes the upper bound, so controllable characters get 70–98 and
    /// the others get 10–69.
    /// </summary>
    int piority;

    [HideInInspector]
    public bool isAwaked = true;

    public virtual void Awake()
    {
        agent = GetComponent<NavMeshAgent>();
        // Reads the upgrade state one second after Awake rather than immediately.
        Invoke("DelayedCheck", 1.0f);

        if (agent)
        {
            if (GetComponent<ControllableCharacter>())
            {
                piority = Random.Range(70, 99);
            }
            else
            {
                piority = Random.Range(10, 70);
            }
            agent.avoidancePriority = piority;
        }

        characters.Add(this);
    }

    void OnDisable()
    {
        characters.Remove(this);
    }

    void DelayedCheck()
    {
        if (UpgradeManager.instance && agent && GetComponent<ControllableCharacter>())
        {
            // Only controllable characters are affected: speed is 3 with the MoveSpeed upgrade and
            // 2 without it.
            agent.speed = UpgradeManager.instance.IsUnlocked(UpgradeType.MoveSpeed) ? 3 : 2;
        }
    }

    public void WaitFor(UnityEvent unityEvent, System.Action actionToDo)
    {
        StartCoroutine(WaitUntilEvent(unityEvent, actionToDo));
    }

    /// <summary>
    /// Marks the character busy and stops the agent, then blocks until the event sets the local
    /// flag. The listener is removed before actionToDo runs. The coroutine quits at once when there
    /// is no agent.
    /// </summary>
    IEnumerator WaitUntilEvent(UnityEvent unityEvent, System.Action actionToDo)
    {
        if (!agent)
        {
            yield break;
        }

        isDoingTask = true;

        if (agent.isActiveAndEnabled)
        {
            agent.isStopped = true;
        }

        bool trigger = false;

        System.Action action = delegate
        {
            trigger = true;
        };

        // Both calls build a delegate from action.Invoke. Delegates with the same target and
        // method compare equal, so RemoveListener finds the one added here.
        unityEvent.AddListener(action.Invoke);

        yield return new WaitUntil(() => trigger);

        unityEvent.RemoveListener(action.Invoke);
        actionToDo.Invoke();
    }

    public void MoveTo(Vector3 target, System.Action actionToReach = null)
    {
        if (!agent)
        {
            return;
        }

        curAction = null;
        bool reached = false;

        if (!agent.enabled)
        {
            agent.enabled = true;
        }

        UnityEngine.AI.NavMeshHit hit;
        // Snaps the target to the nearest NavMesh edge when one is found; otherwise the raw point
        // is used.
        if (UnityEngine.AI.NavMesh.FindClosestEdge(target, out hit, UnityEngine.AI.NavMesh.AllAreas))
        {
            reached = agent.SetDestination(hit.position);
        }
        else
        {
            reached = agent.SetDestination(target);
        }

        // On success the callback is armed and the start time recorded. On failure the busy flag
        // is cleared so the character does not stay marked busy.
        if (reached)
        {
            taskReceiveTime = Time.time;
            agent.isStopped = false;
            curAction = actionToReach;
        }
        else
        {
            isDoingTask = false;
        }
    }

    public void Stop()
    {
        if (agent && agent.isOnNavMesh)
        {
            agent.isStopped = true;
        }
    }

    public virtual void Update()
    {
        // Only the server steers, and only for awake characters without a NetworkPlayer component.
        if (!isServer || !isAwaked || GetComponent<NetworkPlayer>())
        {
            return;
        }

        if (agent && agent.isActiveAndEnabled && agent.enabled)
        {
            if (!agent.isStopped)
            {
                // Arrival means being within stoppingDistance plus 1 of the destination, and more
                // than a second after MoveTo. For example, a stoppingDistance of 0.5 triggers
                // within 1.5 units. Stop sets isStopped, which skips this branch on later frames,
                // so the callback runs once.
                if (Vector3.Distance(agent.nextPosition, agent.destination) <= agent.stoppingDistance + 1.0f && Time.time > taskReceiveTime + 1.0f)
                {
                    Stop();
                    if (curAction != null)
                    {
                        curAction.Invoke();
                    }
                }

                // A moving agent uses its own rolled priority; a stopped agent is set to 99, the
                // least important value.
                if(agent.avoidancePriority != piority)
                {
                    agent.avoidancePriority = piority;
                }
            }
            else
            {
                if(agent.avoidancePriority != 99)
                {
                    agent.avoidancePriority = 99;
                }
            }
        }

        if (isDoingTask)
        {
            // The first busy frame only starts the timer. After more than 80 accumulated seconds
            // the busy flag is force-cleared.
            if (!doingTaskReset)
            {
                doingTaskReset = true;
                doingTaskResetFloat = 0.0f;
            }
            else
            {
                doingTaskResetFloat += Time.deltaTime;
                if(doingTaskResetFloat > 80)
                {
                    doingTaskReset = false;
                    isDoingTask = false;
                }
            }
        }
        else
        {
            doingTaskReset = false;
        }
    }
}
