/*
 * Per-user settings contract: global configuration path, dialog size and position, account details
 * and an update interval in days.
 */
namespace ObteMex.Configuration
{
    public interface ILocalConfig
    {
        string PathToGlobalConfig { get; set; }

        int HeightOfDialog { get; set; }

        int WidthOfDialog { get; set; }

        PositionOfDialog PositionOfDialog { get; set; }

        string CustomerNumber { get; set; }

        string User { get; set; }

        string Password { get; set; }

        string PartsDbIndex { get; set; }

        int UpdateIntervalInDays { get; set; }
    }
}
