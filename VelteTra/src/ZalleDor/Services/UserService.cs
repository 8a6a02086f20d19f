/*
 * Sends the user account, device and day-start requests through BaseService's Get and SaveAsync,
 * each as a path string that carries its arguments. Login also replaces the shared
 * User.CurrentUser with whatever the server returned.
 */
using ZalleDor.Models;
using System;
using System.Threading.Tasks;
using VelteTra;
using VelteTra.Models;

namespace ZalleDor.Services
{
    public class UserService : BaseService, IUserService
    {
        public UserService()
        {
            _baseUrl = "http://203.0.113.10/partner/api/User/";
        }

        public async Task<bool> Login(string UserName, string Password)
        {
            // Null names or passwords become empty strings, and escaping keeps a slash in either
            // from adding path segments.
            var user = await Get<User>("Login/" + Uri.EscapeDataString(UserName ?? string.Empty) + "/" + Uri.EscapeDataString(Password ?? string.Empty));
            // A null reply becomes an empty, logged-out user here, so a refused login also clears
            // any earlier user.
            User.SetCurrentUser(user);
            // True only when a user came back, even one without a token.
            return await Task.FromResult(user != null);
        }
        public async Task<bool> ResetUserPassword(string password, string lastPasswords, long id)
        {
            // Both passwords are escaped so they stay single path segments.
            return await Get<bool>(string.Format("reset-user-password/{0}/{1}/{2}", Uri.EscapeDataString(password), Uri.EscapeDataString(lastPasswords), id));
        }

        public async Task<long> LogOutUser(long id)
        {
            return await Get<long>(string.Format("logout/{0}", id));
        }

        public async Task<DeviceIdInfo> GetDeviceIdInfo(string loginId)
        {
            return await Get<DeviceIdInfo>("GetDeviceIdInfo/" + loginId);
        }

        public async void SaveDeviceIdInfo(long employeeId, string deviceId)
        {
            await SaveAsync(string.Format("SaveDeviceIdInfo/{0}/{1}",employeeId,deviceId), 0);
        }

        public async void SaveLongitudeAndLatitude(DayStart dayStart)
        {
            await SaveAsync("SaveLongitudeAndLatitude", dayStart);
        }

        public async Task<int> GetLatestAppVersionCode(int appType)
        {
            return await Get<int>(string.Format("GetLatestAppVersionCode/{0}", appType));
        }

        public async Task<bool> GetChangePasswordStatus(string userName)
        {
            return await Get<bool>(string.Format("GetChangePasswordStatus/{0}", Uri.EscapeDataString(userName)));
        }
    }
}
