/*
 * Keeps a panel of nine price sliders in step with the per-product price multipliers held by
 * GameManager. When the panel is enabled it copies each stored multiplier into its slider and
 * redraws the labels. When a slider handler fires, the new multiplier goes to the network player
 * and the labels are redrawn. Each row shows two labels: the slider's own value as a multiplier,
 * and a cash price made from a fixed base price times GameManager's stored multiplier. The two can
 * briefly disagree until GameManager holds the new value, and a second redraw at the end of the
 * frame catches that up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Pricing_Panel : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the most recently awakened panel; nothing here clears it.
    /// </summary>
    public static Pricing_Panel instance;

    public Slider sodaMultiplierSlider;
    public Slider iceCreamMultiplierSlider;
    public Slider snackMultiplierSlider;
    public Slider fuelMultiplierSlider;
    public Slider carWashMultiplierSlider;
    public Slider wheelPumpMultiplierSlider;
    public Slider cigaretteMultiplierSlider;
    public Slider beerMultiplierSlider;
    public Slider sardineMultiplierSlider;

    public TextMeshProUGUI sodaMultiplierText;
    public TextMeshProUGUI iceCreamMultiplierText;
    public TextMeshProUGUI snackMultiplierText;
    public TextMeshProUGUI fuelMultiplierText;
    public TextMeshProUGUI carWashMultiplierText;
    public TextMeshProUGUI wheelPumpMultiplierText;
    public TextMeshProUGUI cigaretteMultiplierText;
    public TextMeshProUGUI beerMultiplierText;
    public TextMeshProUGUI sardineMultiplierText;

    public TextMeshProUGUI sodaCashText;
    public TextMeshProUGUI iceCreamCashText;
    public TextMeshProUGUI snackCashText;
    public TextMeshProUGUI fuelCashText;
    public TextMeshProUGUI carWashCashText;
    public TextMeshProUGUI wheelPumpCashText;
    public TextMeshProUGUI cigaretteCashText;
    public TextMeshProUGUI beerCashText;
    public TextMeshProUGUI sardineCashText;


    /// <summary>
    /// Holds the pending end-of-frame redraw, or null when none is queued, so that many slider
    /// changes within one frame schedule only one extra redraw.
    /// </summary>
    private Coroutine repeatCoroutine = null;
    
    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Copies stored multipliers into the sliders without queueing an extra redraw, since the
    /// labels are built from values GameManager already holds.
    /// </summary>
    private void OnEnable()
    {
        Calculate(true,false);

    }

    /// <summary>
    /// With set true the sliders are first moved to GameManager's multipliers; otherwise they keep
    /// the user's position. Every row then rebuilds both labels: for fuel at multiplier 1.2 the
    /// text reads "x1.20" and the cash 0.75 × 1.2 reads "0.90$". With repeat true and nothing
    /// pending, one redraw is queued for the end of the frame.
    /// </summary>
    private void Calculate(bool set,bool repeat = true)
    {
        if (set)
        {
            fuelMultiplierSlider.value = GameManager.instance.fuelPriceMultiplier;
        }

        // The multiplier label reads the slider, while the cash label on the next line reads
        // GameManager, so the two lines rely on different sources.
        fuelMultiplierText.text = "x" + fuelMultiplierSlider.value.ToString("F2");
        fuelCashText.text = (0.75f * GameManager.instance.fuelPriceMultiplier).ToString("F2") + "$";
        
        if (set)
        {
            sodaMultiplierSlider.value = GameManager.instance.sodaPriceMultiplier;
        }

        sodaMultiplierText.text = "x" + sodaMultiplierSlider.value.ToString("F2");
        sodaCashText.text = (1.5f * GameManager.instance.sodaPriceMultiplier).ToString("F2") + "$";
        
        if (set)
        {
            iceCreamMultiplierSlider.value = GameManager.instance.iceCreamPriceMultiplier;
        }

        iceCreamMultiplierText.text = "x" + iceCreamMultiplierSlider.value.ToString("F2");
        iceCreamCashText.text = (4.5f * GameManager.instance.iceCreamPriceMultiplier).ToString("F2") + "$";
        
        if (set)
        {
            snackMultiplierSlider.value = GameManager.instance.snackPriceMultiplier;
        }

        snackMultiplierText.text = "x" + snackMultiplierSlider.value.ToString("F2");
        snackCashText.text = (2.5f * GameManager.instance.snackPriceMultiplier).ToString("F2") + "$";

        if (set)
        {
            carWashMultiplierSlider.value = GameManager.instance.carWashPriceMultiplier;
        }

        carWashMultiplierText.text = "x" + carWashMultiplierSlider.value.ToString("F2");
        carWashCashText.text = (10f * GameManager.instance.carWashPriceMultiplier).ToString("F2") + "$";

        if (set)
        {
            wheelPumpMultiplierSlider.value = GameManager.instance.wheelPumpPriceMultiplier;
        }

        wheelPumpMultiplierText.text = "x" + wheelPumpMultiplierSlider.value.ToString("F2");
        wheelPumpCashText.text = (5f * GameManager.instance.wheelPumpPriceMultiplier).ToString("F2") + "$";

        if (set)
        {
            cigaretteMultiplierSlider.value = GameManager.instance.cigarettePriceMultiplier;
        }

        cigaretteMultiplierText.text = "x" + cigaretteMultiplierSlider.value.ToString("F2");
        cigaretteCashText.text = (6f * GameManager.instance.cigarettePriceMultiplier).ToString("F2") + "$";

        if (set)
        {
            beerMultiplierSlider.value = GameManager.instance.beerPriceMultiplier;
        }

        beerMultiplierText.text = "x" + beerMultiplierSlider.value.ToString("F2");
        beerCashText.text = (7f * GameManager.instance.beerPriceMultiplier).ToString("F2") + "$";

        if (set)
        {
            sardineMultiplierSlider.value = GameManager.instance.sardinePriceMultiplier;
        }

        sardineMultiplierText.text = "x" + sardineMultiplierSlider.value.ToString("F2");
        sardineCashText.text = (10f * GameManager.instance.sardinePriceMultiplier).ToString("F2") + "$";

        // The null check keeps a single pending redraw; the field is cleared only when
        // RepeatCalculate finishes.
        if (repeatCoroutine == null && repeat)
        {
            repeatCoroutine = StartCoroutine(RepeatCalculate());
        }
    }

    /// <summary>
    /// Waits for the end of the current frame, redraws without moving sliders, passes repeat false
    /// so it does not schedule itself again, then frees the slot.
    /// </summary>
    IEnumerator RepeatCalculate()
    {
        yield return new WaitForEndOfFrame();
        Calculate(false,false);
        repeatCoroutine = null;
    }
    
    /// <summary>
    /// Sends the new fuel multiplier through the network player, then redraws. The cash label may
    /// still show the old price until GameManager is updated, which the queued end-of-frame redraw
    /// picks up. The other OnChange handlers follow the same pattern for their product.
    /// </summary>
    public void OnChangeFuelPrice(float newMultiplier)
    {
        GameManager.instance.networkPlayer.OnChangeFuelPriceMultiplier(newMultiplier);
        Calculate(false);
    }

    public void OnChangeSodaPrice(float newMultiplier)
    {
        GameManager.instance.networkPlayer.OnChangeSodaPriceMultiplier(newMultiplier);
        Calculate(false);
    }

    public void OnChangeIceCreamPrice(float newMultiplier)
    {
        GameManager.instance.networkPlayer.OnChangeIceCreamMultiplier(newMultiplier);
        Calculate(false);
    }

    public void OnChangeSnackPrice(float newMultiplier)
    {
        GameManager.instance.networkPlayer.OnChangeSnackMultiplier(newMultiplier);
        Calculate(false);
    }

    public void OnChangeCarWashPrice(float newMultiplier)
    {
        GameManager.instance.networkPlayer.OnChangeCarWashMultiplier(newMultiplier);
        Calculate(false);
    }
    
    public void OnChangeWheelPumpPrice(float newMultiplier)
    {
        GameManager.instance.networkPlayer.OnChangeWheelPumpMultiplier(newMultiplier);
        Calculate(false);
    }
    
    public void OnChangeCigarettePrice(float newMultiplier)
    {
        GameManager.instance.networkPlayer.OnChangeCigaretteMultiplier(newMultiplier);
        Calculate(false);
    }
    
    public void OnChangeBeerPrice(float newMultiplier)
    {
        GameManager.instance.networkPlayer.OnChangeBeerMultiplier(newMultiplier);
        Calculate(false);
    }
    
    public void OnChangeSardinePrice(float newMultiplier)
    {
        GameManager.instance.networkPlayer.OnChangeSardineMultiplier(newMultiplier);
        Calculate(false);
    }
}
