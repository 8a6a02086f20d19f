/*
 * Provides a Prism view-model base that tracks a busy flag and status text, wraps asynchronous
 * work so that failures become alert dialogs, and runs a subclass's Initialize when its page is
 * navigated to. Every Invoke helper sets IsBusy, runs its delegate, runs the optional success
 * callback and then clears IsBusy. On failure it routes the exception to a handler that clears
 * IsBusy, optionally shows an alert and passes the innermost exception to the error callback. The
 * navigation helpers and the URI command all go through InvokeAsync, so navigation failures are
 * reported the same way.
 */
using ZalleDor.Components;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;
using System;
using System.ComponentModel;
using System.Threading.Tasks;

namespace VelteTra.ViewModels
{
    public abstract class ViewModelBase : BindableBase, INavigationAware
    {
        protected readonly INavigationService NavigationService;
        protected readonly IPageDialogService _pageDialogService;
        private bool _isBusy;
        private string busyStatus;
        private string backButtonPromptMessage;
        /// <summary>
        /// Read by BackButtonPrompt; leaving it null means no prompt is requested.
        /// </summary>
        public Func<bool> BackButtonPromptLogic;
        private string dayStartText;
        private bool isRootPage;
        /// <summary>
        /// Awaited by OnNavigatedTo with the incoming parameters; any exception thrown here leads
        /// to a generic alert followed by navigating back.
        /// </summary>
        protected abstract Task Initialize(NavigationParameters parameters);
        private string busyIndigatorBackGroundColor = "Transparent";

