/*
 * Declares fetching the menu items for one user id.
 */
using ZalleDor.Models;
using System.Threading.Tasks;
using System.Collections.ObjectModel;

namespace ZalleDor.Services
{
    public interface IMenuService
    {
        Task<ObservableCollection<MenuItem>> Get(long UserID);
    }
}
