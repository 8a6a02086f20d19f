/*
 * Loads the distributor's commission and incentive records through the commission service and
 * builds a four-month summary for display. Initialize passes the service call and
 * GetCommissionAndIncentive_Completed to the base-class helper InvokeAndReturnAsync. The
 * completion handler stores the raw records, then walks back month by month from the month before
 * the current one. For each month it collects the commission, incentive and LDP commission amounts
 * into one Commission row with a total, and publishes the rows through
 * ShowcommissionAndIncentives.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Android.App;
using ZalleDor.Components;
using ZalleDor.Models;
using ZalleDor.Services;
using VelteTra.Models;
using Prism.Navigation;
using Prism.Services;
using Prism.Unity;
using Xamarin.Forms.Internals;

namespace VelteTra.ViewModels
{
    /// <summary>
    /// Binds the distributor's commission history and a derived per-month summary to the commission
    /// page.
    /// </summary>
    public class CommissionPageViewModel : ViewModelBase
    {
        private ICommissionService _commissionService;

        private ObservableCollection<CommissionAndIncentive> _commissionandincentive;
        private Commission _commission;
        private ObservableCollection<Commission> _showcommissionandincentives;

        public CommissionPageViewModel(
              IPageDialogService pageDialogService,
              INavigationService navigationService,
              ICommissionService commissionService
            ) : base(pageDialogService, navigationService)
        {
            _commissionService = commissionService;
        }

        protected override async Task Initialize(NavigationParameters parameters)
        {
            // The distributor ID comes from User.CurrentUser, so a user must already be logged in
            // when this page is opened.
            await InvokeAndReturnAsync(() => _commissionService.GetCommissionAndIncentive(User.CurrentUser.DistributorID),
                GetCommissionAndIncentive_Completed);
        }

        public ObservableCollection<CommissionAndIncentive> CommissionAndIncentives
        {
            get => _commissionandincentive;
            set
            {
                _commissionandincentive = value;
                RaisePropertyChanged(nameof(CommissionAndIncentives));
            }
        }

        public Commission Commission
        {
            get => _commission;
            set
            {
                _commission = value;
                RaisePropertyChanged(nameof(Commission));
            }
        }

        public ObservableCollection<Commission> ShowcommissionAndIncentives
        {
            get => _showcommissionandincentives;
            set
            {
                _showcommissionandincentives = value;
                RaisePropertyChanged(nameof(ShowcommissionAndIncentives));
            }
        }

        private async Task GetCommissionAndIncentive_Completed(ObservableCollection<CommissionAndIncentive> commissionAndIncentives)
        {
            // The summary loop below reads this property, so it must be assigned before the rows
            // are built.
            CommissionAndIncentives = commissionAndIncentives.ToObservableCollection();

            ObservableCollection<Commission> _ShowcommissionAndIncentives = new ObservableCollection<Commission>();

            // Starts at the previous month, because the current month is not summarised; in
            // January, month 0 wraps to 12 of the previous year.
            int month = DateTime.Now.Month - 1;
            string year = DateTime.Now.Year.ToString();
            if (month < 1)
            {
                month = 12;
                year = (DateTime.Now.Year - 1).ToString();
            }

            // Builds exactly four rows, newest first. If the current date is in March 2024, the
            // rows are FEB-24, JAN-24, DEC-23 and NOV-23.
            for (int i = 1; i <= 4; i++)
            {
                Commission commission = new Commission();

                // The label is the month abbreviation plus the last two characters of year. "JAN-"
                // + '2' + '4' concatenates left to right into "JAN-24".
                if (month == 1)
                { commission.Month = "JAN-" + year[2] + year[3]; }
                else if (month == 2)
                { commission.Month = "FEB-" + year[2] + year[3]; }
                else if (month == 3)
                { commission.Month = "MAR-" + year[2] + year[3]; }
                else if (month == 4)
                { commission.Month = "APR-" + year[2] + year[3]; }
                else if (month == 5)
                { commission.Month = "MAY-" + year[2] + year[3]; }
                else if (month == 6)
                { commission.Month = "JUN-" + year[2] + year[3]; }
                else if (month == 7)
                { commission.Month = "JUL-" + year[2] + year[3]; }
                else if (month == 8)
                { commission.Month = "AUG-" + year[2] + year[3]; }
                else if (month == 9)
                { commission.Month = "SEP-" + year[2] + year[3]; }
                else if (month == 10)
                { commission.Month = "OCT-" + year[2] + year[3]; }
                else if (month == 11)
                { commission.Month = "NOV-" + year[2] + year[3]; }
                else if (month == 12)
                { commission.Month = "DEC-" + year[2] + year[3]; }

                commission.commission = 0;
                commission.incentive = 0;
                commission.ldpCommission = 0;
                commission.Total = 0;
                // The running total is kept in a separate long and written to Total only after
                // every record for this month has been seen.
                long total = 0;

                // A record counts toward this row only when its ForMonth month number equals
                // month; records with none of the three types are ignored.
                foreach (var item in CommissionAndIncentives)
                {
                    if (item.Type == CommissionAndIncentiveTypeEnum.Commission)
                    {
                        if (item.ForMonth.Month == month)
                        {
                            // The decimal-style Amount is cast to long, which drops any fractional
                            // part before it is added to the total.
                            commission.commission = (long)item.Amount;
                            total = total + commission.commission;
                        }
                    }
                    else if (item.Type == CommissionAndIncentiveTypeEnum.Incentive)
                    {
                        if (item.ForMonth.Month == month)
                        {
                            commission.incentive = (long)item.Amount;
                            total = total + commission.incentive;
                        }
                    }
                    else if (item.Type == CommissionAndIncentiveTypeEnum.LDPCommission)
                    {
                        if (item.ForMonth.Month == month)
                        {
                            commission.ldpCommission = (long)item.Amount;
                            total = total + commission.ldpCommission;
                        }
                    }
                }
                commission.Total = total;
                _ShowcommissionAndIncentives.Add(commission);

                // Steps back one month. On wrapping past January the year becomes the current year
                // minus one, which covers the four-month window.
                month = month - 1;
                if (month < 1)
                {
                    month = 12;
                    year = (DateTime.Now.Year - 1).ToString();
                }
            }

            // The finished list is assigned in one step, so the bound view receives a single
            // property-change notification.
            ShowcommissionAndIncentives = _ShowcommissionAndIncentives;
        }
    }
}
