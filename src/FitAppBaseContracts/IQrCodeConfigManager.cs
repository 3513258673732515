using System.Collections.Generic;

namespace DORVINIX.SAT.FittingApps.FitAppBaseContracts
{
    public interface IQrCodeConfigManager
    {
        /// <summary>
        /// Converts the AppSmartRelayConfigDto list to the corresponding QR code string and returns it.
        /// </summary>
        /// <param name="configDtoList">The config dto list.</param>
        string TransformConfigDataToQrString(IList<AppSmartRelayConfigDto> configDtoList);
        
        /// <summary>
        /// Converts the QR compatible string to AppSmartRelayConfigDto.
        /// </summary>
        /// <param name="qrCompatibleString">The QR compatible string.</param>
        IList<AppSmartRelayConfigDto> TransformStringToAppConfig(string qrCompatibleString);
    }
}
