/*
 * Sends purchase and restore requests to Store, showing a loader while the store is asked and
 * hiding it when its callback runs. Each product the store reports as paid or restored goes to
 * Grant, which maps the product id to a stored flag or an unlocked discipline and then refreshes
 * the menu. The singleton stays across scene loads.
 */
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// In-app purchases: remove ads, unlock all disciplines, unlock one discipline, restore. The store
/// answers each request; only a paid answer changes what the game reads ("AdsRemoved",
/// "AllUnlocked", Prefs.UnlockDiscipline), and the open panels are refreshed.
/// </summary>
public class IAPController : MonoBehaviour
{
    public static IAPController Instance;

    public const string PRODUCT_REMOVE_ADS = "remove_ads";
    public const string PRODUCT_UNLOCK_ALL = "unlock_all";
    /// <summary>
    /// Prefix for per-discipline products; the rest of the id is the Discipline name, e.g.
    /// "unlock_Hurdles".
    /// </summary>
    public const string PRODUCT_UNLOCK_DISCIPLINE = "unlock_";

    public string removeAdsPrice = "$1.99";
    public string unlockAllPrice = "$3.99";
    public string unlockDisciplinePrice = "$0.99";

    private void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void BuyRemoveAds()
    {
        Buy(PRODUCT_REMOVE_ADS);
    }

    public void BuyUnlockAll()
    {
        Buy(PRODUCT_UNLOCK_ALL);
    }

    public void BuyDiscipline(Discipline discipline)
    {
        // Concatenating an enum uses the value's name, so Discipline.Hurdles gives
        // "unlock_Hurdles", which Grant parses back.
        Buy(PRODUCT_UNLOCK_DISCIPLINE + discipline);
    }

    public void RestorePurchases()
    {
        ShowLoader();
        // Each restored product is granted in turn, so the panels are refreshed once per product.
        Store.RestorePurchases(products =>
        {
            HideLoader();
            foreach (string product in products)
            {
                Grant(product);
            }
        });
    }

    private void Buy(string product)
    {
        ShowLoader();
        Store.Purchase(product, paid =>
        {
            HideLoader();
            // An unpaid answer only hides the loader and changes nothing.
            if (paid)
            {
                Grant(product);
            }
        });
    }

    private void Grant(string product)
    {
        // Exact matches are tested before the prefix because "unlock_all" also starts with
        // "unlock_".
        if (product == PRODUCT_REMOVE_ADS)
        {
            Prefs.SetBool("AdsRemoved", true);
        }
        else if (product == PRODUCT_UNLOCK_ALL)
        {
            Prefs.SetBool("AllUnlocked", true);
        }
        else if (product.StartsWith(PRODUCT_UNLOCK_DISCIPLINE))
        {
            // The suffix must be a Discipline name spelled exactly as in the enum, since this
            // Enum.Parse overload is case-sensitive.
            Prefs.UnlockDiscipline((Discipline)System.Enum.Parse(typeof(Discipline), product.Substring(PRODUCT_UNLOCK_DISCIPLINE.Length)));
        }
        RefreshPanels();
    }

    /// <summary>
    /// The menu's panels show the new state at once; its popups for bought items close.
    /// </summary>
    private void RefreshPanels()
    {
        // Outside the menu scene there is nothing to refresh; the prefs already hold the change.
        if (UIMainMenu.Instance == null)
        {
            return;
        }
        UIPanelSelectDiscipline panel = UIMainMenu.Instance.panelSelectDiscipline;
        panel.SetUnlockAllButton();
        panel.ShowSelectedDiscipline();
        panel.ButtonCloseUnlockAll();
        panel.ButtonCloseUnlockDiscipline();
        if (UIMainMenu.Instance.optionsPopUp.gameObject.activeSelf)
        {
            // SendMessage calls CheckRemoveAds by name on the popup's components, so that method's
            // name must not change.
            UIMainMenu.Instance.optionsPopUp.SendMessage("CheckRemoveAds");
            UIMainMenu.Instance.optionsPopUp.ButtonCloseRemoveAds();
        }
    }

    private void ShowLoader()
    {
        if (IAPLoaderController.Instance != null)
        {
            IAPLoaderController.Instance.ShowLoader();
        }
    }

    private void HideLoader()
    {
        if (IAPLoaderController.Instance != null)
        {
            IAPLoaderController.Instance.HideLoader();
        }
    }
}
