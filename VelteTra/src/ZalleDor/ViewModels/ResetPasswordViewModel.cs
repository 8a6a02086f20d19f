/*
 * Backs the password-change page: the ResetPassword command validates the three trimmed entries,
 * calls the user service, and IsValidated reports the outcome. On success the current user is
 * cleared and the app navigates to the login page, so the user must log in with the new password.
 * On failure only an error alert is shown.
 */
using ZalleDor.Components;
using ZalleDor.Models;
using ZalleDor.Services;
using VelteTra.Components;
using VelteTra.ViewModels;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using System;
using System.Threading.Tasks;

namespace ZalleDor.ViewModels
{
    internal class ResetPasswordViewModel : ViewModelBase
    {
        #region Private Variable
        private IUserService _userService;

        #endregion
        public ResetPasswordViewModel(IPageDialogService pageDialogService, INavigationService navigationService, IUserService usrService) : base(pageDialogService, navigationService)

        {
           _userService = usrService;
        }
        #region Commands & Parameters

        /// <summary>
        /// A new command is created each time this property is read; it runs ChangePassword.
        /// </summary>
        public DelegateCommand ResetPassword => new DelegateCommand(async () => await ChangePassword());


        #endregion

        #region Fields
        private string oldPassword;
        private string password;
        private string passwordRenter;
        #endregion
        #region Properties
        public string OldPassword
        {
            get => oldPassword;
            set
            {
                // The setters trim their input, so an entry of only whitespace becomes empty and
                // fails the fill-up check. Assigning null throws here.
                SetProperty(ref oldPassword, value.Trim());
            }
        }

        public string Password
        {
            get => password;
            set
            {
                SetProperty(ref password, value.Trim());
            }
        }

        public string PasswordRenter
        {
            get => passwordRenter;
            set
            {
                SetProperty(ref passwordRenter, value.Trim());
            }
        }
        #endregion

        #region Methods
        protected override async Task Initialize(NavigationParameters parameters)
        {
        }
        private async Task ChangePassword()
        {

            // The checks run in order: an empty field stops the change first, then a mismatch
            // does. For example, a new password "abc" and a re-entry "abc " both trim to "abc" and
            // match.
            if (string.IsNullOrEmpty(oldPassword) || string.IsNullOrEmpty(password) || string.IsNullOrEmpty(passwordRenter))
            {
                await _pageDialogService.DisplayAlertAsync("Info", "Please fill up all the fields", "Ok");
                return;
            }
            else if (Password != passwordRenter)
            {
                await _pageDialogService.DisplayAlertAsync("Info", "Password dont match", "Ok");
                return;
            }

            BusyStatus = "Changing password";

            // The arguments go in the order new password, old password, user PKID. IsValidated is
            // passed as the completion callback that receives the bool result.
            await InvokeAndReturnAsync(() => _userService.ResetUserPassword(Password, oldPassword, User.CurrentUser.PKID), IsValidated);
        }

        #region CallBack
        private async Task IsValidated(bool valid)
        {
            if (valid)
            {
                await  _pageDialogService.DisplayAlertAsync("Info", "Please Log-in with Your New Password", "Ok");
                User.ResetCurrentUser();
                await NavigateToUriAsync("LogInPage",true);
            }
                
            else
                await _pageDialogService.DisplayAlertAsync("Error", "Password Is Not Changed", "Ok");
        }
        #endregion
        #endregion



    }
}
