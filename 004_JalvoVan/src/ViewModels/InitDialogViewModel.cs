/*
 * Drives the initial configuration dialog, where the remote is pointed at a POS server, tested,
 * registered and the result saved to settings. OnAppearing loads the dialog from SettingsService
 * and the manager's current machine. TestCommand pings the server and, if an id is already stored,
 * reloads the config to find the machine. RegisterCommand and ResetCommand change PosMachine.
 * ComputeIsRegisterAvailable recomputes whether registration may run after each of these steps.
 * OkAsync saves the IP and machine id and reports back through Callback, while CancelAsync reports
 * back without saving either.
 */
using JalvoVan.Models;
using JalvoVan.Validations;
using JalvoVan.ViewModels.Base;
using System;
using System.Resources;
using System.Windows.Input;
using Brimera.Objects;
using Xamarin.Forms;

namespace JalvoVan.ViewModels
{
    public class InitDialogViewModel : DialogViewModelBase<InitDialogViewModel>
    {
        /// <summary>
        /// Created inline so that AddValidations, called from the constructor, has an object to
        /// attach its rule to.
        /// </summary>
        ValidatableObject<string> _CarrePOSIp = new ValidatableObject<string>();
        bool _IsValid;
        string _BrimeraCode1;
        string _BrimeraCode2;
        PosMachine _PosMachine;
        bool _IsDeviceLicence;
        bool _IsConnexionOK;
        /// <summary>
        /// Starts false, and in this class only ComputeIsRegisterAvailable changes it, so
        /// RegisterCommand refuses to run until a test or reset has computed it.
        /// </summary>
        bool _IsRegisterAvailable;
        string _LicenceInfo;

        public InitDialogViewModel()
        {
            Title = "Configuration initiale";

            // Read once here and read again only after a successful test that looks up a stored
            // machine id.
            LicenceInfo = ASPosMachineManager.GetLicenceReader().RemainingDaysAsString;

            AddValidations();
        }


        public string BrimeraCode1
        {
            get
            {
                return _BrimeraCode1;
            }
            set
            {
                SetProperty(ref _BrimeraCode1, value);
            }
        }

        public string BrimeraCode2
        {
            get
            {
                return _BrimeraCode2;
            }
            set
            {
                SetProperty(ref _BrimeraCode2, value);
            }
        }



        public PosMachine PosMachine
        {
            get
            {
                return _PosMachine;
            }
            set
            {
                SetProperty(ref _PosMachine, value);
            }
        }


        public ValidatableObject<string> CarrePOSIp
        {
            get
            {
                return _CarrePOSIp;
            }
            set
            {
                _CarrePOSIp = value;
                RaisePropertyChanged(() => CarrePOSIp);
            }

        }

        public bool IsDeviceLicence
        {
            get
            {
                return _IsDeviceLicence;
            }
            set
            {
                _IsDeviceLicence = value;
                RaisePropertyChanged(() => IsDeviceLicence);
            }

        }

        /// <summary>
        /// Has no backing field: it reads and writes SettingsService directly, so every set is
        /// saved at once.
        /// </summary>
        public string DeviceLicenceBusinessEntityName
        {
            get
            {
                return SettingsService.DeviceLicenceBusinessEntityName;
            }
            set
            {
                SettingsService.DeviceLicenceBusinessEntityName = value;
                RaisePropertyChanged(() => DeviceLicenceBusinessEntityName);
            }
        }

        public string DeviceLicenceActivationDate
        {
            get
            {
                return SettingsService.DeviceLicenceActivationDate;
            }
            set
            {
                SettingsService.DeviceLicenceActivationDate = value;
                RaisePropertyChanged(() => DeviceLicenceActivationDate);
            }
        }

        public int DeviceLicenceActivationCount
        {
            get
            {
                return SettingsService.DeviceLicenceActivationCount;
            }
            set
            {
                SettingsService.DeviceLicenceActivationCount = value;
                RaisePropertyChanged(() => DeviceLicenceActivationCount);
            }
        }


        public bool IsValid
        {
            get { return _IsValid; }
            set
            {
                _IsValid = value;
                RaisePropertyChanged(() => IsValid);
            }
        }


        public bool IsConnexionOK
        {
            get
            {
                return _IsConnexionOK;
            }
            set
            {
                SetProperty(ref _IsConnexionOK, value);
            }
        }

        public bool IsRegisterAvailable
        {
            get
            {
                return _IsRegisterAvailable;
            }
            set
            {
                SetProperty(ref _IsRegisterAvailable, value);
            }
        }


