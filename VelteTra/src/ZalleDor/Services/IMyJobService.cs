/*
 * Declares an employee's job lists, saving and updating jobs, offline updates and images, QR code
 * links and installation monitoring. Status and update calls return the raw HttpResponseMessage,
 * while SaveJob and UpdateJobForQRCode complete with no result. The non-completed job list also
 * takes a device id.
 */
using ZalleDor.Models;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Threading.Tasks;

namespace ZalleDor.Services
{
    public interface IMyJobService
    {
        Task<ObservableCollection<MyJob>> GetJobByEmployeeId(long employeeId);
        Task<ObservableCollection<MyJob>> GetAcceptedJobByEmployeeId(long employeeId);
        Task<ObservableCollection<MyJob>> GetNonCompletedJobsByEmployeeID(long employeeId, string deviceId);
        Task SaveJob(MyJob item);
        Task<HttpResponseMessage> UpdateJobStatus(UpdateJobStatusModel item);
        Task<HttpResponseMessage> UpdateJob(MyJob item);
        Task<HttpResponseMessage> UpdateOfflineJob(MyJob item);
        Task<HttpResponseMessage> SaveOfflineJobImages(JobDTO item);
        Task<MyJob> GetJob(long jobID);    
        Task<MyJob> GetJobByID(long jobID);
        Task UpdateJobForQRCode(ObservableCollection<MyJobUpdate> item);
        Task<long> GetNumOfSUBIDExistByCustomerMobile(string CustomerPhone);
        Task<string> GetSTBTypeBySTBNumber(string stbNumber);
        /// <summary>
        /// Takes the job ids as one string rather than as a collection.
        /// </summary>
        Task<ObservableCollection<QRCodeScanInfo>> GetQRCodeByJobIDs(string jobIds);
        /// <summary>
        /// Each of the three flags may be null as well as true or false.
        /// </summary>
        Task<ObservableCollection<InstalltionMonitoring>> GetInstallationMonitoringData(long userID, bool? IsWaitingForInstalltion, bool? IsCurrentMonth, bool? IsThreeMonths);
    }
}
