// Stands in for UnityEngine.Animator: stores bool parameters and triggers. No state machine, clips, root motion,
// IK or events; an IK goal is at the animator's position. Host part: SetBoneTransform (GetBoneTransform is null
// until set; Instantiate keeps the bones, as an avatar's).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AvatarIKGoal { RightHand }

    public enum HumanBodyBones { Head }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        readonly Transform[] bones = new Transform[1];

        public bool applyRootMotion { get; set; }

        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) => parameters.TryGetValue(name, out bool b) && b;
        public void SetTrigger(string name) { parameters[name] = true; }
        public void Play(string stateName) { }

        public void SetBoneTransform(HumanBodyBones bone, Transform t) { bones[(int)bone] = t; }
        public Transform GetBoneTransform(HumanBodyBones bone) => bones[(int)bone];
        public Vector3 GetIKPosition(AvatarIKGoal goal) => transform.position;
        public void SetLookAtPosition(Vector3 position) { }
        public void SetLookAtWeight(float weight) { }
    }
}
