/*
 * Starts a console program through ConsoleApplicationManager, echoes its output and error lines to
 * the console, and records whether it exited with code 0. Result stays null while the program
 * runs, then becomes true or false, which Converter polls.
 */
using System;
using MivoVo.Utils;

namespace MivoVo.Document.Pdf
{
    public class ProcessController
    {
        private readonly ConsoleApplicationManager _consoleApplicationManager = null;
        public delegate void ApplicationClosedHandler(int exitCode);
        public event ApplicationClosedHandler ApplicationClosed;

        private bool? _result = null;

        public ProcessController(string executableFileLocation)
        {
            _consoleApplicationManager = new ConsoleApplicationManager(executableFileLocation);

            _consoleApplicationManager.OutputDataReceived += consoleApplicationManager_OutputDataReceived;
            _consoleApplicationManager.ErrorDataReceived += consoleApplicationManager_ErrorDataReceived;
            _consoleApplicationManager.Exited += consoleApplicationManager_Exited;
        }

        void consoleApplicationManager_OutputDataReceived(string message)
        {
            Console.WriteLine("Received text: {0}", message);
        }

        void consoleApplicationManager_ErrorDataReceived(string message)
        {
            Console.WriteLine("Received error: {0}", message);
        }

        void consoleApplicationManager_Exited(int exitCode)
        {
            Console.WriteLine("Received exit with code: {0}", exitCode);
            // Subscribers to ApplicationClosed run before _result is set, so reading Result inside
            // the handler still gives null.
            if (ApplicationClosed != null) ApplicationClosed(exitCode);

            // Any non-zero exit code, for example 1, counts as failure.
            _result = exitCode == 0;
        }

        public void Execute(string arguments)
        {
            _consoleApplicationManager.ExecuteAsync(arguments);
        }

        public void Close()
        {
            // The close event is sent only while the program is still running; otherwise the call
            // does nothing.
            if(_consoleApplicationManager.Running) _consoleApplicationManager.SendCloseEvent();
        }

        public void SendScriptLine(string scriptLine)
        {
            _consoleApplicationManager.SendMessage(scriptLine);
        }

        public bool? Result
        {
            get { return _result; }
        }
    }
}
