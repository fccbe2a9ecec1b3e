/*
 * Formats an int as credits, using the localized 'CultureInfo' culture when none is given.
 */
namespace PetHotel.Extensions
{
    public static class IntExtension
    {
        public static string ToCredits(this int i, string cultureString = null)
        {
            cultureString = cultureString ?? Localizer.Get("CultureInfo");
            return global::IntExtension.IntToStringCulture(i, cultureString);
        }
    }
}
