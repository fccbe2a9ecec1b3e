/*
 * Billing support status: Unknow, Pending, Yes, or No.
 */
namespace elbeRo.IAP
{
    public enum BillingSupport
    {
        Unknow,
        Pending,
        Yes,
        No
    }
}
