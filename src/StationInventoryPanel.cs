/*
 * Each time it is enabled, the panel clears its old rows and fills the four total texts from
 * GameManager counters. It then clones itemObject once for every market item whose count is
 * positive.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StationInventoryPanel : MonoBehaviour
{
    public Text totalOrderedItemsText;
    public Text totalSelledItemsText;
    public Text totalEarnText;
    public Text totalProfitText;
    public Transform content;
    public GameObject itemObject;

    /// <summary>
    /// Destroys every child of content except the itemObject template, which is kept for cloning.
    /// </summary>
    public void Clear()
    {
        List<GameObject> list = new List<GameObject>();
        for (int i = 0; i < content.childCount; i++)
        {
            if (content.GetChild(i).gameObject != itemObject)
            {
                list.Add(content.GetChild(i).gameObject);
            }
        }
        foreach (GameObject child in list)
        {
            Destroy(child);
        }
    }

    /// <summary>
    /// Rows are rebuilt on every enable, so the counts shown are those at the moment the panel
    /// opens.
    /// </summary>
    void OnEnable()
    {
        // Destroy is deferred to the end of the frame, so the old rows are removed in the same
        // frame the new ones are added, without touching the new rows.
        Clear();
        totalOrderedItemsText.text = GameManager.instance.totelOrderAmount.ToString();
        totalSelledItemsText.text = GameManager.instance.totalSellAmount.ToString();
        totalEarnText.text = GameManager.instance.totalEarnAmount + "$";
        totalProfitText.text = GameManager.instance.totalProfitAmount + "$";
        // Items with a zero count get no row. The rows that remain always appear in the fixed
        // order ice cream, snack, soda, beer, cigarette, sardine.
        if (GameManager.instance.inMarketIceCreamCount > 0)
        {
            GameObject newObj = Instantiate(itemObject, content);
            newObj.GetComponentInChildren<Text>().text = "Ice Cream x" + GameManager.instance.inMarketIceCreamCount;
            // Each clone enables its Text and Image and is activated.
            newObj.GetComponentInChildren<Text>().enabled = true;
            newObj.GetComponent<Image>().enabled = true;
            newObj.SetActive(true);
        }
        if (GameManager.instance.inMarketSnackCount > 0)
        {
            GameObject newObj = Instantiate(itemObject, content);
            newObj.GetComponentInChildren<Text>().text = "Snack x" + GameManager.instance.inMarketSnackCount;
            newObj.GetComponentInChildren<Text>().enabled = true;
            newObj.GetComponent<Image>().enabled = true;
            newObj.SetActive(true);
        }
        if (GameManager.instance.inMarketSodaCount > 0)
        {
            GameObject newObj = Instantiate(itemObject, content);
            newObj.GetComponentInChildren<Text>().text = "Soda x" + GameManager.instance.inMarketSodaCount;
            newObj.GetComponentInChildren<Text>().enabled = true;
            newObj.GetComponent<Image>().enabled = true;
            newObj.SetActive(true);
        }
        if (GameManager.instance.inMarketBeerCount > 0)
        {
            GameObject newObj = Instantiate(itemObject, content);
            newObj.GetComponentInChildren<Text>().text = "Beer x" + GameManager.instance.inMarketBeerCount;
            newObj.GetComponentInChildren<Text>().enabled = true;
            newObj.GetComponent<Image>().enabled = true;
            newObj.SetActive(true);
        }
        if (GameManager.instance.inMarketCigaretteCount > 0)
        {
            GameObject newObj = Instantiate(itemObject, content);
            newObj.GetComponentInChildren<Text>().text = "Cigarette x" + GameManager.instance.inMarketCigaretteCount;
            newObj.GetComponentInChildren<Text>().enabled = true;
            newObj.GetComponent<Image>().enabled = true;
            newObj.SetActive(true);
        }
        if (GameManager.instance.inMarketSardineCount > 0)
        {
            GameObject newObj = Instantiate(itemObject, content);
            newObj.GetComponentInChildren<Text>().text = "Sardine x" + GameManager.instance.inMarketSardineCount;
            newObj.GetComponentInChildren<Text>().enabled = true;
            newObj.GetComponent<Image>().enabled = true;
            newObj.SetActive(true);
        }
    }
}
