// Stands in for the (game-modified) standard-assets FirstPersonController: holds the fields the game
// reads and writes, finds its camera, character controller and audio source in Awake, and takes the
// mouse sensitivity from PlayerPrefs "Sensitivity". It does not move, look, jump or play footsteps.
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
    [System.Serializable]
    public class MouseLook
    {
        public float XSensitivity = 2f;
        public bool invert;
    }

    public class FirstPersonController : MonoBehaviour
    {
        public bool canRun = true;
        public bool crouching;
        public bool m_Jump;
        public MouseLook m_MouseLook = new MouseLook();
        public Camera m_Camera;
        public CharacterController m_CharacterController;
        public AudioSource m_AudioSource;

        void Awake()
        {
            if (!m_Camera) m_Camera = GetComponentInChildren<Camera>(true);
            if (!m_CharacterController) m_CharacterController = GetComponent<CharacterController>();
            if (!m_AudioSource) m_AudioSource = GetComponent<AudioSource>();
            SensitivityChange();
        }

        public void SensitivityChange()
        {
            m_MouseLook.XSensitivity = PlayerPrefs.GetFloat("Sensitivity", 2f);
        }
    }
}
