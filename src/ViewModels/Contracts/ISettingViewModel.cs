using System.Threading.Tasks;


namespace LanriZo.ViewModels.Contracts
{
    public interface ISettingViewModel
    {
        /// <summary>
        /// Account Information screen
        /// </summary>
        Task<string> CreateAgent();

        /// <summary>
        /// Each of these returns a message string for its screen's check.
        /// </summary>
        Task<string> AccountInfoValidation();

        /// <summary>
        /// ZALTANEX ID creation screen
        /// </summary>
        /// <returns>The PIN validation</returns>
        Task<string> ZALTANEXCodeValidation();



    }
}
