// Stand-in for JetEntityFrameworkProvider's JetProviderFactory: the ADO.NET factory that makes
// JetConnections. It is registered under the invariant name "JetEntityFrameworkProvider".
using System.Data.Common;

namespace JetEntityFrameworkProvider
{
    public class JetProviderFactory : DbProviderFactory
    {
        public static readonly JetProviderFactory Instance = new JetProviderFactory();

        public override DbConnection CreateConnection() => new JetConnection();
    }
}
