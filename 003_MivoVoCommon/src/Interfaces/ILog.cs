/*
 * Single-method sink that receives log messages as plain strings.
 */
namespace MivoVo.Common.Interfaces
{
    public interface ILog
    {
        void Log(string message);
    }
}
