/*
 * In-world UI panel. Interaction refreshes the ingredient menu and enables the GraphicRaycaster.
 * Update keeps the cursor unlocked until Space, F, right mouse or Return closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class Interactable_Panel : Interactable_NonNetwork
{
    bool active;

    float lastInteractTime;

    public override void OnInteract(bool newState)
    {
        base.OnInteract(newState);

        // lastInteractTime is also set by Close, so the panel can't reopen within 0.25 s of
        // closing or of the previous open.
        if (Time.time > lastInteractTime + 0.25f)
        {
            RestaurantManager.instance.RefreshIngredientMenu();

            active = true;
            GetComponent<GraphicRaycaster>().enabled= true;

            lastInteractTime = Time.time;
        }
    }

    void Update()
    {
        if (active)
        {
            if (Input.GetKeyDown(KeyCode.Space) ||
               Input.GetKeyDown(KeyCode.F) ||
               Input.GetKeyDown(KeyCode.Mouse1) ||
               Input.GetKeyDown(KeyCode.Return))
            {
                Close();
            }
            else
            {
                // The cursor state is reapplied every frame while the panel is open.
                GameManager.instance.OnCursorState(false);
            }
        }
    }

    void Close()
    {
        lastInteractTime = Time.time;

        active = false;
        GetComponent<GraphicRaycaster>().enabled = false;

        GameManager.instance.OnCursorState(true);
    }
}
