// Stands in for UnityEngine.EventSystems.EventSystem: the current instance. There is no pointer, so it is
// never over UI. It routes no input events.
namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;
        void OnEnable() { current = this; }
        void OnDestroy() { if (current == this) current = null; }

        public bool IsPointerOverGameObject() { return false; }
    }
}
