// Stand-ins for Plugin.FirebasePushNotification and ZXing.Net.Mobile.Forms (not served here; the
// device has no push service and no camera): their Init calls, which only let the head start.
namespace Plugin.FirebasePushNotification
{
    public static class FirebasePushNotificationManager
    {
        public static void Initialize(Android.Content.Context context, bool resetToken)
        {
        }
    }
}

namespace ZXing.Net.Mobile.Forms.Android
{
    public static class Platform
    {
        public static void Init()
        {
        }
    }
}
