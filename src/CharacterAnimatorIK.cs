/*
 * When viewPosition is non-zero, the IK pass makes the character look at it with full weight.
 */
using UnityEngine;

public partial class CharacterAnimatorIK : MonoBehaviour
{
    Animator anim;

    void Awake()
    {
        anim = GetComponent<Animator>();
    }

    void OnAnimatorIK(int layerIndex)
    {
        if(viewPosition != Vector3.zero)
        {
            anim.SetLookAtPosition(viewPosition);
            anim.SetLookAtWeight(1);
        }
    }
}
