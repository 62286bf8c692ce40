/*
 * Starts the desktop client. It first checks the supervising service and the licence type it
 * reports. It then settles a DataRepositoryMode: in offline mode from the registry values written
 * at install and registration, and in online mode from the service's "demo" or "prod" answer. A
 * loop then lets the user pick a warehouse, registers a session with the service, runs the main
 * form with keep-alive messages, and ends the session when the form closes. Any exception is
 * logged and the program ends.
 */
using MivoVo.Application.Controllers;
using MivoVo.Utils;
using System;
using System.Reflection;
using System.Windows.Forms;

namespace MivoVo.Application
{
    static class Program
    {
        /// <summary>
        /// Inicjalizacja loggera.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            try
            {
                System.Windows.Forms.Application.EnableVisualStyles();
                System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
                // Under Mono a service call made on this thread after a dialog waits for the dialog's
                // synchronization context and times out, so the forms install none.
                System.Windows.Forms.WindowsFormsSynchronizationContext.AutoInstall = false;

                //Przygotowyjemy dostep do serwisu nadzorującego dostęp do bazy w trybie offline
                ServiceController serviceController = new ServiceController();
                // Sends service messages to the same error dialog used elsewhere.
                serviceController.SendMessage += ServiceController_SendMessage;
                if (!serviceController.CheckServiceCommunication())
                    return;
                string typeOfRegisteredClientInService = serviceController.CheckClientRegistration();
                if (string.IsNullOrWhiteSpace(typeOfRegisteredClientInService))
                {
                    DataRepositoryController.ShowError("Wystąpił problem z identyfikacją licencji [ERR1].\r\nNastąpi automatyczne zamknięcie aplikacji.");
                    return;
                }
                DataRepositoryMode mode = DataRepositoryMode.Unknown;
                if (serviceController.IsOfflineMode)//tryb offline
                {
                    //Sprawdzamy czy jest to pierwsze uruchomienie aplikacji 
                    string requestKey = Registry.GetParameterValue("ProductKeyRequest");
                    // No request key means the installer stored nothing, and that case runs as
                    // offline demo.
                    if (string.IsNullOrWhiteSpace(requestKey))
                    {//idz w trybie demo
                        mode = DataRepositoryMode.OfflineDemo;
                    }
                    else//uruchomienie aplikacji po rejestracji lub kolejne uruchomienie 
                    {
                        string winKey = WinProdKeyDecoder.GetWindowsProductKeyFromRegistry();

                        //Sprawdzenie poprawności klucza żądania
                        if (!requestKey.Equals(Utils.Helpers.GetProductKeyRequest(winKey)))
                        {
                            DataRepositoryController.ShowError("Aplikacja nie została poprawnie zarejestrowana [ERR2].\r\nNastąpi automatyczne zamknięcie aplikacji.");
                            return;
                        }
                        string productKey = Registry.GetParameterValue("ProductKey");
                        // Without a product key, RegisterForm shows the request key to the user.
                        // The key is read from the registry again only after OK.
                        if (string.IsNullOrWhiteSpace(productKey))
                        {
                            RegisterForm registerForm = new RegisterForm();
                            registerForm.Value = requestKey;
                            if (registerForm.ShowDialog() == DialogResult.OK)
                                productKey = Registry.GetParameterValue("ProductKey");
                        }
                        // The key is accepted only if it equals GetProductKey of the request key.
                        if (string.IsNullOrWhiteSpace(productKey) ||
                            !productKey.Equals(Utils.Helpers.GetProductKey(requestKey)))
                        {
                            DataRepositoryController.ShowError("Aplikacja nie została poprawnie zarejestrowana [ERR3].\r\nNastąpi automatyczne zamknięcie aplikacji.");
                            return;
                        }
                        mode = DataRepositoryMode.Offline;
                    }
                }
                else//tryb on-line
                {
                    // The match ignores case, and any other type leaves the mode Unknown.
                    switch (typeOfRegisteredClientInService.ToLower())
                    {
                        case "demo":
                            mode = DataRepositoryMode.OnlineDemo;
                            break;
                        case "prod":
                            mode = DataRepositoryMode.Online;
                            break;
                    }
                }

                // Unknown can only arise here from an unrecognised online client type, because
                // every offline path either sets a mode or returns.
                if (mode == DataRepositoryMode.Unknown)
                {
                    DataRepositoryController.ShowError("Wystąpił problem z identyfikacją licencji [ERR2].\r\nNastąpi automatyczne zamknięcie aplikacji.");
                    return;
                }

                //Wybór składnicy w ramach rejestracji
                while (true)
                {
                    //Wyświetlenie aplikacji wyboru składu do przetwarzania
                    WarehousesForm wf = new WarehousesForm(mode);
                    // Cancelling or an empty project name ends the program. Otherwise the picker
                    // reopens each time the main form closes.
                    if (wf.ShowDialog() != DialogResult.OK)//zrezygnowano z wyboru składu, wychodzimy
                        return;
                    if (string.IsNullOrWhiteSpace(wf.ProjectName))//pusta nazwa projektu, wychodzimy
                        return;

                    // A failed session registration returns before the try block, so the finally
                    // cleanup does not run for that pass.
                    if (!serviceController.RegisterClientApplicationSession())
                        return;
                    try
                    {
                        serviceController.StartIsAliveCommunication();
                        using (DataRepositoryController dataRepositoryController = new DataRepositoryController(wf.ProjectName))
                        {
                            DataRepositoryForm form = new DataRepositoryForm(dataRepositoryController, mode);
                            // While the form runs, dialogs raised through DataRepositoryController
                            // use it as their owner. The finally block clears this so no dialog
                            // points at a closed form.
                            DataRepositoryController.ShowMessageOwner = form;
                            System.Windows.Forms.Application.Run(form);
                        }
                    }
                    finally
                    {
                        // Runs even when Run throws, so keep-alive stops and the session is
                        // unregistered before the next pass or the exit.
                        DataRepositoryController.ShowMessageOwner = null;
                        serviceController.StopIsAliveCommunication();
                        serviceController.UnregisterClientApplicationSession();
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged, and the process then ends without showing the user a
                // message.
                log.Error(ex.Message, ex);
            }
        }

        private static void ServiceController_SendMessage(string message)
        {
            DataRepositoryController.ShowError(message);
        }
    }
}
