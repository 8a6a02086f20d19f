/*
 * Fetches push notifications for the current distributor and turns them into list items for
 * display. Each item is copied into a new PushNotification, given a background colour by its read
 * state, and given a short description of at most 30 characters. The new list is then published
 * through Notifications.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using ZalleDor.Services;
using Prism.Navigation;
using Prism.Services;
using ZalleDor.Models;
using Xamarin.Forms.Internals;
using ZalleDor.Components;

namespace VelteTra.ViewModels
{
    class NotificationPageViewModel : ViewModelBase
    {
        IBusinessPartnerServcice _businessPartnerService;

        ObservableCollection<PushNotification> _notification;



        public NotificationPageViewModel(IBusinessPartnerServcice businessPartnerService, IPageDialogService pageDialogService, INavigationService navigationService) : base(pageDialogService, navigationService)
        {
            _businessPartnerService = businessPartnerService;
        }

        /// <summary>
        /// Uses the distributor ID of the logged-in user, so User.CurrentUser must be set before
        /// this page loads.
        /// </summary>
        protected override async Task Initialize(NavigationParameters parameters)
        {
            await InvokeAndReturnAsync(() => _businessPartnerService.GetNotificationForMobile(User.CurrentUser.DistributorID), GetData_Completed);
        }

        public ObservableCollection<PushNotification> Notifications
        {
            get => _notification;
            set
            {
                _notification = value;
                RaisePropertyChanged(nameof(Notifications));
            }
        }

        private async Task GetData_Completed(ObservableCollection<PushNotification> notifications)
        {
            ObservableCollection<PushNotification> _pushNotification = new ObservableCollection<PushNotification>();
            foreach (var item in notifications)
            {
                {
                    PushNotification _notification = new PushNotification();
                    _notification.NotificationId = item.NotificationId;
                    _notification.Code = item.Code;
                    _notification.NotificationDes = item.NotificationDes;
                    _notification.CreatedBy = item.CreatedBy;
                    _notification.CreatedDate = item.CreatedDate;
                    _notification.ModifiedBy = item.ModifiedBy;
                    _notification.ModifiedDate = item.ModifiedDate;
                    _notification.isRead = item.isRead;
                    // Read items get a white background and unread items get aqua, so unread ones
                    // stand out in the list.
                    if (item.isRead == true)
                    {
                        _notification.ListColor = Xamarin.Forms.Color.White;
                    }
                    else
                    {
                        _notification.ListColor = Xamarin.Forms.Color.Aqua;
                    }


                    // NotificationDes has ToString called on it, so a null description throws
                    // here.
                    string _des = item.NotificationDes.ToString();
                    string _result = string.Empty;
                    string _adds = "....";
                    int flag = 0;

                    // Copies up to the first 30 characters. A 45-character text becomes its first
                    // 30 characters plus "....", while a text of exactly 30 characters stays
                    // unchanged with no suffix.
                    for (int i=0;i<_des.Length;i++)
                    {
                        if(i>=30)
                        {
                            flag = 1;
                            break;
                        }
                        _result = _result + _des[i].ToString();
                    }
                    if(flag==1)
                    {
                        _result = _result + _adds;
                    }

                    _notification.ShortDescription = _result;
                    _pushNotification.Add(_notification);
                }

            }
            // Assigning the whole collection at once raises a single change notification for the
            // bound list.
            Notifications = _pushNotification;
        }
    }
}
