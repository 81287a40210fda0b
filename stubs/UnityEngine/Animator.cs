// Stands in for UnityEngine.Animator: stores parameters, the last state played, IK goals and look-at values.
// No state machine, clips, root motion or events. Host part: SetBoneTransform (GetBoneTransform is null until set;
// Instantiate keeps the bones, as an avatar's).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }

    public enum HumanBodyBones { Hips, LeftUpperLeg, RightUpperLeg, LeftLowerLeg, RightLowerLeg, LeftFoot, RightFoot, Spine, Chest, Neck, Head }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        readonly Transform[] bones = new Transform[(int)HumanBodyBones.Head + 1];
        readonly Dictionary<AvatarIKGoal, Vector3> ikPositions = new Dictionary<AvatarIKGoal, Vector3>();

        public bool applyRootMotion { get; set; }
        public string playedState { get; private set; }
        public Vector3 lookAtPosition { get; private set; }
        public float lookAtWeight { get; private set; }

        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && v is bool b && b;
        public void SetTrigger(string name) { parameters[name] = true; }
        public void ResetTrigger(string name) { parameters[name] = false; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public float GetFloat(string name) => parameters.TryGetValue(name, out object v) && v is float f ? f : 0f;
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public int GetInteger(string name) => parameters.TryGetValue(name, out object v) && v is int i ? i : 0;
        public void Play(string stateName) { playedState = stateName; }

        public void SetBoneTransform(HumanBodyBones bone, Transform t) { bones[(int)bone] = t; }
        public Transform GetBoneTransform(HumanBodyBones bone) => bones[(int)bone];
        public void SetIKPosition(AvatarIKGoal goal, Vector3 position) { ikPositions[goal] = position; }
        public Vector3 GetIKPosition(AvatarIKGoal goal) => ikPositions.TryGetValue(goal, out Vector3 p) ? p : transform.position;
        public void SetLookAtPosition(Vector3 position) { lookAtPosition = position; }
        public void SetLookAtWeight(float weight) { lookAtWeight = weight; }
    }
}
