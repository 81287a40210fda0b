/*
 * A delivery crate. Truck fills its spawn slots with goods and calls DelayedAwake, which lists it
 * in crashCrates for the staff. On the server, a hit faster than crashVelocity or an emptied crate
 * has it crashed on every peer: the goods left inside fall out as free carriables and the crate goes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

namespace ArionDigital
{
    public class CrashCrate : MonoBehaviour
    {
        public static List<CrashCrate> crashCrates = new List<CrashCrate>();
        public Transform[] spawnPositionTransforms;
        public float crashVelocity = 3f;
        private bool awaked;
        private bool crashed;

        public void DelayedAwake()
        {
            awaked = true;
            crashCrates.Add(this);
        }

        void OnDestroy()
        {
            crashCrates.Remove(this);
        }

        void Update()
        {
            if (awaked && !crashed && GetComponentsInChildren<Carriable>().Length <= 1)
            {
                RequestCrash();
            }
        }

        void OnCollisionEnter(Collision collision)
        {
            if (awaked && !crashed && GetComponent<Rigidbody>().velocity.magnitude > crashVelocity)
            {
                RequestCrash();
            }
        }

        void RequestCrash()
        {
            crashed = true;
            GameManager.instance.networkPlayer.CrashCrate(GetComponent<NetworkIdentity>().netId);
        }

        public void Crash()
        {
            crashCrates.Remove(this);
            foreach (Carriable item in GetComponentsInChildren<Carriable>())
            {
                if (item.gameObject != gameObject)
                {
                    item.transform.SetParent(null, true);
                    item.GetComponent<Rigidbody>().isKinematic = false;
                    item.GetComponent<Collider>().isTrigger = false;
                }
            }
            RigidbodyPickUp pickUp = GameManager.instance.networkPlayer.GetComponent<RigidbodyPickUp>();
            if (pickUp.objectHeld == gameObject)
            {
                pickUp.ResetPickUp(true);
            }
            if (NetworkServer.active)
            {
                NetworkServer.Destroy(gameObject);
            }
        }
    }
}
