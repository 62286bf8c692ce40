using System;
using System.IO;
using System.Reflection;

namespace MivoVo.Tests.Programs
{
    /// <summary>
    /// Calls a console program's Main the way Mono starts it and returns what it printed.
    /// </summary>
    internal static class ProgramRunner
    {
        public static string Run(string program, params string[] args)
        {
            // The programs' classes are internal: they are found by name in the referenced assembly.
            MethodInfo main = Assembly.Load(program.Split('.')[0]).GetType(program).GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                main.Invoke(null, new object[] { args });
            }
            finally
            {
                Console.SetOut(console);
            }
            return output.ToString();
        }
    }
}
