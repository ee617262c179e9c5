/*
 * Asks a yes/no question whose countdown, started when the dialog opens, answers yes by itself at
 * zero. Only the first answer, whether from a button, the back key or the timer, is passed to the
 * callback.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using JalvoVan.ViewModels.Base;
using Xamarin.Forms;

namespace JalvoVan.ViewModels.Dialogs
{
    /// <summary>
    /// Yes/no question with a countdown: when the countdown reaches zero the dialog answers yes.
    /// </summary>
    public class DecountDialogViewModel : DialogViewModelBase<DecountDialogViewModel>
    {
        string _Message;
        TimeSpan _RemainingTime;
        /// <summary>
        /// Set by the first answer; it also stops the timer at its next tick.
        /// </summary>
        bool _IsAnswered;

        public string Message
        {
            get { return _Message; }
            set { SetProperty(ref _Message, value); }
        }

        public TimeSpan RemainingTime
        {
            get { return _RemainingTime; }
            set { SetProperty(ref _RemainingTime, value, onChanged: () => OnPropertyChanged(nameof(RemainingSeconds))); }
        }

        /// <summary>
        /// Rounded up, so 4.2 s left shows 5 and 0.5 s shows 1.
        /// </summary>
        public int RemainingSeconds => (int)Math.Ceiling(RemainingTime.TotalSeconds);

        public ICommand OkCommand => new Command(() => Answer(true));

        public ICommand CancelCommand => new Command(() => Answer(false));

        public override void OnBackButtonPressed()
        {
            Answer(false);
        }

        /// <summary>
        /// The countdown starts when the dialog is opened and ticks every second.
        /// </summary>
        public override Task InitializeAsync(object navigationData)
        {
            Device.StartTimer(TimeSpan.FromSeconds(1), () =>
            {
                if (_IsAnswered)
                    return false;
                // Counts down from whatever RemainingTime the opener set: 3 s answers yes on the
                // third tick, and an unset zero answers yes on the first.
                RemainingTime = RemainingTime - TimeSpan.FromSeconds(1);
                if (RemainingTime <= TimeSpan.Zero)
                {
                    Answer(true);
                    return false;
                }
                return true;
            });
            return base.InitializeAsync(navigationData);
        }

        void Answer(bool result)
        {
            if (_IsAnswered)
                return;
            _IsAnswered = true;
            Callback?.Invoke(result, this);
        }
    }
}