        public ViewModelBase(IPageDialogService pageDialogService, INavigationService navigationService)
        {
            // Null services are rejected up front, so every later call on these fields can rely on
            // a value.
            _pageDialogService = pageDialogService ?? throw new ArgumentNullException(nameof(pageDialogService));
            NavigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));
            this.BackButtonPromptMessage = "Back button was pressed but there are some unsaved changes. Sure you want to navigate back ?";
        }

        public bool IsBusy
        {
            get => _isBusy;
            set
            {
                // OnIsBusyChanged runs on every assignment, even when the value is unchanged, so
                // IsEnabled is re-raised each time IsBusy is set.
                SetProperty(ref _isBusy, value);
                OnIsBusyChanged();
            }
        }

        /// <summary>
        /// This is the inverse of the busy flag. It has no backing field and is refreshed through
        /// OnIsBusyChanged, SetStatus and ResetStatus.
        /// </summary>
        public bool IsEnabled => !_isBusy;

        public string BusyStatus
        {
            get => busyStatus;
            set => SetProperty(ref busyStatus, value);
        }

        /// <summary>
        /// Writes the fields directly and raises the notifications together, IsEnabled with them.
        /// Unlike the IsBusy setter, this path does not run OnIsBusyChanged.
        /// </summary>
        public void SetStatus(string status)
        {
            _isBusy = true;
            busyStatus = status;
            // The fields are written before any event fires, so listeners that read these
            // properties during the notifications already see the new values.
            this.RaisePropertiesChanged("IsBusy", "BusyStatus", "IsEnabled");
        }
        /// <summary>
        /// Counterpart to SetStatus: it clears the flag and the text and raises the same three
        /// notifications, again without running OnIsBusyChanged.
        /// </summary>
        public void ResetStatus()
        {
            _isBusy = false;
            busyStatus = string.Empty;
            this.RaisePropertiesChanged("IsBusy", "BusyStatus", "IsEnabled");
        }
        #region RaisePropertiesChanged

        /// <summary>
        /// Raises one PropertyChanged per name, in the order given.
        /// </summary>
        protected void RaisePropertiesChanged(params string[] properties)
        {
            foreach (var property in properties)
            {
                RaisePropertyChanged(property);
            }
        }
        #endregion
        #region BackButtonProperties

        /// <summary>
        /// Returns false when no logic is assigned; otherwise the delegate runs on every read,
        /// because the value is neither cached nor announced through change notification.
        /// </summary>
        public bool BackButtonPrompt => (BackButtonPromptLogic != null) ? BackButtonPromptLogic() : false;

        public string BackButtonPromptMessage { get => backButtonPromptMessage; set => SetProperty(ref backButtonPromptMessage, value); }

        #endregion BackButtonProperties

        #region Busy Indigator Background
        public string BusyIndigatorBackGroundColor
        {
            get => busyIndigatorBackGroundColor;
            set => SetProperty(ref busyIndigatorBackGroundColor, value);
        }
        #endregion

        /// <summary>
        /// Both colours are read from SystemColors on each access and raise no change notification.
        /// </summary>
        public string AccentColor => SystemColors.Accent;
        public string ErrorColor => SystemColors.Red;

        #region DayStartText

        public string DayStartText { get => dayStartText; set => SetProperty(ref dayStartText, value); }
        public bool IsRootPage { get => isRootPage; set => SetProperty(ref isRootPage, value); }
        #endregion

        #region AUTO NAVIGATION

        /// <summary>
        /// The getter builds a new command object on every read; a blank or whitespace string makes
        /// the can-execute check return false.
        /// </summary>
        public DelegateCommand<string> NavigateToUriCommand { get => new DelegateCommand<string>(
            async str => { await NavigateToUriCommandExecute(str); },
            str => CanNavigateToUriCommandExecute(str)); }
        private bool CanNavigateToUriCommandExecute(string uriText)
        {
            return !string.IsNullOrWhiteSpace(uriText);
        }
        private async Task NavigateToUriCommandExecute(string uriText)
        {
            // Execute can be called without checking CanExecute first, so blank input is dropped
            // here rather than reaching NavigateToUriAsync, which would throw.
            if (!CanNavigateToUriCommandExecute(uriText))
                return;

            await NavigateToUriAsync(uriText);
        }
        protected async Task NavigateToUriAsync(string uriText, bool? useModalNavigation = null, Action callback = null, Action<Exception> errorCallback = null)
        {
            // This check runs before InvokeAsync, so the ArgumentException reaches the caller
            // instead of becoming an alert.
            if (string.IsNullOrWhiteSpace(uriText))
                throw new ArgumentException("Navigation value cannot be null or white space.", nameof(uriText));

            // The final true is Prism's animated flag. If NavigateAsync throws, an alert is shown
            // and errorCallback runs; callback runs only after navigation completes without
            // throwing.
            await InvokeAsync(() => NavigationService.NavigateAsync(uriText, null, useModalNavigation, true), callback, errorCallback, EnumShowDialog.Yes);
        }
        protected async Task NavigateToUriAsync(string uriText, NavigationParameters navigationParameters, bool? useModalNavigation = null, Action callback = null, Action<Exception> errorCallback = null)
        {
            if (string.IsNullOrWhiteSpace(uriText))
                throw new ArgumentException("Value cannot be null or white space.", nameof(uriText));
            // Unlike the overload above, this one requires parameters; use that overload to
            // navigate without any.
            if (navigationParameters is null)
                throw new ArgumentNullException(nameof(navigationParameters));

            await InvokeAsync(() => NavigationService.NavigateAsync(uriText, navigationParameters, useModalNavigation, true), callback, errorCallback, EnumShowDialog.Yes);
        }
        protected async Task NavigateBack(bool? useModalNavigation = null, Action callback = null, Action<Exception> errorCallback = null)
        {
            // Passes no parameters back to the previous page, and failures are handled with an
            // alert just like forward navigation.
            await InvokeAsync(() => NavigationService.GoBackAsync(null, useModalNavigation, true), callback, errorCallback, EnumShowDialog.Yes);
        }

        protected async Task NavigateBack(NavigationParameters navigationParameters, bool? useModalNavigation = null, Action callback = null, Action<Exception> errorCallback = null)
        {
            if (navigationParameters is null)
                throw new ArgumentNullException(nameof(navigationParameters));

            await InvokeAsync(() => NavigationService.GoBackAsync(navigationParameters, useModalNavigation, true), callback, errorCallback, EnumShowDialog.Yes);
        }
        #endregion


        #region Invoke Async

        /// <summary>
        /// Variant for asynchronous callbacks: resultCallback is awaited before IsBusy is cleared,
        /// so the busy state covers both the work and the follow-up.
        /// </summary>
        protected async Task InvokeAndReturnAsync(Func<Task> method, Func<Task> resultCallback = null, Func<Exception, Task> errorCallback = null, EnumShowDialog showDialog = EnumShowDialog.Yes)
        {
            // Both argument checks run outside the try block, so they throw straight to the
            // caller, without setting IsBusy or raising a dialog.
            if (method is null)
                throw new ArgumentNullException(nameof(method));
            // Enum.IsDefined rejects integers cast to EnumShowDialog that name no member.
            if (!Enum.IsDefined(typeof(EnumShowDialog), showDialog))
                throw new InvalidEnumArgumentException(nameof(showDialog), (int)showDialog, typeof(EnumShowDialog));

            try
            {
                // If method or resultCallback throws, the IsBusy = false below is skipped, and the
                // matching handler clears the flag instead.
                IsBusy = true;
                await method.Invoke();

                if (resultCallback != null)
                {
                    await resultCallback.Invoke();
                }
                IsBusy = false;

            }
            catch (CustomResponseException ex)
            {
                // The catch clauses are tried in order, CustomResponseException and
                // AggregateException before the general Exception, so each type gets its own
                // dialog text.
                await HandleCustomResponseException(ex, errorCallback, showDialog);

            }
            catch (AggregateException ae)
            {
                await HandleAggregateException(ae, errorCallback, showDialog);
            }
            catch (Exception ex)
            {
                await HandleException(ex, errorCallback, showDialog);
            }
        }

        protected async Task InvokeAndReturnAsync<T>(Func<Task<T>> method, Func<T, Task> resultCallback = null, Func<Exception, Task> errorCallback = null, EnumShowDialog showDialog = EnumShowDialog.Yes)
        {
            if (method is null)
                throw new ArgumentNullException(nameof(method));
            if (!Enum.IsDefined(typeof(EnumShowDialog), showDialog))
                throw new InvalidEnumArgumentException(nameof(showDialog), (int)showDialog, typeof(EnumShowDialog));

            try
            {
                IsBusy = true;
                // The awaited result is handed to resultCallback and is not returned from this
                // method.
                T response = await method.Invoke();

                if (resultCallback != null)
                {
                    await resultCallback.Invoke(response);
                }
                IsBusy = false;
            }
            catch (CustomResponseException ex)
            {
                await HandleCustomResponseException(ex, errorCallback, showDialog);
            }
            catch (AggregateException ae)
            {
                await HandleAggregateException(ae, errorCallback, showDialog);
            }
            catch (Exception ex)
            {
                await HandleException(ex, errorCallback, showDialog);
            }
        }

        /// <summary>
        /// Synchronous-callback variant: resultCallback is a plain Action run inline, and errors go
        /// to the Action-based handlers, which do not await errorCallback.
        /// </summary>
        protected async Task InvokeAsync<T>(Func<Task<T>> method, Action<T> resultCallback = null, Action<Exception> errorCallback = null, EnumShowDialog showDialog = EnumShowDialog.Yes)
        {
            if (method is null)
                throw new ArgumentNullException(nameof(method));

            if (!Enum.IsDefined(typeof(EnumShowDialog), showDialog))
                throw new InvalidEnumArgumentException(nameof(showDialog), (int)showDialog, typeof(EnumShowDialog));
            try
            {
                IsBusy = true;
                var response = await method.Invoke();
                // An exception thrown by resultCallback is caught below, just like a failure of
                // method itself.
                resultCallback?.Invoke(response);
                IsBusy = false;
            }
            catch (CustomResponseException ex)
            {
                await HandleCustomResponseException(ex, errorCallback, showDialog);
            }
            catch (AggregateException ae)
            {
                await HandleAggregateException(ae, errorCallback, showDialog);
            }
            catch (Exception ex)
            {
                await HandleException(ex, errorCallback, showDialog);
            }
        }

        /// <summary>
        /// The non-generic form, used by all the navigation helpers.
        /// </summary>
        protected async Task InvokeAsync(Func<Task> method, Action resultCallback = null, Action<Exception> errorCallback = null, EnumShowDialog showDialog = EnumShowDialog.Yes)
        {
            if (method is null)
                throw new ArgumentNullException(nameof(method));
            if (!Enum.IsDefined(typeof(EnumShowDialog), showDialog))
                throw new InvalidEnumArgumentException(nameof(showDialog), (int)showDialog, typeof(EnumShowDialog));
            try
            {
                IsBusy = true;
                await method.Invoke();
                resultCallback?.Invoke();
                IsBusy = false;
            }
            catch (CustomResponseException ex)
            {
                await HandleCustomResponseException(ex, errorCallback, showDialog);
            }
            catch (AggregateException ae)
            {
                await HandleAggregateException(ae, errorCallback, showDialog);
            }
            catch (Exception ex)
            {
                await HandleException(ex, errorCallback, showDialog);
            }
        }
        #endregion

        public virtual void OnNavigatedFrom(NavigationParameters parameters)
        {
        }

        /// <summary>
        /// Because this is async void, the navigation framework has no Task to observe, so failures
        /// from Initialize have to be handled here.
        /// </summary>
        public virtual async void OnNavigatedTo(NavigationParameters parameters)
        {
            try
            {
                await Initialize(parameters);
            }
            catch (Exception)
            {
                // Every failure gets the same generic message, whatever its type; the exception's
                // own text is not shown.
                await _pageDialogService.DisplayAlertAsync("Error", "Something went wrong. Contact to system administrator.", "Ok");
                // NavigateBack goes through InvokeAsync, so a failure while going back shows its
                // own alert instead of escaping this catch block.
                await NavigateBack();
            }

        }

        public void OnNavigatingTo(NavigationParameters parameters)
        {

        }
        #region private Helpr

        /// <summary>
        /// The alert title and text come from the custom exception itself, while errorCallback
        /// receives its innermost exception, which may be a different object.
        /// </summary>
        private async Task HandleCustomResponseException(CustomResponseException ex, Action<Exception> errorCallback, EnumShowDialog showDialog)
        {
            IsBusy = false;
            // GetBaseException follows InnerException to the end of the chain and returns ex
            // itself when there is no inner exception.
            Exception baseException = ex.GetBaseException();

            if (showDialog == EnumShowDialog.Yes)
                await _pageDialogService.DisplayAlertAsync(ex.Caption, ex.Message, "Ok");

            if (errorCallback != null)
                errorCallback.Invoke(baseException);

        }
        private async Task HandleAggregateException(AggregateException ae, Action<Exception> errorCallback, EnumShowDialog showDialog)
        {
            IsBusy = false;
            // Flatten merges nested aggregates so that GetBaseException can reach the root cause;
            // the ?? fallback supplies an exception if that lookup yields null.
            Exception baseException = ae.Flatten().GetBaseException() ?? new Exception("Antecedent Exception was null, possibly collected before it was accessed here.");

            // The alert is awaited before errorCallback runs, so the callback runs only after the
            // dialog task completes.
            if (showDialog == EnumShowDialog.Yes)
                await _pageDialogService.DisplayAlertAsync("Error", baseException.Message, "Ok");

            if (errorCallback != null)
                errorCallback.Invoke(baseException);

        }

        private async Task HandleException(Exception ex, Action<Exception> errorCallback, EnumShowDialog showDialog)
        {
            IsBusy = false;
            // A wrapper exception around an IOException, for example, results in an alert showing
            // the IOException's message.
            Exception baseException = ex.GetBaseException();

            if (showDialog == EnumShowDialog.Yes)
                await _pageDialogService.DisplayAlertAsync("Error", baseException.Message, "Ok");

            if (errorCallback != null)
                errorCallback.Invoke(baseException);

        }

        /// <summary>
        /// Same steps as the Action-based handler above, except that errorCallback is awaited, so
        /// InvokeAndReturnAsync finishes only after the callback completes.
        /// </summary>
        private async Task HandleCustomResponseException(CustomResponseException ex, Func<Exception, Task> errorCallback, EnumShowDialog showDialog)
        {
            IsBusy = false;
            Exception baseException = ex.GetBaseException();

            if (showDialog == EnumShowDialog.Yes)
                await _pageDialogService.DisplayAlertAsync(ex.Caption, ex.Message, "Ok");

            if (errorCallback != null)
                await errorCallback.Invoke(baseException);

        }
        /// <summary>
        /// Awaitable-callback counterpart of the aggregate handler above, with the same flattening
        /// and fallback.
        /// </summary>
        private async Task HandleAggregateException(AggregateException ae, Func<Exception, Task> errorCallback, EnumShowDialog showDialog)
        {
            IsBusy = false;
            Exception baseException = ae.Flatten().GetBaseException() ?? new Exception("Antecedent Exception was null, possibly collected before it was accessed here.");

            if (showDialog == EnumShowDialog.Yes)
                await _pageDialogService.DisplayAlertAsync("Error", baseException.Message, "Ok");

            if (errorCallback != null)
                await errorCallback.Invoke(baseException);

        }

        /// <summary>
        /// Awaitable-callback counterpart of the general handler above.
        /// </summary>
        private async Task HandleException(Exception ex, Func<Exception, Task> errorCallback, EnumShowDialog showDialog)
        {
            IsBusy = false;
            Exception baseException = ex.GetBaseException();

            if (showDialog == EnumShowDialog.Yes)
                await _pageDialogService.DisplayAlertAsync("Error", baseException.Message, "Ok");

            if (errorCallback != null)
                await errorCallback.Invoke(baseException);

        }
        /// <summary>
        /// An override that skips the base call stops IsEnabled from being raised when IsBusy is
        /// set.
        /// </summary>
        protected virtual void OnIsBusyChanged()
        {
            RaisePropertyChanged("IsEnabled");
            BusyIndigatorBackGroundColor = _isBusy ? "Transparent" : "Transparent";
        }


        protected void PlayErrorSound()
        {
        }
        #endregion

    }
}
