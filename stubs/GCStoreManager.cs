// Stand-in for the app store's billing: every purchase answers unpaid and every product not owned.
// Only a test's own call may add a product to PaidProducts or OwnedProducts; the example never does.
using System.Collections.Generic;

public static class GCStoreManager
{
    public static readonly HashSet<string> PaidProducts = new HashSet<string>();
    public static readonly HashSet<string> OwnedProducts = new HashSet<string>();

    /// <summary>
    /// True when the purchase was paid.
    /// </summary>
    public static bool purchase(string product_id)
    {
        return PaidProducts.Contains(product_id);
    }

    public static bool is_owned(string product_id)
    {
        return OwnedProducts.Contains(product_id);
    }
}
