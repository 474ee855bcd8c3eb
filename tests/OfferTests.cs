/*
 * Tests in-app offers through ProductManager. An offer string is a product id, a newline, then an
 * action with an optional amount. Each test resets, loads the scene and records every resource
 * change. GCStoreManager's PaidProducts and OwnedProducts decide whether purchase and restore
 * succeed.
 */
using System.Collections.Generic;
using Xunit;

public class OfferTests
{
    private const string GEM_OFFER = "CurrencyPremiumPackOne\nCurrencyPremium 100";
    private const string MAX_LIVES_OFFER = "MaxLivesOne\nMaxLives";

    /// <summary>
    /// Records the delta rather than the new amount, so each entry shows what the offer itself
    /// added and from which source.
    /// </summary>
    private readonly List<(PlayerResourceType, int, PlayerResourceSource)> m_changes = new List<(PlayerResourceType, int, PlayerResourceSource)>();

    public OfferTests()
    {
        Host.reset();
        Scene.load();
        PlayerResource.on_resource_changed_event += (type, amount, delta, source) => m_changes.Add((type, delta, source));
    }

    [Fact]
    public void a_paid_gem_offer_adds_its_gems_as_unsynced()
    {
        GCStoreManager.PaidProducts.Add("CurrencyPremiumPackOne");

        Assert.True(ProductManager.Instance.purchase(GEM_OFFER));
        Assert.Equal(new[] { (PlayerResourceType.CurrencyPremium, 100, PlayerResourceSource.IAP) }, m_changes);
        // Purchased gems are also counted under the unsynced-purchases save key.
        Assert.Equal(100, SaveSystem.get_int("BoACloudSaveManager::UnsyncedPurchasesCurrencyPremium"));
        Assert.True(ProductManager.Instance.HasPurchasedProductIAP);
        Assert.False(ProductManager.Instance.HasPurchasedMaxLivesIAP);
    }

    [Fact]
    public void a_paid_max_lives_offer_doubles_the_cap_and_fills_the_lives()
    {
        GCStoreManager.PaidProducts.Add("MaxLivesOne");
        // Three lives are spent first, so the test can show the purchase both raises the cap to 10
        // and refills lives to 10.
        PlayerResourceManager.Instance.add_amount(PlayerResourceType.Lives, -3, PlayerResourceSource.Store);

        Assert.True(ProductManager.Instance.purchase(MAX_LIVES_OFFER));
        Assert.Equal(10, PlayerResourceManager.Instance.get_amount_max(PlayerResourceType.Lives));
        Assert.Equal(10, PlayerResourceManager.Instance.get_amount(PlayerResourceType.Lives));
        Assert.True(ProductManager.Instance.HasPurchasedMaxLivesIAP);
    }

    [Fact]
    public void a_restored_max_lives_entitlement_unlocks_once()
    {
        int unlocks = 0;
        // This is a static event, and Host.reset clears static delegates, so only this test's
        // counter is subscribed.
        IAPOfferActionLivesMax.on_unlock_from_update_event += () => ++unlocks;
        GCStoreManager.OwnedProducts.Add("MaxLivesOne");

        Assert.True(ProductManager.Instance.restore(MAX_LIVES_OFFER));
        // Restoring a second time still returns true, but the unlock event must fire only once.
        Assert.True(ProductManager.Instance.restore(MAX_LIVES_OFFER));
        Assert.Equal(1, unlocks);
        Assert.Equal(10, PlayerResourceManager.Instance.get_amount_max(PlayerResourceType.Lives));
        Assert.True(ProductManager.Instance.HasPurchasedMaxLivesIAP);
    }

    [Fact]
    public void an_unpaid_or_invalid_offer_changes_nothing()
    {
        Assert.False(ProductManager.Instance.purchase(GEM_OFFER));
        Assert.False(ProductManager.Instance.restore(MAX_LIVES_OFFER));
        GCStoreManager.PaidProducts.Add("CurrencyPremiumPackOne");
        // Even a paid product is rejected when its amount is 0.
        Assert.False(ProductManager.Instance.purchase("CurrencyPremiumPackOne\nCurrencyPremium 0"));

        // None of the three failed calls may change any resource.
        Assert.Empty(m_changes);
        Assert.False(ProductManager.Instance.HasPurchasedProductIAP);
    }
}
