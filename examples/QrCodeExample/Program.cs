using System;
using System.Collections.Generic;
using DORVINIX.SAT.FittingApps.FitAppBase;
using DORVINIX.SAT.FittingApps.FitAppBaseContracts;

namespace DORVINIX.SAT.FittingApps.QrCodeExample
{
    /// <summary>
    /// Encodes a left and a right hearing aid to the QR text, prints it, decodes it and prints a
    /// few of the fields that came back.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            IQrCodeConfigManager manager = new QrCodeConfigManager();
            var devices = new List<AppSmartRelayConfigDto>
            {
                CreateDevice(1, "Left HI"),
                CreateDevice(2, "Right HI")
            };

            var qrText = manager.TransformConfigDataToQrString(devices);
            Console.WriteLine("QR text:");
            Console.WriteLine(qrText);

            Console.WriteLine("Decoded:");
            foreach (var device in manager.TransformStringToAppConfig(qrText))
            {
                Console.WriteLine(
                    "HiName={0} HiSide={1} Binaural={2} NumberActivePrograms={3} QrCheckSum={4} Slots={5} FirstSlotCodingHpNames={6}",
                    device.HiName, device.HiSide, device.Binaural, device.NumberActivePrograms,
                    device.QrCheckSum, device.ProgramSlotConfig.Count, device.ProgramSlotConfig[0].CodingHpNames);
            }
        }

        private static AppSmartRelayConfigDto CreateDevice(int hiSide, string hiName)
        {
            return new AppSmartRelayConfigDto
            {
                Checksum = 1,
                PricePoint = 3,
                Platform = 5,
                HiSide = hiSide,
                AppType = 2,
                MinorVersion = 4,
                MajorVersion = 1,
                FirmwareMajorVersion = 2,
                SmartPairing = true,
                Binaural = true,
                NumberActivePrograms = 2,
                VolumeControlSize = 8,
                HiName = hiName,
                ProgramSlotConfig = new List<ProgramSlotConfigDto>
                {
                    new ProgramSlotConfigDto { ProgramSelectableByUser = true, VolumeControlAvailable = true, CodingHpNames = 1 },
                    new ProgramSlotConfigDto { ProgramSelectableByUser = true, TelecoilOperation = true, CodingHpNames = 4 }
                }
            };
        }
    }
}
