using ObteMex.Application.Interfaces;
using ObteMex.Framework;
using ObteMex.Notifier;

namespace ObteMex.Application.Services
{
    /// <summary>
    ///     Service that manage the application settings.
    /// </summary>
    public class BellaVioSettingsService : IBellaVioSettingsService, IService
    {
        private readonly INotifier _notifier = ServiceProvider.GetService<INotifier>();

        /// <summary>
        /// Initializes a new instance of the <see cref="BellaVioSettingsService"/> class.
        /// </summary>
        public BellaVioSettingsService()
        {
            InitializeServices();
        }

        /// <summary>
        /// There is nothing to resolve here. The constructor still calls this method, in the same
        /// shape as the other services.
        /// </summary>
        private void InitializeServices()
        {
            
        }
    }
}
