/*
 * Starts one console program with all three standard streams redirected and relays it to
 * subscribers: each output or error line raises OutputDataReceived or ErrorDataReceived, and the
 * exit code raises Exited. These events come on other threads, not the caller's. ExecuteAsync has
 * to run first. Until then _process is null, Running is false, and SendMessage and SendCloseEvent
 * return without doing anything. Each ExecuteAsync call replaces _process with a new process.
 */
using System.Diagnostics;

namespace MivoVo.Utils
{
    /// <summary>
    /// The text is one line without its line ending, as the asynchronous line reads deliver it.
    /// </summary>
    public delegate void DataReceivedHandler(string message);
    public delegate void ExitedHandler(int exitCode);

    /// <summary>
    /// Uruchamia program konsolowy bez okna, przekazuje jego wyjście i kod zakończenia przez zdarzenia
    /// i pozwala pisać na jego wejście.
    /// </summary>
    public class ConsoleApplicationManager
    {
        private readonly string _executableFileLocation;
        /// <summary>
        /// Null until the first ExecuteAsync. Running, SendMessage and SendCloseEvent all read
        /// whichever process was started last.
        /// </summary>
        private Process _process;

        public event DataReceivedHandler OutputDataReceived;
        public event DataReceivedHandler ErrorDataReceived;
        public event ExitedHandler Exited;

        public ConsoleApplicationManager(string executableFileLocation)
        {
            _executableFileLocation = executableFileLocation;
        }

        public bool Running
        {
            get { return _process != null && !_process.HasExited; }
        }

        public void ExecuteAsync(string arguments)
        {
            _process = new Process
            {
                StartInfo = new ProcessStartInfo(_executableFileLocation, arguments)
                {
                    UseShellExecute = false,
                    CreateNoWindow = true,
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true
                },
                EnableRaisingEvents = true
            };
            // At the end of a stream, e.Data is null. That marker is dropped, so handlers get only
            // real lines, including empty ones.
            _process.OutputDataReceived += (sender, e) => { if (e.Data != null) OutputDataReceived?.Invoke(e.Data); };
            _process.ErrorDataReceived += (sender, e) => { if (e.Data != null) ErrorDataReceived?.Invoke(e.Data); };
            _process.Exited += (sender, e) =>
            {
                // Zdarzenie idzie dopiero po odczytaniu całego wyjścia procesu.
                _process.WaitForExit();
                Exited?.Invoke(_process.ExitCode);
            };

            // The handlers are attached before Start. The line reads can only begin after Start,
            // because BeginOutputReadLine on a process that has not started throws
            // InvalidOperationException.
            _process.Start();
            _process.BeginOutputReadLine();
            _process.BeginErrorReadLine();
        }

        public void SendMessage(string line)
        {
            // Once the process has ended, the line is dropped silently. WriteLine adds the line
            // ending the program reads as the end of input.
            if (Running) _process.StandardInput.WriteLine(line);
        }

        /// <summary>
        /// Zamyka wejście procesu, co program konsolowy odczytuje jako koniec danych (Ctrl+Z).
        /// </summary>
        public void SendCloseEvent()
        {
            // Once input is closed, Running stays true until the program exits. A later
            // SendMessage would then write to a closed writer and throw ObjectDisposedException.
            if (Running) _process.StandardInput.Close();
        }
    }
}
