/*
 * Puts a vehicle into a stationary customisation mode and saves its chosen paint and part variants
 * under keys built from the object's name. ModificationArea calls OnModificationStart, which sets
 * the shared static references, disables the driving, input and effect components, and opens
 * ModificationUI. While the session is active, Update pins the vehicle over the area, lets the
 * right mouse button spin it, and ends the session on Escape or Space. OnModificationEnd reverses
 * those component changes and ends the area. Paint and the four part setters apply a choice and
 * save its index, and LoadModification replays saved indices through the network player.
 */
using BayatGames.SaveGameFree;
using EdyCommonTools;
using UnityEngine.Networking;
using UnityEngine;

public partial class Modification : NetworkBehaviour
{
    /// <summary>
    /// Static flag shared by all vehicles. ModificationArea refuses to start a session while it is
    /// true, so two vehicles cannot be in modification at the same time.
    /// </summary>
    public static bool isInsideModification;
    /// <summary>
    /// Set in OnModificationStart; ModificationUI reads it to build its lists and to pick the netId
    /// for its network calls.
    /// </summary>
    public static Modification current;

    /// <summary>
    /// True only between this instance's OnModificationStart and OnModificationEnd; it gates
    /// everything Update does.
    /// </summary>
    private bool isActive;
    public ModificationPart spoilers;
    public ModificationPart roofScoops;
    public ModificationPart exhausts;
    public ModificationPart rims;

    /// <summary>
    /// Restores only the categories that have a saved key, leaving the others untouched. Each index
    /// goes through the network player's matching call rather than being applied here. Keys use
    /// gameObject.name, so vehicles with the same name share saved choices.
    /// </summary>
    public void LoadModification()
    {
        if (SaveGame.Exists("Modification_" + this.gameObject.name))
        {
            int paintIndex = SaveGame.Load<int>("Modification_" + this.gameObject.name, 0);
            GameManager.instance.networkPlayer.OnModificationPaint(this.netId, paintIndex);
        }
        if (SaveGame.Exists("ModificationSpoiler_" + this.gameObject.name))
        {
            int index = SaveGame.Load<int>("ModificationSpoiler_" + this.gameObject.name, 0);
            GameManager.instance.networkPlayer.OnModificationSpoiler(this.netId, index);
        }
        if (SaveGame.Exists("ModificationRoofScoop_" + this.gameObject.name))
        {
            int index = SaveGame.Load<int>("ModificationRoofScoop_" + this.gameObject.name, 0);
            GameManager.instance.networkPlayer.OnModificationRoofScoop(this.netId, index);
        }
        if (SaveGame.Exists("ModificationExhaust_" + this.gameObject.name))
        {
            int index = SaveGame.Load<int>("ModificationExhaust_" + this.gameObject.name, 0);
            GameManager.instance.networkPlayer.OnModificationExhaust(this.netId, index);
        }
        if (SaveGame.Exists("ModificationRim_" + this.gameObject.name))
        {
            int index = SaveGame.Load<int>("ModificationRim_" + this.gameObject.name, 0);
            GameManager.instance.networkPlayer.OnModificationRim(this.netId, index);
        }
    }

    /// <summary>
    /// Called by ModificationArea after it has turned on its camera. Both static references are set
    /// before the UI opens, because ModificationUI.OnShow builds its lists from
    /// Modification.current. Each component is disabled only if it is present, so cars and bikes
    /// both go through this path.
    /// </summary>
    public void OnModificationStart(ModificationArea modificationArea)
    {
        isInsideModification = true;
        isActive = true;
        ModificationArea.current = modificationArea;
        current = this;

        if (GetComponent<VehicleEnter>())
            this.GetComponent<VehicleEnter>().vehicleCamObject.SetActive(false);

        // The vehicle is aligned with the area only once here; after that, Update changes its
        // rotation only while the right mouse button is held.
        this.transform.rotation = modificationArea.transform.rotation;
        if (GetComponent<VehiclePhysics.VPVehicleController>())
            GetComponent<VehiclePhysics.VPVehicleController>().enabled = false;
        if (GetComponent<VehiclePhysics.VPStandardInput>())
            GetComponent<VehiclePhysics.VPStandardInput>().enabled = false;
        if (GetComponent<VehiclePhysics.VPVisualEffects>())
            GetComponent<VehiclePhysics.VPVisualEffects>().enabled = false;
        if (GetComponent<VehiclePhysics.VPResetVehicle>())
            GetComponent<VehiclePhysics.VPResetVehicle>().enabled = false;
        if (GetComponent<BikeControl>())
            GetComponent<BikeControl>().enabled = false;
        if (GetComponent<bicycle_code>())
            GetComponent<bicycle_code>().enabled = false;
        if (GetComponent<bike_sound>())
            GetComponent<bike_sound>().enabled = false;
        if (GetComponent<skidMarks>())
            GetComponent<skidMarks>().enabled = false;
        if (GetComponent<keyboardControls>())
            GetComponent<keyboardControls>().enabled = false;
        if (GetComponent<Restartable>())
            this.GetComponent<Restartable>().getInTime = Time.time;

        ModificationUI.instance.OnShow();
    }

