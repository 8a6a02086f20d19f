/*
 * When a notification in the list is tapped, this page shows its description in an alert and
 * replaces the list entry with a copy coloured white. It then reports the notification as read for
 * the current user's distributor through the business partner service. The view model is not
 * created here: it is taken from the binding context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalleDor.Models;
using ZalleDor.Services;
using VelteTra.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace VelteTra.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotificationPage : ContentPage
    {
        private IBusinessPartnerServcice _businessPartnerService;
        private NotificationPageViewModel _notificationPageViewModel;

        public NotificationPage(IBusinessPartnerServcice businessPartnerService)
        {
            InitializeComponent();
            _businessPartnerService = businessPartnerService;
            // This reads the binding context after InitializeComponent, which sets it from the
            // XAML; the cast gives null if it is not a NotificationPageViewModel.
            _notificationPageViewModel = BindingContext as NotificationPageViewModel;
        }

        private async void Item_Selected(object sender, SelectedItemChangedEventArgs e)
        {
            PushNotification note = e.SelectedItem as PushNotification;
            // The alert is not awaited, so the handler goes on while the alert is open.
            Application.Current.MainPage.DisplayAlert("Notification", note.NotificationDes??"", "ok");
            // A new object with every field copied and ListColor set to white takes the old item's
            // place; isRead keeps its old value.
            PushNotification noteReplace = new PushNotification();
            noteReplace.NotificationId = note.NotificationId;
            noteReplace.Code = note.Code;
            noteReplace.ShortDescription = note.ShortDescription;
            noteReplace.NotificationDes = note.NotificationDes;
            noteReplace.CreatedBy = note.CreatedBy;
            noteReplace.CreatedDate = note.CreatedDate;
            noteReplace.ModifiedBy = note.ModifiedBy;
            noteReplace.ModifiedDate = note.ModifiedDate;
            noteReplace.isRead = note.isRead;
            noteReplace.ListColor = Color.White;
            PushNotification getNote = _notificationPageViewModel.Notifications.FirstOrDefault(n => n.NotificationId == note.NotificationId);
            if (getNote!=null)
            {
                // The index is taken before Remove, so Insert puts the copy back in the same
                // place: an item at index 2 is removed and its copy is inserted at 2.
                int index = _notificationPageViewModel.Notifications.IndexOf(getNote);
                _notificationPageViewModel.Notifications.Remove(getNote);
                _notificationPageViewModel.Notifications.Insert(index, noteReplace);
                // The read status is sent only when the note is still in the list; a failure is
                // shown, not thrown out of this handler.
                try
                {
                    await _businessPartnerService.ChangePushNotificationReadStatus(User.CurrentUser.DistributorID, noteReplace.NotificationId);
                }
                catch (Exception ex)
                {
                    await DisplayAlert("Error", ex.GetBaseException().Message, "Ok");
                }
            }            
        }
    }
}
