// Stands in for the motorbike kit (global namespace): the fields BikeSwitch and SoundManager set,
// and the components the game switches on and off. No riding, camera work, sound or skid marks.
using System.Collections.Generic;
using UnityEngine;

public class BikeControl : MonoBehaviour
{
    [System.Serializable]
    public class BikeSetting
    {
        public List<Transform> cameraSwitchView = new List<Transform>();
        public Transform bikerMan;
    }

    public BikeSetting bikeSetting = new BikeSetting();
    public bool activeControl;
    public float soundMultiplier = 1f;
}

public class BikeCamera : MonoBehaviour
{
    public Transform target;
    public int Switch;
    public List<Transform> cameraSwitchView = new List<Transform>();
    public Transform BikerMan;
}

public class bicycle_code : MonoBehaviour { }
public class bike_sound : MonoBehaviour { }
public class skidMarks : MonoBehaviour { }
public class keyboardControls : MonoBehaviour { }
