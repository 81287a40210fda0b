/*
 * Sets the local character's hadWheel flag while this object is enabled and clears it when it is
 * disabled.
 */
using UnityEngine;

public class Equipment_Wheel : MonoBehaviour
{
    private void OnEnable()
    {
        GameManager.instance.networkPlayer.controllableCharacter.hadWheel = true;
    }

    private void OnDisable()
    {
        GameManager.instance.networkPlayer.controllableCharacter.hadWheel = false;
    }
}
