/*
 * Declares a result type whose outcome is read through getStatus.
 */
namespace Com.Google.Android.Gms.Common.Api
{
   public interface Result
   {
      Status getStatus();
   }
}
