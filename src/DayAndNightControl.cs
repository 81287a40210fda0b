/*
 * Runs a 0-to-1 day clock that only the server advances, pays bonuses and wages, fires unpaid
 * staff, refreshes the newspaper and removes billboards each time it wraps, then passes the time
 * to the network player's SyncTime every frame. Every instance, server or not, drives sun, moon,
 * stars, ambient colors, fog and night lamps from currentTime in UpdateLight. SyncTime(float) sets
 * the time directly and shows it as HH:MM on the PC screen. Start must run before Update, because
 * it caches the base light intensity and the star material.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.UI;

[Serializable]
public class DayColors
{
    public Color skyColor, equatorColor, horizonColor;
    public DayColors()
    {
    }
}

public class DayAndNightControl : MonoBehaviour
{
    /// <summary>
    /// Set in Start, so the most recently started instance is the one other scripts reach.
    /// </summary>
    public static DayAndNightControl instance;
    public bool StartDay;
    public GameObject StarDome;
    public GameObject moonState;
    public GameObject moon;
    public DayColors dawnColors;
    public DayColors dayColors;
    public DayColors nightColors;
    public int currentDay;
    public Light directionalLight;
    /// <summary>
    /// Real seconds per full cycle at day speed. With both values at 120, the day half (0.25 to
    /// 0.75) lasts 60 s and the night half also lasts 60 s when timeMultiplier is 1.
    /// </summary>
    public float SecondsInAFullDay = 120f;

    public float SecondsInANight = 120f;

    /// <summary>
    /// Fraction of a 24-hour day: 0.25 is 06:00, 0.5 is noon, where the sun's pitch of
    /// currentTime*360-90 reaches 90 degrees, pointing straight down.
    /// </summary>
    [Range(0f, 1f)]
    public float currentTime;

    public bool showUI;

    /// <summary>
    /// The inspector intensity, captured once so each frame's factor multiplies this base and not
    /// last frame's result.
    /// </summary>
    private float lightIntensity;

    private Material starMat;

    public Material stationLightMat;

    public Light[] nightLights;

    public GameObject[] punkObjects;

    [HideInInspector]
    public float timeMultiplier = 1f;

    /// <summary>
    /// Starts at 0, so the first billboard removal happens on day 2.
    /// </summary>
    private int lastBillboardRemoveDay;

    /// <summary>
    /// When true, every skill in the newspaper job offer is forced on.
    /// </summary>
    public bool employeeUpgrade;

    /// <summary>
    /// Shared by all night lights, so at most one light switches per 0.1 s and the lamps turn on or
    /// off one after another.
    /// </summary>
    private float lastLightStateChangeTime;

    private void Start()
    {
        instance = this;
        lightIntensity = directionalLight.intensity;
        // Reading .material gives this renderer its own material instance, so alpha changes affect
        // only the star dome.
        starMat = StarDome.GetComponentInChildren<MeshRenderer>().material;
        if (StartDay)
        {
            // 0.4 is 09:36, so the game opens in daylight with the stars fully transparent.
            currentTime = 0.4f;
            starMat.color = new Color(1f, 1f, 1f, 0f);
        }
    }

    private void SendTime()
    {
        GameManager.instance.networkPlayer.SyncTime();
    }

    /// <summary>
    /// Example: 0.4 gives 9.6 hours, so 9 hours and floor(60*0.6) = 36 minutes, padded to "09:36".
    /// </summary>
    public void SyncTime(float time)
    {
        currentTime = time;
        float hours = 24f * currentTime;
        int hour = Mathf.FloorToInt(hours);
        int minute = Mathf.FloorToInt(60f * (hours - hour));
        string hourText = hour.ToString();
        if (hour < 10)
        {
            hourText = "0" + hourText;
        }
        string minuteText = minute.ToString();
        if (minute < 10)
        {
            minuteText = "0" + minuteText;
        }
        string newTime = hourText + ":" + minuteText;
        UIManager.instance.timeTextOnPc.text = newTime;
    }

    private void Update()
    {
        // Nothing runs until the local network player exists; lighting then updates on every
        // instance, but only the server moves the clock.
        if (GameManager.instance.networkPlayer)
        {
            UpdateLight();
            if (GameManager.instance.networkPlayer.isServer)
            {
                // The day or night rate is chosen by IsDay. Example: deltaTime 0.02 with
                // SecondsInAFullDay 120 adds about 0.000167 per frame.
                currentTime += ((!IsDay()) ? (Time.deltaTime / SecondsInANight) : (Time.deltaTime / SecondsInAFullDay)) * timeMultiplier;
                if (currentTime >= 1f)
                {
                    // Resetting to 0 rather than subtracting 1 drops the overshoot, so one wrap
                    // always counts exactly one day.
                    currentTime = 0f;
                    currentDay++;
                    if (GameManager.instance.atmMailAccepted) {
                        GameManager.instance.networkPlayer.OnAddCash(10f);
                    }
                    // Only hired characters that no player is controlling are paid. Each one is
                    // checked against cashAmount at that moment; one who can't be paid is
                    // announced and fired.
                    foreach (ControllableCharacter controllableCharacter in GameManager.instance.controllableCharacters)
                    {
                        if (controllableCharacter.isBuyed && !controllableCharacter.isControlling)
                        {
                            if (GameManager.instance.cashAmount >= controllableCharacter.payoutPerDay)
                            {
                                GameManager.instance.networkPlayer.OnAddCash(-controllableCharacter.payoutPerDay);
                            }
                            else
                            {
                                NotificationController.instance.SendNotification(LocalizationManager.instance.GetLocalizedTextWithKey("Notification_EmployeeFiredHeader"), LocalizationManager.instance.GetLocalizedTextWithKey("Notification_EmployeeFired"));
                                GameManager.instance.networkPlayer.FireEmployee(controllableCharacter.netId);
                            }
                        }
                    }
                    // Only active restaurant workers are charged; an unpaid worker is fired by its
                    // worker type index.
                    foreach (RestaurantWorker availableWorker in RestaurantManager.instance.availableWorkers)
                    {
                        if (availableWorker.gameObject.activeSelf)
                        {
                            if (GameManager.instance.cashAmount >= availableWorker.dailyCost)
                            {
                                GameManager.instance.networkPlayer.OnAddCash(-availableWorker.dailyCost);
                            }
                            else
                            {
                                NotificationController.instance.SendNotification(LocalizationManager.instance.GetLocalizedTextWithKey("Notification_EmployeeFiredHeader"), LocalizationManager.instance.GetLocalizedTextWithKey("Notification_EmployeeFired"));
                                GameManager.instance.networkPlayer.OnRestaurantWorkerFired((int)availableWorker.restaurantWorkerType);
                            }
                        }
                    }
                    UpdateNewspaper();
                    // Runs every second day (days 2, 4, 6 …). FindObjectOfType returns a single
                    // object, so each pass removes at most one worker and one plane.
                    if (currentDay >= lastBillboardRemoveDay + 2)
                    {
                        lastBillboardRemoveDay = currentDay;
                        BillboardWorker billboardWorker = UnityEngine.Object.FindObjectOfType<BillboardWorker>();
                        if (billboardWorker)
                        {
                            NetworkServer.Destroy(billboardWorker.gameObject);
                        }
                        BillboardPlane billboardPlane = UnityEngine.Object.FindObjectOfType<BillboardPlane>();
                        if (billboardPlane)
                        {
                            NetworkServer.Destroy(billboardPlane.gameObject);
                        }
                    }
                }
                // At night, inactive objects come back only when no player is within 35 units, so
                // they never appear in view. By day, every one is hidden.
                if (!IsDay())
                {
                    for (int i = 0; i < punkObjects.Length; i++)
                    {
                        if (!punkObjects[i].activeSelf && !IsAnyPlayerNearby(punkObjects[i].transform))
                        {
                            punkObjects[i].SetActive(true);
                        }
                    }
                }
                else
                {
                    for (int j = 0; j < punkObjects.Length; j++)
                    {
                        if (punkObjects[j].activeSelf)
                        {
                            punkObjects[j].SetActive(false);
                        }
                    }
                }
                // The time is sent on every server frame, not only when the day changes.
                SendTime();
            }
        }
    }

    /// <summary>
    /// Checks every network player and returns on the first one within 35 units; returns false when
    /// there are no players.
    /// </summary>
    private bool IsAnyPlayerNearby(Transform target)
    {
        for (int i = 0; i < GameManager.instance.networkPlayers.Count; i++)
        {
            if (Vector3.Distance(target.position, GameManager.instance.networkPlayers[i].transform.position) <= 35f)
            {
                return true;
            }
        }
        return false;
    }

    public void UpdateNewspaper()
    {
        // After shuffling, the first job key becomes the title. All five news keys are used in
        // shuffled order, each header key being its news key plus "Header", so the news list needs
        // at least five entries.
        var jobs = new System.Collections.Generic.List<string> { "News_Job", "News_Job2", "News_Job3" };
        jobs.Shuffle();
        var news = new System.Collections.Generic.List<string> { "News_Accident", "News_Cat", "News_Thief", "News_Car", "News_Beginning" };
        news.Shuffle();

        UIManager.instance.newspaperJobTitleText.key = jobs[0];
        UIManager.instance.newspaperRandomNewsText.key = news[0];
        UIManager.instance.newspaperRandomNewsHeaderText.key = news[0] + "Header";
        UIManager.instance.newspaperRandomNewsText2.key = news[1];
        UIManager.instance.newspaperRandomNewsHeaderText2.key = news[1] + "Header";
        UIManager.instance.newspaperRandomNewsText3.key = news[2];
        UIManager.instance.newspaperRandomNewsHeaderText3.key = news[2] + "Header";
        UIManager.instance.newspaperRandomNewsText4.key = news[3];
        UIManager.instance.newspaperRandomNewsHeaderText4.key = news[3] + "Header";
        UIManager.instance.newspaperRandomNewsText5.key = news[4];
        UIManager.instance.newspaperRandomNewsHeaderText5.key = news[4] + "Header";
        // Called only after every key has been assigned.
        UIManager.instance.newspaperJobTitleText.DelayedAwake();
        UIManager.instance.newspaperRandomNewsText.DelayedAwake();
        UIManager.instance.newspaperRandomNewsText2.DelayedAwake();
        UIManager.instance.newspaperRandomNewsText3.DelayedAwake();
        UIManager.instance.newspaperRandomNewsText4.DelayedAwake();
        UIManager.instance.newspaperRandomNewsText5.DelayedAwake();
        UIManager.instance.newspaperRandomNewsHeaderText.DelayedAwake();
        UIManager.instance.newspaperRandomNewsHeaderText2.DelayedAwake();
        UIManager.instance.newspaperRandomNewsHeaderText3.DelayedAwake();
        UIManager.instance.newspaperRandomNewsHeaderText4.DelayedAwake();
        UIManager.instance.newspaperRandomNewsHeaderText5.DelayedAwake();
        GameManager.instance.currentNewspaperEmployeeCanFuel = true;
        // Range(0, 10) returns 0–9, so wash has a 5 in 10 chance, repair 3 in 10 and market 7 in
        // 10. Fueling is always offered.
        GameManager.instance.currentNewspaperEmployeeCanWash = UnityEngine.Random.Range(0, 10) > 4 || employeeUpgrade;
        GameManager.instance.currentNewspaperEmployeeCanRepair = UnityEngine.Random.Range(0, 10) > 6 || employeeUpgrade;
        GameManager.instance.currentNewspaperEmployeeCanMarket = UnityEngine.Random.Range(0, 10) > 2 || employeeUpgrade;
        int skillCount = 0;
        if (GameManager.instance.currentNewspaperEmployeeCanFuel)
        {
            skillCount++;
        }
        if (GameManager.instance.currentNewspaperEmployeeCanWash)
        {
            skillCount++;
        }
        if (GameManager.instance.currentNewspaperEmployeeCanRepair)
        {
            skillCount++;
        }
        if (GameManager.instance.currentNewspaperEmployeeCanMarket)
        {
            skillCount++;
        }
        // With 1 to 4 skills, the hiring cost is 10+10n and the daily pay is 3+3n. Example: fuel
        // and market give n = 2, so 30 to hire and 9 per day.
        int hiringCost = 10 + skillCount * 10;
        int dailyPay = 3 + skillCount * 3;
        GameManager.instance.payoutPerDay = dailyPay;
        GameManager.instance.payoutForEmployee = hiringCost;
        // One line each for fuel, market, wash and repair, in that order, left empty when the
        // skill is absent, then the two cost lines.
        string jobText = ((!GameManager.instance.currentNewspaperEmployeeCanFuel) ? "" : LocalizationManager.instance.GetLocalizedTextWithKey("Job_CanFuel")) + "\n" + ((!GameManager.instance.currentNewspaperEmployeeCanMarket) ? "" : LocalizationManager.instance.GetLocalizedTextWithKey("Job_CanMarket")) + "\n" + ((!GameManager.instance.currentNewspaperEmployeeCanWash) ? "" : LocalizationManager.instance.GetLocalizedTextWithKey("Job_CanWash")) + "\n" + ((!GameManager.instance.currentNewspaperEmployeeCanRepair) ? "" : LocalizationManager.instance.GetLocalizedTextWithKey("Job_CanRepair")) + "\n" + hiringCost + "$ " + LocalizationManager.instance.GetLocalizedTextWithKey("Job_Cost") + "\n" + dailyPay + "$ " + LocalizationManager.instance.GetLocalizedTextWithKey("Job_CostPerDay");
        UIManager.instance.newspaperJobText.text = jobText;
    }

    private void UpdateLight()
    {
        // The star dome turns 0.4 degrees per second, independent of currentTime.
        StarDome.transform.Rotate(new Vector3(0f, 0.4f * Time.deltaTime, 0f));
        moon.transform.LookAt(GameManager.instance.networkPlayer.myCamera.transform);
        directionalLight.transform.localRotation = Quaternion.Euler(currentTime * 360f - 90f, 170f, 0f);
        // The moon pivot trails the sun by 10 degrees of pitch on the same axis.
        moonState.transform.localRotation = Quaternion.Euler(currentTime * 360f - 100f, 170f, 0f);
        float intensityFactor = 1f;
        // Outside 0.23–0.75 the light is at 0.4. From 0.23 to 0.25 it ramps from 0 to 1, so 0.24
        // gives 0.5. From 0.25 to 0.73 the expression is at least 1 and clamps to 1, and from 0.73
        // to 0.75 the default of 1 stays.
        if (currentTime <= 0.23f || currentTime >= 0.75f)
        {
            intensityFactor = 0.4f;
            starMat.color = new Color(1f, 1f, 1f, Mathf.Lerp(1f, 0f, Time.deltaTime));
        }
        else if (currentTime <= 0.25f)
        {
            intensityFactor = Mathf.Clamp01((currentTime - 0.23f) * (1f / 0.02f));
            starMat.color = new Color(1f, 1f, 1f, Mathf.Lerp(0f, 1f, Time.deltaTime));
        }
        else if (currentTime <= 0.73f)
        {
            intensityFactor = Mathf.Clamp01(1f - (currentTime - 0.73f) * (1f / 0.02f));
        }
        // Ambient bands: up to 0.2 uses night colors, 0.2–0.4 dawn, and above 0.4 day colors. At
        // exactly 0.4 or 0.75 no band matches, so the previous colors stay.
        if (currentTime <= 0.2f)
        {
            RenderSettings.ambientSkyColor = nightColors.skyColor;
            RenderSettings.ambientEquatorColor = nightColors.equatorColor;
            RenderSettings.ambientGroundColor = nightColors.horizonColor;
        }
        if (currentTime > 0.2f && currentTime < 0.4f)
        {
            RenderSettings.ambientSkyColor = dawnColors.skyColor;
            RenderSettings.ambientEquatorColor = dawnColors.equatorColor;
            RenderSettings.ambientGroundColor = dawnColors.horizonColor;
        }
        if (currentTime > 0.4f && currentTime < 0.75f)
        {
            RenderSettings.ambientSkyColor = dayColors.skyColor;
            RenderSettings.ambientEquatorColor = dayColors.equatorColor;
            RenderSettings.ambientGroundColor = dayColors.horizonColor;
        }
        if (currentTime > 0.75f)
        {
            RenderSettings.ambientSkyColor = dayColors.skyColor;
            RenderSettings.ambientEquatorColor = dayColors.equatorColor;
            RenderSettings.ambientGroundColor = dayColors.horizonColor;
        }
        directionalLight.intensity = lightIntensity * intensityFactor;
        if (IsDay())
        {
            RenderSettings.fogColor = Color.white;
            foreach (Light light in nightLights)
            {
                if (light.enabled && Time.time > lastLightStateChangeTime + 0.1f)
                {
                    lastLightStateChangeTime = Time.time;
                    light.enabled = false;
                }
            }
            // The keyword is toggled on the shared material, so every renderer using it lights or
            // darkens together.
            stationLightMat.DisableKeyword("_EMISSION");
        }
        else
        {
            RenderSettings.fogColor = Color.black;
            foreach (Light light in nightLights)
            {
                if (!light.enabled && Time.time > lastLightStateChangeTime + 0.1f)
                {
                    lastLightStateChangeTime = Time.time;
                    light.enabled = true;
                }
            }
            stationLightMat.EnableKeyword("_EMISSION");
        }
    }

    /// <summary>
    /// Daytime runs strictly between 06:00 and 18:00.
    /// </summary>
    public bool IsDay()
    {
        return currentTime > 0.25f && currentTime < 0.75f;
    }
}
