/*
 * Exposes one configuration section, read once into a static field, whose only property is the
 * alternativeServiceUri string from the application config.
 */
using System.Configuration;

namespace MivoVo.Common.Configuration
{
    public class ClientConfiguration : ConfigurationSection
    {
        /// <summary>
        /// Runs when the type is first used; it holds null if the config has no clientConfiguration
        /// section.
        /// </summary>
        private static ClientConfiguration instance = (ClientConfiguration)ConfigurationManager.GetSection("clientConfiguration");

        public static ClientConfiguration Instance
        {
            get
            {
                return instance;
            }
        }

        private ClientConfiguration() { }

        [ConfigurationProperty("alternativeServiceUri")]
        public string AlternativeServiceUri
        {
            get { return (string)this["alternativeServiceUri"]; }
        }
    }
}
