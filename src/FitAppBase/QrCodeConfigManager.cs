/*
 * Encodes one or two HI configurations into a semicolon-separated string for a QR code, and parses
 * such a string back. Each HI becomes a fixed block of 98 fields: 26 header fields, then six
 * program slots of 12 fields each. Every field, including the last, ends with ';'. Encoding pads
 * missing slots with all-zero slots and stores a sum of selected header values in QrCheckSum.
 * Decoding infers the HI count from the field count, rebuilds each block by position and rejects
 * it when the recomputed sum differs. Both directions rely on the same field order, so a change to
 * one must be mirrored in the other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DORVINIX.SAT.FittingApps.FitAppBaseContracts;

namespace DORVINIX.SAT.FittingApps.FitAppBase
{
    public sealed class QrCodeConfigManager : IQrCodeConfigManager
    {
        /// <summary>
        /// Every encoded HI carries exactly this many slots: encoding rejects more and pads fewer,
        /// and decoding always reads this many.
        /// </summary>
        private const int MaxNumberSlots = 6;
        /// <summary>
        /// 26 header fields plus 6 slots × 12 fields gives 98 fields per HI.
        /// </summary>
        private const int CountFieldsMonaural = 98;
        /// <summary>
        /// Two HI blocks of 98 fields each; decoding uses this only to recognise the field count.
        /// </summary>
        private const int CountFieldsBinaural = 196;

        /// <summary>
        /// Appends, for each config in list order, its header fields and then its six slot blocks.
        /// An empty list yields an empty string, which TransformStringToAppConfig rejects. Sets
        /// QrCheckSum on each passed-in config as a side effect.
        /// </summary>
        public string TransformConfigDataToQrString(IList<AppSmartRelayConfigDto> configDtoList)
        {
            // Only the upper bound is checked here; the decoder accepts exactly one or two HI
            // blocks.
            if (configDtoList.Count > 2)
            {
                throw new ArgumentException("More than 2 HI is not allowed for generating QR Code");
            }

            var result = string.Empty;
            foreach (var appConfigItem in configDtoList)
            {
                // Written back into the caller's object before serialising so the header's last
                // field carries it; the Checksum property is one of the summed inputs, not this
                // result.
                appConfigItem.QrCheckSum = CalcChecksum(appConfigItem);
                // This field order defines the positions read back at offset + 0 to offset + 25 in
                // TransformStringToAppConfig. HiName is written as-is, so it must not contain ';',
                // which would change the field count the decoder relies on.
                result +=
                    appConfigItem.Checksum + ";" +
                    appConfigItem.PricePoint + ";" +
                    appConfigItem.Platform + ";" +
                    appConfigItem.HiSide + ";" +
                    appConfigItem.AppType + ";" +
                    appConfigItem.MinorVersion + ";" +
                    appConfigItem.MajorVersion + ";" +
                    appConfigItem.RegCount + ";" +
                    appConfigItem.BrandCode + ";" +
                    (appConfigItem.BrandNeutral ? "1" : "0") + ";" +
                    appConfigItem.FirmwareMajorVersion + ";" +
                    appConfigItem.FirmwareMinorVersion + ";" +
                    (appConfigItem.SmartPairing ? "1" : "0") + ";" +
                    (appConfigItem.UseArc ? "1" : "0") + ";" +
                    (appConfigItem.Binaural ? "1" : "0") + ";" +
                    appConfigItem.NumberActivePrograms + ";" +
                    appConfigItem.MaximumIntelliZoomPosition + ";" +
                    appConfigItem.IntelliZoomDefaultPosition + ";" +
                    (appConfigItem.SideLookAvailable ? "1" : "0") + ";" +
                    (appConfigItem.IntelliLookAvailable ? "1" : "0") + ";" +
                    (appConfigItem.IntelliZoomAvailable ? "1" : "0") + ";" +
                    appConfigItem.VolumeControlSize + ";" +
                    appConfigItem.SoundControlSize + ";" +
                    appConfigItem.TinnitusMaskerVolumeControl + ";" +
                    appConfigItem.HiName + ";" +
                    appConfigItem.QrCheckSum + ";";

                // Runs after the header has been appended and QrCheckSum set; the partly built
                // string is discarded when this throws.
                if (appConfigItem.ProgramSlotConfig.Count > MaxNumberSlots)
                {
                    throw new IndexOutOfRangeException("invalid program slot configuration");
                }
                foreach (var configItem in appConfigItem.ProgramSlotConfig)
                {
                    result += CreateQrStringFromSlotConfig(configItem);
                }
                // Padding keeps every HI block at 98 fields; for example, two configured slots get
                // four empty slots, each encoded as twelve "0;" fields.
                if (appConfigItem.ProgramSlotConfig.Count < MaxNumberSlots)
                {
                    var numberEmptySlots = MaxNumberSlots - appConfigItem.ProgramSlotConfig.Count;
                    for (int cnt = 0; cnt < numberEmptySlots; cnt++)
                    {
                        result += CreateQrStringFromSlotConfig(CreateEmptySlotInformation());
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Emits the 12 slot fields in the order CreateProgramSlotConfigDto reads them as indices 0
        /// to 11, with booleans as "1" or "0".
        /// </summary>
        private static string CreateQrStringFromSlotConfig(ProgramSlotConfigDto prgCfg)
        {
            return (prgCfg.ProgramSelectableByUser ? "1" : "0") + ";" +
                   (prgCfg.CrosActive ? "1" : "0") + ";" +
                   (prgCfg.ExternalAudio ? "1" : "0") + ";" +
                   (prgCfg.VolumeControlAvailable ? "1" : "0") + ";" +
                   (prgCfg.SoundControlAvailable ? "1" : "0") + ";" +
                   prgCfg.CodingHpNames + ";" +
                   (prgCfg.BluetoothPhone ? "1" : "0") + ";" +
                   prgCfg.ScShapeParameter + ";" +
                   (prgCfg.TinitusMasker ? "1" : "0") + ";" +
                   (prgCfg.AudioshoeOperation ? "1" : "0") + ";" +
                   (prgCfg.TelecoilOperation ? "1" : "0") + ";" +
                   (prgCfg.RcuOperation ? "1" : "0") + ";";
        }

        /// <summary>
        /// The explicit values equal the property defaults. The slot encodes as twelve zeros and
        /// decodes as an all-false, all-zero slot, so a round trip returns six slots even when
        /// fewer were given.
        /// </summary>
        private ProgramSlotConfigDto CreateEmptySlotInformation()
        {
            return new ProgramSlotConfigDto
            {
                AudioshoeOperation = false,
                BluetoothPhone = false,
                CodingHpNames = 0,
                ExternalAudio = false,
                ProgramSelectableByUser = false,
                RcuOperation = false,
                ScShapeParameter = 0,
                SoundControlAvailable = false,
                TelecoilOperation = false,
                TinitusMasker = false,
                VolumeControlAvailable = false,
                CrosActive = false
            };
        }

        /// <summary>
        /// Plain integer sum over the Checksum property and a subset of header fields. PricePoint,
        /// Platform, HiSide, HiName, SmartPairing, UseArc, Binaural, the three availability flags
        /// and all slot data are not included, so changes to them do not affect the comparison.
        /// Example: Checksum 5, AppType 1, MinorVersion 2, MajorVersion 3 and all other summed
        /// values 0 give 11.
        /// </summary>
        private int CalcChecksum(AppSmartRelayConfigDto configDto)
        {
            return configDto.Checksum +
                   configDto.AppType +
                   configDto.MinorVersion +
                   configDto.MajorVersion +
                   configDto.RegCount +
                   configDto.BrandCode +
                   (configDto.BrandNeutral ? 1 : 0) +
                   configDto.FirmwareMajorVersion +
                   configDto.FirmwareMinorVersion +
                   configDto.NumberActivePrograms +
                   configDto.MaximumIntelliZoomPosition +
                   configDto.IntelliZoomDefaultPosition +
                   configDto.VolumeControlSize +
                   configDto.SoundControlSize +
                   configDto.TinnitusMaskerVolumeControl;
        }

        /// <summary>
        /// Parses a string produced by TransformConfigDataToQrString back into one or two configs
        /// with six slots each. Numeric fields that are not integers make Convert throw, and
        /// booleans decode as true for any non-zero value.
        /// </summary>
        public IList<AppSmartRelayConfigDto> TransformStringToAppConfig(string qrCompatibleString)
        {
            IList<AppSmartRelayConfigDto> resultList = new List<AppSmartRelayConfigDto>();

            // Because each field ends with ';', Split yields one trailing empty entry, hence the +
            // 1 cases below; an empty input yields a single entry and falls to default.
            var qrCodeList = qrCompatibleString.Split(';').ToList();

            int countHi;
            // The HI count comes only from the field count; the Binaural and HiSide values are not
            // consulted.
            switch (qrCodeList.Count)
            {
                case CountFieldsMonaural + 1: //one HI + trailing ";"
                    countHi = 1;
                    break;
                case CountFieldsBinaural + 1: //two HI + trailing ";"
                    countHi = 2;
                    break;

                default:
                    throw new IndexOutOfRangeException();
            }

            for (int idxHi = 0; idxHi < countHi; idxHi++)
            {
                // Each HI block starts 98 fields after the previous one, so the second HI's header
                // spans indices 98 to 123.
                var offset = CountFieldsMonaural * idxHi;
                var resultItem = new AppSmartRelayConfigDto
                {
                    Checksum = Convert.ToInt32(qrCodeList[offset + 0]),
                    PricePoint = Convert.ToInt32(qrCodeList[offset + 1]),
                    Platform = Convert.ToInt32(qrCodeList[offset + 2]),
                    HiSide = Convert.ToInt32(qrCodeList[offset + 3]),
                    AppType = Convert.ToInt32(qrCodeList[offset + 4]),
                    MinorVersion = Convert.ToInt32(qrCodeList[offset + 5]),
                    MajorVersion = Convert.ToInt32(qrCodeList[offset + 6]),
                    RegCount = Convert.ToInt32(qrCodeList[offset + 7]),
                    BrandCode = Convert.ToInt32(qrCodeList[offset + 8]),
                    BrandNeutral = Convert.ToBoolean(Convert.ToInt32(qrCodeList[offset + 9])),
                    FirmwareMajorVersion =
                        Convert.ToInt32(qrCodeList[offset + 10]),
                    FirmwareMinorVersion =
                        Convert.ToInt32(qrCodeList[offset + 11]),
                    SmartPairing =
                        Convert.ToBoolean(Convert.ToInt32(qrCodeList[offset + 12])),
                    UseArc =
                        Convert.ToBoolean(Convert.ToInt32(qrCodeList[offset + 13])),
                    Binaural =
                        Convert.ToBoolean(Convert.ToInt32(qrCodeList[offset + 14])),
                    NumberActivePrograms =
                        Convert.ToInt32(qrCodeList[offset + 15]),
                    MaximumIntelliZoomPosition =
                        Convert.ToInt32(qrCodeList[offset + 16]),
                    IntelliZoomDefaultPosition =
                        Convert.ToInt32(qrCodeList[offset + 17]),
                    SideLookAvailable =
                        Convert.ToBoolean(Convert.ToInt32(qrCodeList[offset + 18])),
                    IntelliLookAvailable =
                        Convert.ToBoolean(Convert.ToInt32(qrCodeList[offset + 19])),
                    IntelliZoomAvailable =
                        Convert.ToBoolean(Convert.ToInt32(qrCodeList[offset + 20])),
                    VolumeControlSize =
                        Convert.ToInt32(qrCodeList[offset + 21]),
                    SoundControlSize =
                        Convert.ToInt32(qrCodeList[offset + 22]),
                    TinnitusMaskerVolumeControl =
                        Convert.ToInt32(qrCodeList[offset + 23]),
                    HiName = qrCodeList[offset + 24],
                    QrCheckSum = Convert.ToInt32(qrCodeList[offset + 25]),
                    ProgramSlotConfig = new List<ProgramSlotConfigDto>()
                };

                // Slots follow the 26 header fields. For the second HI, slot k starts at 124 +
                // 12k, so the last slot covers 184 to 195 and index 196 is the trailing empty
                // entry.
                var startIndex = offset + 26;
                for (int index = 0; index < MaxNumberSlots; index++)
                {
                    var programCfgItem = CreateProgramSlotConfigDto(qrCodeList.GetRange(startIndex, 12));
                    resultItem.ProgramSlotConfig.Add(programCfgItem);
                    startIndex = startIndex + 12;
                }

                // Recomputes the sum from the parsed fields and compares it with the stored
                // QrCheckSum; one mismatching HI aborts the whole call, so no partial list is
                // returned.
                if (CalcChecksum(resultItem) != resultItem.QrCheckSum)
                {
                    throw new ArgumentException("Calculated Checksum does not match");
                }
                resultList.Add(resultItem);
            }

            return resultList;
        }

        /// <summary>
        /// Expects exactly 12 entries in encoding order; the caller's GetRange supplies that
        /// window.
        /// </summary>
        private static ProgramSlotConfigDto CreateProgramSlotConfigDto(IList<string> configList)
        {
            return new ProgramSlotConfigDto
            {
                ProgramSelectableByUser = Convert.ToBoolean(Convert.ToInt32(configList[0])),
                CrosActive = Convert.ToBoolean(Convert.ToInt32(configList[1])),
                ExternalAudio = Convert.ToBoolean(Convert.ToInt32(configList[2])),
                VolumeControlAvailable = Convert.ToBoolean(Convert.ToInt32(configList[3])),
                SoundControlAvailable = Convert.ToBoolean(Convert.ToInt32(configList[4])),
                CodingHpNames = Convert.ToInt32(configList[5]),
                BluetoothPhone = Convert.ToBoolean(Convert.ToInt32(configList[6])),
                ScShapeParameter = Convert.ToInt32(configList[7]),
                TinitusMasker = Convert.ToBoolean(Convert.ToInt32(configList[8])),
                AudioshoeOperation = Convert.ToBoolean(Convert.ToInt32(configList[9])),
                TelecoilOperation = Convert.ToBoolean(Convert.ToInt32(configList[10])),
                RcuOperation = Convert.ToBoolean(Convert.ToInt32(configList[11]))
            };
        }
    }
}
