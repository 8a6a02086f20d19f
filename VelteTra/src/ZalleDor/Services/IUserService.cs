/*
 * Declares user account operations: sign-in, password handling, logout, device registration,
 * location reporting and app version checks. Six of the eight members return tasks, but both save
 * methods return void, so callers cannot await them.
 */
using ZalleDor.Models;
using ZalleDor.Services;
using Newtonsoft.Json;
using System.Net.Http;
using System.Threading.Tasks;
using System.Net.Http.Headers;
using VelteTra.ViewModels;
using ZalleDor;
using VelteTra.Models;
using Xamarin.Forms;
using ZalleDor.ViewModels;

namespace ZalleDor.Services
{
    public interface IUserService
    {
        Task<bool> Login(string UserName, string Password);
        Task<bool> ResetUserPassword(string password, string lastPasswords, long id);
        Task<long> LogOutUser(long id);
        Task<DeviceIdInfo> GetDeviceIdInfo(string loginId);
        void SaveDeviceIdInfo(long employeeId, string deviceId);
        /// <summary>
        /// DayStart comes from the VelteTra namespace, not ZalleDor.
        /// </summary>
        void SaveLongitudeAndLatitude(VelteTra.DayStart dayStart);
        Task<int> GetLatestAppVersionCode(int appType);
        Task<bool> GetChangePasswordStatus(string UserName);
    }

}
