/*
 * Pools effect prefabs by type. Awake makes one inactive copy of each configured prefab. GetEffect
 * moves and re-enables an inactive copy of the requested type, or instantiates a new one when
 * every copy is in use. Nothing here deactivates a shown effect, so a copy only becomes reusable
 * once something else turns it off.
 */
using UnityEngine;

public class EffectManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so GetEffect callers need this object to have woken first.
    /// </summary>
    public static EffectManager instance;
    public EffectData[] effectDatas;
    private void Awake()
    {
        instance = this;

        // Each entry's spawnedObjects list must already exist, because the first copy is added to
        // it here.
        for (int i = 0; i < effectDatas.Length; i++)
        {
            GameObject baseObj = Instantiate(effectDatas[i].effectObject, Vector3.zero, Quaternion.identity);
            effectDatas[i].spawnedObjects.Add(baseObj);
            baseObj.SetActive(false);
        }
    }

    /// <summary>
    /// If a type matches several entries, each one is searched. The found flag is not reset between
    /// them.
    /// </summary>
    public void GetEffect(EffectType type, Vector3 pos, Quaternion rot)
    {
        bool found = false;
        for (int i = 0; i < effectDatas.Length; i++)
        {
            if (effectDatas[i].type == type)
            {
                for (int j = 0; j < effectDatas[i].spawnedObjects.Count; j++)
                {
                    if (!effectDatas[i].spawnedObjects[j].activeSelf)
                    {
                        effectDatas[i].spawnedObjects[j].transform.rotation = rot;
                        effectDatas[i].spawnedObjects[j].transform.position = pos;
                        effectDatas[i].spawnedObjects[j].SetActive(true);
                        found = true;
                        break;
                    }
                }
                // A new copy is instantiated already active at pos and rot. It joins the pool and
                // is reused once it is deactivated.
                if (!found)
                {
                    effectDatas[i].spawnedObjects.Add(Instantiate(effectDatas[i].effectObject, pos, rot));
                }
            }
        }
    }
}
