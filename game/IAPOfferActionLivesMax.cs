/// <summary>
/// Offer entitlement that doubles the lives maximum from ABVariables and adds that many lives. A
/// purchase applies it directly. On update it is skipped if ProductManager already reports the
/// purchase; otherwise it is applied only if the current maximum is lower, and then
/// on_unlock_from_update_event is raised. The description reads, for a base of 5, "From 5 to 10".
/// </summary>
[IAPOfferActionName("MaxLives")]
public class IAPOfferActionLivesMax : IAPOfferActionEntitlement
{
    public static event System.Action on_unlock_from_update_event = null;

    public IAPOfferActionLivesMax() {}
    public override bool initialize(string val)
    {
        return true;
    }

    public override void unlock_from_purchase()
    {
        int max = ABVariables.PLAYER_RESOURCE_LIVES_MAX.Value * 2;
        PlayerResourceManager.Instance.set_amount_max(PlayerResourceType.Lives, max, PlayerResourceSource.IAP);
        PlayerResourceManager.Instance.add_amount(PlayerResourceType.Lives, max, PlayerResourceSource.IAP);
    }

    public override bool unlock_from_update()
    {
        // Returns without changes or raising the event when the purchase is already recorded.
        if (ProductManager.Instance.HasPurchasedMaxLivesIAP) {
            return true;
        }

        int max = ABVariables.PLAYER_RESOURCE_LIVES_MAX.Value * 2;
        if (PlayerResourceManager.Instance.get_amount_max(PlayerResourceType.Lives) < max) {
            PlayerResourceManager.Instance.set_amount_max(PlayerResourceType.Lives, max, PlayerResourceSource.IAPEntitlement);
            PlayerResourceManager.Instance.add_amount(PlayerResourceType.Lives, max, PlayerResourceSource.IAPEntitlement);
        }

        if (on_unlock_from_update_event != null) {
            on_unlock_from_update_event();
        }

        return true;
    }

    public override string get_entitlement_description()
    {
        return string.Format("Double Your Max Lives From {0} to {1}!", ABVariables.PLAYER_RESOURCE_LIVES_MAX.Value, ABVariables.PLAYER_RESOURCE_LIVES_MAX.Value * 2);
    }

    protected override bool is_entitlement_unlocked()
    {
        return ProductManager.Instance.HasPurchasedMaxLivesIAP;
    }
}
