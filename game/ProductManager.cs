using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Buys and restores offers through the store. An offer is in the text form the tunables use: the
/// store's product id on the first line, then one "ActionName value" line per action, as in
/// ABVariables.STARTER_PACK_CONTENTS.
/// </summary>
public class ProductManager : MonoBehaviourSingleton<ProductManager>
{
    private const string HAS_PURCHASED_IAP_SAVE_KEY = "ProductManager::HasPurchasedIAP";
    private const string HAS_PURCHASED_MAX_LIVES_IAP_SAVE_KEY = "ProductManager::HasPurchasedMaxLivesIAP";

    public bool HasPurchasedProductIAP {
        get { return SaveSystem.get_bool(HAS_PURCHASED_IAP_SAVE_KEY); }
    }

    public bool HasPurchasedMaxLivesIAP {
        get { return SaveSystem.get_bool(HAS_PURCHASED_MAX_LIVES_IAP_SAVE_KEY); }
    }

    /// <summary>
    /// Returns true when the store was paid and every action unlocked. An offer with an action
    /// that can't be made asks the store nothing.
    /// </summary>
    public bool purchase(string offer)
    {
        string product_id;
        List<IAPOfferAction> actions = create_actions(offer, out product_id);
        if (actions == null) {
            return false;
        }

        if (!GCStoreManager.purchase(product_id)) {
            Debug.LogWarning("The purchase of " + product_id + " was not paid");
            return false;
        }

        actions.ForEach(x => x.unlock_from_purchase());
        set_purchased(product_id);
        return true;
    }

    /// <summary>
    /// Unlocks again the entitlements of an offer the store says is owned; true when one did.
    /// </summary>
    public bool restore(string offer)
    {
        string product_id;
        List<IAPOfferAction> actions = create_actions(offer, out product_id);
        if (actions == null || !GCStoreManager.is_owned(product_id)) {
            return false;
        }

        bool unlocked = false;
        foreach (IAPOfferActionEntitlement entitlement in actions.OfType<IAPOfferActionEntitlement>()) {
            unlocked |= entitlement.unlock_from_update();
        }

        if (unlocked) {
            set_purchased(product_id);
        }
        return unlocked;
    }

    private void set_purchased(string product_id)
    {
        SaveSystem.set_bool(HAS_PURCHASED_IAP_SAVE_KEY, true);
        if (product_id == ABVariables.LIVES_MAX_IAP_VARIANT.Value) {
            SaveSystem.set_bool(HAS_PURCHASED_MAX_LIVES_IAP_SAVE_KEY, true);
        }
    }

    private static List<IAPOfferAction> create_actions(string offer, out string product_id)
    {
        string[] lines = offer.Split('\n');
        product_id = lines[0].Trim();

        List<IAPOfferAction> actions = new List<IAPOfferAction>();
        for (int i = 1; i < lines.Length; ++i) {
            string[] words = lines[i].Trim().Split(new char[] { ' ' }, 2);
            IAPOfferAction action = IAPOfferAction.create(words[0], words.Length > 1 ? words[1] : string.Empty);
            if (action == null) {
                return null;
            }
            actions.Add(action);
        }
        return actions;
    }
}
