/*
 * Lists thanas for a district by formatting the district ID into a get-thanas path.
 */
using ZalleDor.Models;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace ZalleDor.Services
{
    class ThanaService : BaseService, IThanaService
    {
        public ThanaService()
        {
            _baseUrl = "http://203.0.113.10/partner/api/thana/";
        }

        public async Task<ObservableCollection<Thana>> GetThanaByDistrict(long? districtID)
        {
            // A null districtID formats as empty, giving get-thanas/.
            return await Get<ObservableCollection<Thana>>(string.Format("get-thanas/{0}", districtID));
        }
    }
}