        public ICommand RegisterCommand
        {
            get
            {
                // A new Command is built on each get, so no state is kept between executions apart
                // from the view model's own properties.
                return
                    new Command(async () =>
                    {
                        if (!IsRegisterAvailable)
                        {
                            await DialogService.ShowAlertAsync("Inscription non disponible", "Information", "Ok");
                            return;
                        }

                        if (PosMachine != null)
                        {
                            await DialogService.ShowAlertAsync("La télécommande est déjà inscrite", "Information", "Ok");
                            return;
                        }

                        // The IP is saved before registering, so it stays stored even when
                        // RegisterAsync throws or returns null.
                        SettingsService.CarrePOSIp = CarrePOSIp.Value;
                        try
                        {
                            IsBusy = true;
                            // A null result leaves availability and licence data unchanged and
                            // shows no message.
                            PosMachine = await ASPosMachineManager.RegisterAsync();
                            if (PosMachine != null)
                            {
                                if (IsDeviceLicence)
                                {
                                    if (Appx.IsConfigObjectLoaded)
                                        DeviceLicenceBusinessEntityName = Appx.Ref.DefaultBusinessEntity.DisplayName;

                                    // Counts successful device-licence activations; going from 0
                                    // to 1 makes ComputeIsRegisterAvailable return false for later
                                    // attempts once PosMachine is cleared.
                                    DeviceLicenceActivationCount++;
                                    DeviceLicenceActivationDate = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");
                                }

                                // PosMachine is now non-null and an id is stored, so availability
                                // becomes false; with no stored id it stays true.
                                ComputeIsRegisterAvailable();

                            }
                        }
                        catch (Exception ex)
                        {
                            // Cleared before the alert so the busy state is gone while the message
                            // is shown; finally clears it again on every path.
                            IsBusy = false;
                            await DialogService.ShowAlertAsync("Erreur durant l'enregistrement : " + ex.Message, "Information", "Ok");
                        }
                        finally
                        {
                            IsBusy = false;
                        }
                    }
                    );
            }

        }

