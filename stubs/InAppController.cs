// Stand-in for the in-app billing service, which is not rebuilt: it always answers unpaid, so a
// purchase opens nothing and removes nothing.
using UnityEngine;

public class InAppController {
    public static readonly InAppController Instance = new InAppController();

    public void BuyInAppProduct(int productId) {
        Debug.Log("Purchase of product " + productId + " did not go through: unpaid.");
    }
}
