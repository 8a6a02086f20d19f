using System.Threading.Tasks;
using Android.Content;
using ZalleDor.Services;

namespace VelteTra.Components
{
    /// <summary>
    /// Compares the installed app's version code with the latest one the server names for the
    /// retailer app.
    /// </summary>
    public class UpdateChecker
    {
        /// <summary>
        /// The server keeps a version code per app type: 1 DSR, 2 Retailer (this app), 3 ASK, 4 WFMS.
        /// </summary>
        public const int RetailerAppType = 2;

        private readonly Context _context;
        private readonly IUserService _userService = new UserService();

        public UpdateChecker(Context context)
        {
            _context = context;
        }

        private int InstalledVersionCode => _context.PackageManager.GetPackageInfo(_context.PackageName, 0).VersionCode;

        /// <summary>
        /// True when the installed build is above the server's current version: a build the server
        /// does not know, which does not match the current version.
        /// </summary>
        public async Task<bool> CheckForLatestAppWork()
        {
            return InstalledVersionCode > await _userService.GetLatestAppVersionCode(RetailerAppType);
        }

        /// <summary>
        /// True when the server names a newer version than the installed one.
        /// </summary>
        public async Task<bool> CheckForUpdatesAsync()
        {
            return await _userService.GetLatestAppVersionCode(RetailerAppType) > InstalledVersionCode;
        }
    }
}
