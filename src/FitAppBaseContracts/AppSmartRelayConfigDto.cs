/*
 * Carries one HI's header settings and its program slots between callers and QrCodeConfigManager,
 * which writes and reads these properties as fixed-position text fields, with booleans as "1" or
 * "0".
 */
using System.Collections.Generic;

namespace DORVINIX.SAT.FittingApps.FitAppBaseContracts
{
    public class AppSmartRelayConfigDto
    {
        /// <summary>
        /// An input to the checksum sum, written to and read from field 0; distinct from
        /// QrCheckSum.
        /// </summary>
        public int Checksum { get; set; }
        public int PricePoint { get; set; }
        public int Platform { get; set; }
        public int HiSide { get; set; }
        public int AppType { get; set; }
        public int MinorVersion { get; set; }
        public int MajorVersion { get; set; }
        public int RegCount { get; set; }
        public int BrandCode { get; set; }
        public bool BrandNeutral { get; set; }
        public int FirmwareMajorVersion { get; set; }
        public int FirmwareMinorVersion { get; set; }
        public bool SmartPairing { get; set; }
        public bool UseArc { get; set; }
        public bool Binaural { get; set; }
        public int NumberActivePrograms { get; set; }
        public int MaximumIntelliZoomPosition { get; set; }
        public int IntelliZoomDefaultPosition { get; set; }
        public bool SideLookAvailable { get; set; }
        public bool IntelliLookAvailable { get; set; }
        public bool IntelliZoomAvailable { get; set; }
        public int VolumeControlSize { get; set; }
        public int SoundControlSize { get; set; }
        public int TinnitusMaskerVolumeControl { get; set; }
        /// <summary>
        /// Written unescaped into the QR string, so it must not contain ';'.
        /// </summary>
        public string HiName { get; set; }

        /// <summary>
        /// Set by QrCodeConfigManager during encoding; decoding compares it against the recomputed
        /// sum.
        /// </summary>
        public int QrCheckSum { get; set; }
        /// <summary>
        /// At most six entries when encoding; decoding always fills six.
        /// </summary>
        public IList<ProgramSlotConfigDto> ProgramSlotConfig { get; set; }
    }
}
