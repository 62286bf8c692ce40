/*
 * Runs the Register console program in process and checks the product-key values it stores. The
 * first argument becomes ProductKey and the second ProductKeyRequest, each trimmed and
 * upper-cased. With no arguments nothing is stored. ClearKeys runs before and after each test so
 * no value carries over.
 */
using MivoVo.Utils;
using Xunit;

namespace MivoVo.Tests.Programs
{
    public class RegisterTests
    {
        private const string Program = "Register.Program";

        private static void ClearKeys()
        {
            Registry.DeleteParameterValue("ProductKey");
            Registry.DeleteParameterValue("ProductKeyRequest");
        }

        [Fact]
        public void StoresKeyAndRequestInUpperCase()
        {
            ClearKeys();
            // The spaces around " abc-123 " check trimming as well as upper-casing.
            ProgramRunner.Run(Program, " abc-123 ", "req-9");

            Assert.Equal("ABC-123", Registry.GetParameterValue("ProductKey"));
            Assert.Equal("REQ-9", Registry.GetParameterValue("ProductKeyRequest"));
            ClearKeys();
        }

        [Fact]
        public void WithoutArgumentsWritesNothingAndWithOneOnlyTheKey()
        {
            ClearKeys();
            ProgramRunner.Run(Program);
            Assert.Null(Registry.GetParameterValue("ProductKey"));

            ProgramRunner.Run(Program, "abc-123");
            Assert.Equal("ABC-123", Registry.GetParameterValue("ProductKey"));
            // With one argument, only ProductKey is written.
            Assert.Null(Registry.GetParameterValue("ProductKeyRequest"));
            ClearKeys();
        }
    }
}