        public ICommand TestCommand
        {
            get
            {
                return
                        new Command(async () =>
                        {
                            // Reads the current validation state without calling Validate here, so
                            // it reflects the last run of the non-empty rule.
                            if (!CarrePOSIp.IsValid)
                            {
                                await DialogService.ShowAlertAsync("Ip serveur vide", "Résultat", "Ok");
                                return;
                            }

                            IsBusy = true;
                            // Kept so the stored IP can be put back if the new server does not
                            // know this machine.
                            string oldIP = SettingsService.CarrePOSIp;

                            try
                            {
                                string result = await ASPosMachineManager.PingAsync(CarrePOSIp.Value);
                                // Busy is cleared as soon as the ping returns, so the config
                                // reload that follows runs with IsBusy false.
                                IsBusy = false;
                                IsConnexionOK = true;

                                // With no stored machine id there is nothing to look up, so
                                // availability is simply recomputed and becomes true.
                                if (string.IsNullOrEmpty(SettingsService.PosMachineId))
                                {
                                    ComputeIsRegisterAvailable();
                                }
                                else
                                {
                                    if (IsConnexionOK)
                                    {
                                        // The new IP is written before GetConfigObjectAsync, and
                                        // it stays written if the machine is found.
                                        SettingsService.CarrePOSIp = CarrePOSIp.Value;
                                        ConfigObject configObject = await ConfigDataStore.GetConfigObjectAsync();
                                        Appx.LoadConfigObject(configObject);

                                        PosMachine = ASPosMachineManager.GetCurrent();

                                        if (PosMachine == null)
                                        {
                                            // The machine is unknown on the new server, so the
                                            // previous IP is restored, while the config loaded
                                            // from the new server stays loaded.
                                            SettingsService.CarrePOSIp = oldIP;

                                            // Both branches recompute availability; only a remote
                                            // without a device licence is told that it is not
                                            // registered.
                                            if (IsDeviceLicence)
                                            {
                                                ComputeIsRegisterAvailable();
                                            }
                                            else
                                            {
                                                ComputeIsRegisterAvailable();
                                                await DialogService.ShowAlertAsync("Machine non inscrite sur " + CarrePOSIp.Value, "Résultat", "Ok");
                                            }
                                        }

                                        // The cached reader is dropped so the licence text is
                                        // rebuilt from the reloaded config.
                                        Appx.LicenceReader = null;
                                        LicenceInfo = ASPosMachineManager.GetLicenceReader().RemainingDaysAsString;
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failed ping or config load sets IsConnexionOK to false, and
                                // that blocks ResetCommand until a test succeeds.
                                IsBusy = false;
                                IsConnexionOK = false;
                                await DialogService.ShowAlertAsync("KO : " + ex.Message, "Résultat", "Ok");
                            }
                        }
                    );
            }

        }

        public string LicenceInfo
        {
            get
            {
                return _LicenceInfo;
            }
            set
            {
                SetProperty(ref _LicenceInfo, value);
            }
        }

        /// <summary>
        /// Example: with id "12" stored, PosMachine null, a device licence and an activation count
        /// of 1, the result is false; with a count of 0 it is true. With no stored id it is always
        /// true, and when PosMachine is set it is false.
        /// </summary>
        void ComputeIsRegisterAvailable()
        {
            // The initial value is overwritten on every branch below.
            var b = IsRegisterAvailable;

            if (string.IsNullOrEmpty(SettingsService.PosMachineId))
                b = true;
            else
            {
                if (PosMachine != null)
                {
                    b = false;
                }
                else
                {
                    if (IsDeviceLicence && SettingsService.DeviceLicenceActivationCount >= 1)
                    {
                        b = false;
                    }
                    else
                    {
                        b = true;
                    }
                }
            }

            IsRegisterAvailable = b;
        }

        public ICommand ResetCommand
        {
            get
            {
                return
                        new Command(async () =>
                        {
                            // Requires a successful TestCommand since the dialog last appeared,
                            // because OnAppearing resets IsConnexionOK.
                            if (!IsConnexionOK)
                            {
                                await DialogService.ShowAlertAsync("Connexion au serveur non Ok", "Information", "Ok");
                                return;
                            }


                            var dialogResult = await DialogService.ShowConfirmAsync("Réinitialiser?", "Confirmation", "Ok", "Annuler");
                            if (dialogResult)
                            {
                                // Clears only the in-memory machine: SettingsService.PosMachineId
                                // is kept, so availability depends on the device-licence count.
                                PosMachine = null;
                                ComputeIsRegisterAvailable();
                            }

                        }
                    );
            }

        }

        public ICommand AboutCommand
        {
            get
            {
                return
                        new Command(() => ShowAboutDialog());
            }
        }

        /// <summary>
        /// Saves the typed IP before opening About. The dialog call is not awaited, and its
        /// callback closes the dialog with false.
        /// </summary>
        void ShowAboutDialog()
        {
            SettingsService.CarrePOSIp = CarrePOSIp.Value;
            NavigationService.ShowDialogAsync<AboutDialogViewModel>(async (dialogResult, vm) =>
            {
                await NavigationService.CloseDialogAsync(false);
            }, true);
        }

        public ICommand CancelCommand
        {
            get
            {
                return new Command(async () => await CancelAsync());
            }
        }


        public ICommand OkCommand
        {
            get
            {
                return new Command(async () => await OkAsync());
            }
        }

        public ICommand ValidateCommand
        {
            get
            {
                return new Command(() => ValidateServiceUri());
            }
        }

        public override void OnAppearing()
        {
            // Only a null setting gets the default host; an empty stored string is kept and will
            // fail the non-empty rule.
            if (SettingsService.CarrePOSIp == null)
            {
                CarrePOSIp.Value = "pos-server.example";
            }
            else
            {
                CarrePOSIp.Value = SettingsService.CarrePOSIp;
            }


            // The machine from the manager is taken as the current registration; it may be null
            // when nothing is registered or reachable.
            PosMachine = ASPosMachineManager.GetCurrent();
            // Forces a new connection test on every appearance before Reset can be used.
            IsConnexionOK = false;
            IsDeviceLicence = SettingsService.IsDeviceLicence;
            BrimeraCode1 = SettingsService.BrimeraCode1;
            BrimeraCode2 = SettingsService.BrimeraCode2;
            // These three read SettingsService and write the same value back, so the only effect
            // is the change notification.
            DeviceLicenceBusinessEntityName = SettingsService.DeviceLicenceBusinessEntityName;
            DeviceLicenceActivationCount = SettingsService.DeviceLicenceActivationCount;
            DeviceLicenceActivationDate = SettingsService.DeviceLicenceActivationDate;
        }


        /// <summary>
        /// A machine is required, found by TestCommand, RegisterCommand or OnAppearing; the alert
        /// text depends on whether an id is already stored.
        /// </summary>
        async System.Threading.Tasks.Task OkAsync()
        {
            if (PosMachine == null)
            {
                if (string.IsNullOrEmpty(SettingsService.PosMachineId))
                    await DialogService.ShowAlertAsync("Veuillez inscrire la télécommande", "Information", "OK");
                else
                    await DialogService.ShowAlertAsync("Veuillez connecter la télécommande " + SettingsService.PosMachineId + " à son serveur", "Information", "OK");

                return;
            }


            IsBusy = true;

            SettingsService.CarrePOSIp = CarrePOSIp.Value;
            // The id is taken from the machine object, so a machine found by the test replaces any
            // id stored before.
            SettingsService.PosMachineId = PosMachine.PosMachineId.ToString();

            // The licence reader is dropped so it is built again under the saved settings.
            Appx.LicenceReader = null;
            await System.Threading.Tasks.Task.Delay(10);
            IsValid = true;
            IsBusy = false;
            // Reports true to the caller of the dialog after IsValid is set.
            Callback?.Invoke(true, this);
        }

        /// <summary>
        /// Reports true to the caller just as OkAsync does, but saves no IP or machine id; it
        /// finishes synchronously and returns a completed task.
        /// </summary>
        System.Threading.Tasks.Task CancelAsync()
        {
            IsValid = true;
            IsBusy = false;
            Appx.LicenceReader = null;
            Callback?.Invoke(true, this);
            return System.Threading.Tasks.Task.FromResult(true);
        }


        /// <summary>
        /// Delegates to ValidateServiceUri.
        /// </summary>
        bool Validate()
        {
            return ValidateServiceUri();
        }

        bool ValidateServiceUri()
        {
            // Runs the rules added in AddValidations and returns their result.
            return CarrePOSIp.Validate();
        }

        void AddValidations()
        {
            // The only rule: a null or empty IP fails with the message below.
            CarrePOSIp.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = "IP Serveur Carré POS obligatoire"
            });
        }

    }
}