    /// <summary>
    /// Called from Update's key check or from ModificationUI.OnClickClose. The recorded area is
    /// ended first. If no area is recorded, every ModificationArea in the scene is ended, and each
    /// one starts its own cooldown. The panel itself is hidden by OnClickClose, not here.
    /// </summary>
    public void OnModificationEnd()
    {
        if (ModificationArea.current)
        {
            ModificationArea.current.OnModificationEnd();
        }
        else
        {
            foreach (ModificationArea m in FindObjectsOfType<ModificationArea>())
            {
                m.OnModificationEnd();
            }
        }

        isInsideModification = false;
        isActive = false;
        if (GetComponent<VehicleEnter>())
            this.GetComponent<VehicleEnter>().vehicleCamObject.SetActive(true);
        if (GetComponent<VehiclePhysics.VPVehicleController>())
            GetComponent<VehiclePhysics.VPVehicleController>().enabled = true;
        if (GetComponent<VehiclePhysics.VPStandardInput>())
            GetComponent<VehiclePhysics.VPStandardInput>().enabled = true;
        if (GetComponent<VehiclePhysics.VPVisualEffects>())
            GetComponent<VehiclePhysics.VPVisualEffects>().enabled = true;
        if (GetComponent<VehiclePhysics.VPResetVehicle>())
            GetComponent<VehiclePhysics.VPResetVehicle>().enabled = true;
        if (GetComponent<BikeControl>())
            GetComponent<BikeControl>().enabled = true;
        if (GetComponent<bicycle_code>())
            GetComponent<bicycle_code>().enabled = true;
        if (GetComponent<bike_sound>())
            GetComponent<bike_sound>().enabled = true;
        if (GetComponent<skidMarks>())
            GetComponent<skidMarks>().enabled = true;
        if (GetComponent<keyboardControls>())
            GetComponent<keyboardControls>().enabled = true;
        if (GetComponent<Restartable>())
            this.GetComponent<Restartable>().getInTime = Time.time;
        // Clears the kinematic flag that Update forced on every frame during the session, so
        // physics moves the vehicle again.
        if (GetComponent<Rigidbody>())
            GetComponent<Rigidbody>().isKinematic = false;
    }

    /// <summary>
    /// paintIndex must be a valid index into modificationPaint.colors; otherwise the array access
    /// throws before anything is saved. Each entry names a renderer and the material slot to
    /// recolour, so one colour can reach several meshes.
    /// </summary>
    public void Paint(int paintIndex)
    {
        foreach (ModificationPaintMesh m in modificationPaint.meshRenderers)
        {
            m.meshRenderer.materials[m.index].color = modificationPaint.colors[paintIndex];
        }
        SaveGame.Save<int>("Modification_" + this.gameObject.name, paintIndex);
    }

    /// <summary>
    /// Shows the objects of parts[index], hides the objects of every other part, then saves the
    /// index. With three parts and index 1, part 1 is shown and parts 0 and 2 are hidden. Index -1,
    /// which ModificationUI sends for its empty entry, matches no part, so all parts are hidden and
    /// -1 is saved.
    /// </summary>
    public void Spoiler(int index)
    {
        for (int i = 0; i < spoilers.parts.Length; i++)
        {
            if (i == index)
            {
                foreach (GameObject o in spoilers.parts[i].obj)
                {
                    o.SetActive(true);
                }
            }
            else
            {
                foreach (GameObject o in spoilers.parts[i].obj)
                {
                    o.SetActive(false);
                }
            }
        }
        SaveGame.Save<int>("ModificationSpoiler_" + this.gameObject.name, index);
    }

    /// <summary>
    /// Same show-one, hide-the-rest rule as Spoiler, applied to roofScoops and saved under its own
    /// key.
    /// </summary>
    public void RoofScoop(int index)
    {
        for (int i = 0; i < roofScoops.parts.Length; i++)
        {
            if (i == index)
            {
                foreach (GameObject o in roofScoops.parts[i].obj)
                {
                    o.SetActive(true);
                }
            }
            else
            {
                foreach (GameObject o in roofScoops.parts[i].obj)
                {
                    o.SetActive(false);
                }
            }
        }
        SaveGame.Save<int>("ModificationRoofScoop_" + this.gameObject.name, index);
    }

    /// <summary>
    /// Same rule as Spoiler, applied to exhausts.
    /// </summary>
    public void Exhaust(int index)
    {
        for (int i = 0; i < exhausts.parts.Length; i++)
        {
            if (i == index)
            {
                foreach (GameObject o in exhausts.parts[i].obj)
                {
                    o.SetActive(true);
                }
            }
            else
            {
                foreach (GameObject o in exhausts.parts[i].obj)
                {
                    o.SetActive(false);
                }
            }
        }
        SaveGame.Save<int>("ModificationExhaust_" + this.gameObject.name, index);
    }

    /// <summary>
    /// Same rule as Spoiler, applied to rims.
    /// </summary>
    public void Rim(int index)
    {
        for (int i = 0; i < rims.parts.Length; i++)
        {
            if (i == index)
            {
                foreach (GameObject o in rims.parts[i].obj)
                {
                    o.SetActive(true);
                }
            }
            else
            {
                foreach (GameObject o in rims.parts[i].obj)
                {
                    o.SetActive(false);
                }
            }
        }
        SaveGame.Save<int>("ModificationRim_" + this.gameObject.name, index);
    }

    void Update()
    {
        if (isActive)
        {
            // Set again on every frame rather than once, so the vehicle stays kinematic for the
            // whole session.
            if (GetComponent<Rigidbody>())
                GetComponent<Rigidbody>().isKinematic = true;

            if (ModificationArea.current)
            {
                // Takes X and Z from the area but keeps the vehicle's own height, so the vehicle
                // is centred over the area without moving up or down.
                Vector3 pos = ModificationArea.current.transform.position;
                pos.y = this.transform.position.y;
                this.transform.position = pos;
            }

            if (Input.GetKey(KeyCode.Mouse1))
            {
                // Turns 9 degrees about Y for each frame the button is held, so the turn rate
                // depends on the frame rate.
                this.transform.Rotate(new Vector3(0, 9f, 0));
            }

            // Ends the session directly; this path does not hide ModificationUI.
            if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Space))
            {
                OnModificationEnd();
            }
        }
    }

}
