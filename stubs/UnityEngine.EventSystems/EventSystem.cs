// Stands in for UnityEngine.EventSystems.EventSystem: the current instance, and a pointer-over-UI
// answer the host sets (pointerOverGameObject, host part). It routes no input events.
namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;
        public bool pointerOverGameObject;

        void Awake() { current = this; }
        void OnEnable() { current = this; }
        void OnDestroy() { if (current == this) current = null; }

        public bool IsPointerOverGameObject() { return pointerOverGameObject; }
    }
}
