/*
 * Checks the STB sale form's field rules straight on its view model, with no device or server
 * involved. Each test builds a fresh form whose dialog service records every alert message, and
 * whose navigation service does nothing. Setting a property is enough to run its rule, so the
 * tests assign values and then read back the derived colours, the enabled flags or the recorded
 * alerts.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Prism.Navigation;
using Prism.Services;
using Xunit;
using ZalleDor.ViewModels;

namespace VelteTra.Tests
{
    /// <summary>The sale form's field rules, which need no server.</summary>
    public class SaleFormRulesTests
    {
        /// <summary>
        /// Records the message text of every alert, whichever overload the form calls. Tests then
        /// assert on the messages in the order they were shown.
        /// </summary>
        private class RecordingDialogs : IPageDialogService
        {
            public readonly List<string> Messages = new List<string>();

            public Task DisplayAlertAsync(string title, string message, string cancelButton)
            {
                Messages.Add(message);
                return Task.CompletedTask;
            }

            /// <summary>
            /// Returning true answers every two-button prompt as accepted, so code that waits on a
            /// confirmation carries on.
            /// </summary>
            public Task<bool> DisplayAlertAsync(string title, string message, string acceptButton, string cancelButton)
            {
                Messages.Add(message);
                return Task.FromResult(true);
            }
        }

        /// <summary>
        /// Every navigation call completes at once and goes nowhere, so the rules run without any
        /// page stack.
        /// </summary>
        private class NoNavigation : INavigationService
        {
            public Task NavigateAsync(string name, NavigationParameters parameters = null, bool? useModalNavigation = null, bool animated = true) => Task.CompletedTask;

            public Task<bool> GoBackAsync(NavigationParameters parameters = null, bool? useModalNavigation = null, bool animated = true) => Task.FromResult(true);
        }

        /// <summary>
        /// Each test method runs on a new instance of the class, so this list starts empty in every
        /// test.
        /// </summary>
        private readonly RecordingDialogs _dialogs = new RecordingDialogs();

        /// <summary>
        /// The other six dependencies are null, so the rules tested here must not reach them.
        /// </summary>
        private STBSalesConfirmPageViewModel NewForm() =>
            new STBSalesConfirmPageViewModel(_dialogs, new NoNavigation(), null, null, null, null, null, null);

        /// <summary>
        /// An eleven-digit number passes, but an eleven-digit number starting 012 still fails, as
        /// do ten digits and an empty string.
        /// </summary>
        [Theory]
        [InlineData("01712345678", "#00000")]
        [InlineData("01212345678", "#EC6464")]
        [InlineData("0171234567", "#EC6464")]
        [InlineData("", "#EC6464")]
        public void MobileNumberIsRedUntilAValidElevenDigitNumber(string number, string color)
        {
            var form = NewForm();
            form.CustomerMobileNo = number;
            Assert.Equal(color, form.MobileNoColor);
        }

        /// <summary>
        /// Dots, spaces and hyphens are accepted in names, while an at sign turns both name fields
        /// red.
        /// </summary>
        [Theory]
        [InlineData("Rahim", "#00000")]
        [InlineData("Md. Abdul-Karim", "#00000")]
        [InlineData("Rahim@", "#EC6464")]
        public void NamesAreRedWithCharactersOutsideTheRule(string name, string color)
        {
            var form = NewForm();
            form.FirstName = name;
            form.LastName = name;
            Assert.Equal(color, form.FirstNameColor);
            Assert.Equal(color, form.LastNameColor);
        }

        [Fact]
        public void RegistrationCodeMatchesWithinFiveMinutesAndOpensTheOtherFields()
        {
            var form = NewForm();
            form.GeneratedOTP = "4821";
            // Four minutes ago is inside the five-minute window, so the code below still counts as
            // fresh.
            form.OTPCreatedDateTime = DateTime.Now.AddMinutes(-4);
            form.IsOTPVisible = true;

            // Assigning the code is the whole trigger, and no button is involved.
            form.OTP = "4821";

            Assert.Equal("Registration Code matched", Assert.Single(_dialogs.Messages));
            Assert.True(form.IsOtherFieldsEnable);
            Assert.False(form.IsMobileNoFieldEnable);
            Assert.False(form.IsOTPVisible);
        }

        [Fact]
        public void ALateOrWrongRegistrationCodeKeepsTheFieldsClosed()
        {
            var form = NewForm();
            form.GeneratedOTP = "4821";
            // Six minutes ago is past the window, so even the correct code is refused as expired.
            form.OTPCreatedDateTime = DateTime.Now.AddMinutes(-6);

            form.OTP = "4821";
            Assert.StartsWith("Registration Code expired.", _dialogs.Messages[0]);
            Assert.True(form.IsMobileNoFieldEnable);

            // A wrong code adds exactly one more alert, so it sits at index 1 after the expiry
            // alert.
            form.OTP = "1111";
            Assert.Equal("Registration Code doesn't match. Please try again.", _dialogs.Messages[1]);
            Assert.False(form.IsOtherFieldsEnable);
        }
    }
}
