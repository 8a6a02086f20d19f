/*
 * Fetches a user's menu from the server by formatting the user ID into a MobileMenu path for the
 * inherited Get.
 */
using ZalleDor.Components;
using ZalleDor.Models;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace ZalleDor.Services
{
    public class MenuService : BaseService, IMenuService
    {
        public MenuService()
        {
            _baseUrl = "http://203.0.113.10/partner/api/User/";
        }
        public async Task<ObservableCollection<MenuItem>> Get(long UserID)
        {
            return await Get<ObservableCollection<MenuItem>>(string.Format("MobileMenu/{0}", UserID));
        }
    }
}
