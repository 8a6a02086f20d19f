/*
 * Declares finding an employee's dealer store id and fetching login, main-page and promotion
 * banners as lists of byte arrays.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZalleDor.Services
{
    public interface IEmployeeService
    {
        Task<long> GetDealerStoreIdByEmployeeId(long employeeId);
        Task<List<byte[]>> GetLogInPageBanner();
        Task<List<byte[]>> GetMainPageBanner();
        Task<List<byte[]>> GetPromotionBannerImage();
    }
}
