/*
 * Shows only the seated driver model at the gender index and loads the chosen hair and clothing
 * onto it; Deactivate hides every model. A gender outside driverModels makes LoadPlayer throw
 * after it has hidden them all.
 */
using UnityEngine;
using UnityEngine.Networking;

public class VehiclePlayer : NetworkBehaviour
{
    // Seated driver models, indexed by gender.
    public CustomizableCharacter[] driverModels;

    public void LoadPlayer(int gender, int hair, int upperBody, int lowerBody, int extraUpperBody, int accessory)
    {
        for (int i = 0; i < driverModels.Length; i++)
        {
            driverModels[i].gameObject.SetActive(i == gender);
        }
        driverModels[gender].Load(hair, upperBody, lowerBody, extraUpperBody, accessory);
    }

    public void Deactivate()
    {
        foreach (CustomizableCharacter model in driverModels)
        {
            model.gameObject.SetActive(false);
        }
    }
}
