/*
 * Offer action that grants a fixed amount of premium currency on purchase and reports that amount
 * as its consumable count.
 */
using UnityEngine;

[IAPOfferActionName("CurrencyPremium")]
public class IAPOfferActionCurrencyPremium : IAPOfferActionConsumable
{
    public IAPOfferActionCurrencyPremium() { }
    public override bool initialize(string val)
    {
        int amount = 0;
        // Accepts only a positive integer; otherwise it warns, returns false and leaves m_amount
        // unchanged.
        if (int.TryParse(val, out amount) == false || amount <= 0) {
            Debug.LogWarning(name + " was given an invalid value: " + val);
            return false;
        }

        m_amount = amount;
        return true;
    }

    public override void unlock_from_purchase()
    {
        if (m_amount <= 0) {
            return;
        }

        PlayerResourceManager.Instance.add_amount(PlayerResourceType.CurrencyPremium, m_amount, PlayerResourceSource.IAP);
    }

    public override int get_num_consumables()
    {
        return m_amount;
    }

#region SERIALIZED_DATA
    [SerializeField] private int m_amount = 0;
#endregion
}
