/*
 * Holds purchase package data: PurchaseManager keeps the very list passed to its constructor, not
 * a copy, so later changes by the caller show through, and each package carries a store product
 * id.
 */
using System.Collections.Generic;

namespace Engine
{
    public class PurchaseManager
    {
        public List<PurchasePackage> Packages { get; private set; }

        public PurchaseManager(List<PurchasePackage> packages)
        {
            Packages = packages;
        }
    }

    public class PurchasePackage
    {
        /// <summary>
        /// The store's product id
        /// </summary>
        public string Id { get; protected set; }
    }

    public class LegacyPurchasePackage : PurchasePackage
    {
        public float BaseCredits { get; private set; }
        public float Credits { get; private set; }
        public float PercentMore { get; private set; }
        public float PriceInCents { get; private set; }
        public int Order { get; private set; }
        public float SalePercent { get; private set; }
        public int SaleCredits { get; private set; }

        /// <summary>
        /// Every value is stored as passed and none is derived from another: Credits is not
        /// computed from BaseCredits and PercentMore here, and nothing checks that they agree.
        /// </summary>
        public LegacyPurchasePackage(string id, float baseCredits, float credits, float percentMore, float priceInCents, int order, float salePercent, int saleCredits)
        {
            Id = id;
            BaseCredits = baseCredits;
            Credits = credits;
            PercentMore = percentMore;
            PriceInCents = priceInCents;
            Order = order;
            SalePercent = salePercent;
            SaleCredits = saleCredits;
        }
    }

    public class Sale
    {
    }
}
