/*
 * Gives each VolumeTypes canister a display label, a custom flag and a capacity in millilitres
 * taken from VolumeConstants. The public masked and true volume methods both go through
 * GetMilliliters, which picks one of two private lookup switches. The two lookups share the same
 * constants except for the 1.4 L and 3.2 L canisters. Values not covered by a switch give "Error"
 * for the label and 0 for a volume.
 */
using Belrador.Common.Constants;
using Belrador.Common.Enums;

namespace Belrador.Common.Extensions
{
    public static class VolumeTypesExtensions
    {
        /// <summary>
        /// Gets the display string for VolumeTypes.
        /// </summary>
        /// <param name="volume">The value.</param>
        /// <returns></returns>
        public static string GetDisplayName(this VolumeTypes volume)
        {
            // A new VolumeTypes member needs a case here and in both volume lookups, or it shows
            // "Error" and measures 0 mL.
            switch (volume)
            {
                case VolumeTypes.Canister100mL:
                    return "100 mL";
                case VolumeTypes.Canister450mL:
                    return "450 mL";
                case VolumeTypes.Canister600mL:
                    return "600 mL";
                case VolumeTypes.Canister1L:
                    return "1 Liter";
                case VolumeTypes.Canister1_4L:
                    return "1.4 Liter";
                case VolumeTypes.Canister2_7L:
                    return "2.7 Liter";
                case VolumeTypes.Canister3_2L:
                    return "3.2 Liter";
                case VolumeTypes.Canister6L:
                    return "6 Liter";
                case VolumeTypes.Canister15L:
                    return "15 Liter";
                case VolumeTypes.Custom:
                    return "Custom";
                // Canister1_4LREV2 shows the same "1.4 Liter" label as Canister1_4L, so the two
                // cannot be told apart by label alone; only their volume constants differ.
                case VolumeTypes.Canister1_4LREV2:
                    return "1.4 Liter";
                // Any value without a case, including an integer cast to VolumeTypes that has no
                // named member, shows "Error".
                default:
                    return "Error";
            }
        }

        /// <summary>
        /// Determines whether [is custom].
        /// </summary>
        /// <param name="volume">The volume.</param>
        /// <returns>
        ///   <c>true</c> if [is custom] [the specified volume]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsCustom(this VolumeTypes volume)
        {
            // Only VolumeTypes.Custom counts as custom. Custom has no case in either volume
            // lookup, so its masked and true volumes are both 0.
            if (volume == VolumeTypes.Custom)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gets the milliliters.
        /// </summary>
        /// <param name="volume">The volume.</param>
        /// <returns></returns>
        public static double GetMaskedVolumeML(this VolumeTypes volume)
        {
            // Returns the masked capacity, which differs from the true one only for Canister1_4L
            // and Canister3_2L.
            return GetMilliliters(volume, isMasked: true);
        }

        /// <summary>
        /// Gets the milliliters.
        /// </summary>
        /// <param name="volume">The volume.</param>
        /// <returns></returns>
        public static double GetTrueVolumeML(this VolumeTypes volume)
        {
            // Returns the true capacity. For every canister other than Canister1_4L and
            // Canister3_2L it is the same constant as the masked capacity.
            return GetMilliliters(volume, isMasked: false);
        }

        /// <summary>
        /// Gets the masked volume ml internal.
        /// </summary>
        /// <param name="volume">The volume.</param>
        /// <returns></returns>
        private static double GetMaskedVolumeMLInternal(this VolumeTypes volume)
        {
            // Masked lookup: the two masked entries are for 1.4 L and 3.2 L; every other case
            // reads the same constant as the true lookup.
            switch (volume)
            {
                case VolumeTypes.Canister100mL:
                    return VolumeConstants.VOLUME_ML_100ML_CANISTER;
                case VolumeTypes.Canister450mL:
                    return VolumeConstants.VOLUME_ML_450ML_CANISTER;
                case VolumeTypes.Canister600mL:
                    return VolumeConstants.VOLUME_ML_600ML_CANISTER;
                case VolumeTypes.Canister1L:
                    return VolumeConstants.VOLUME_ML_1L_CANISTER;
                case VolumeTypes.Canister1_4L:
                    return VolumeConstants.VOLUME_ML_1DOT4L_CANISTER_MASKED;
                case VolumeTypes.Canister2_7L:
                    return VolumeConstants.VOLUME_ML_2DOT7L_CANISTER;
                case VolumeTypes.Canister3_2L:
                    return VolumeConstants.VOLUME_ML_3DOT2L_CANISTER_MASKED;
                case VolumeTypes.Canister6L:
                    return VolumeConstants.VOLUME_ML_6L_CANISTER;
                case VolumeTypes.Canister15L:
                    return VolumeConstants.VOLUME_ML_15L_CANISTER;
                case VolumeTypes.Canister1_4LREV2:
                    return VolumeConstants.VOLUME_ML_1DOT4L_CANISTER_REV_2;
                // Custom and any value without a case give 0, so callers dividing by a volume must
                // check for 0 first.
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Gets the milliliters.
        /// </summary>
        /// <param name="volume">The volume.</param>
        /// <param name="isMasked">Whether the masked volume is returned.</param>
        /// <returns></returns>
        private static double GetMilliliters(this VolumeTypes volume, bool isMasked)
        {
            // The only branch between the two lookups; isMasked true goes to the masked table,
            // false to the true table.
            if (isMasked)
            {
                return GetMaskedVolumeMLInternal(volume);
            }
            return GetTrueVolumeMLInternal(volume);

        }

        /// <summary>
        /// Gets the true volume ml internal.
        /// </summary>
        /// <param name="volume">The volume.</param>
        /// <returns></returns>
        private static double GetTrueVolumeMLInternal(this VolumeTypes volume)
        {
            // True lookup: it mirrors the masked switch case for case, using the _TRUE constants
            // for 1.4 L and 3.2 L.
            switch (volume)
            {
                case VolumeTypes.Canister100mL:
                    return VolumeConstants.VOLUME_ML_100ML_CANISTER;
                case VolumeTypes.Canister450mL:
                    return VolumeConstants.VOLUME_ML_450ML_CANISTER;
                case VolumeTypes.Canister600mL:
                    return VolumeConstants.VOLUME_ML_600ML_CANISTER;
                case VolumeTypes.Canister1L:
                    return VolumeConstants.VOLUME_ML_1L_CANISTER;
                case VolumeTypes.Canister1_4L:
                    return VolumeConstants.VOLUME_ML_1DOT4L_CANISTER_TRUE;
                case VolumeTypes.Canister2_7L:
                    return VolumeConstants.VOLUME_ML_2DOT7L_CANISTER;
                case VolumeTypes.Canister3_2L:
                    return VolumeConstants.VOLUME_ML_3DOT2L_CANISTER_TRUE;
                case VolumeTypes.Canister6L:
                    return VolumeConstants.VOLUME_ML_6L_CANISTER;
                case VolumeTypes.Canister15L:
                    return VolumeConstants.VOLUME_ML_15L_CANISTER;
                // Canister1_4LREV2 reads the same REV_2 constant in both lookups, so its masked
                // and true volumes are equal.
                case VolumeTypes.Canister1_4LREV2:
                    return VolumeConstants.VOLUME_ML_1DOT4L_CANISTER_REV_2;
                // Custom and unlisted values return 0, the same as in the masked lookup.
                default:
                    return 0;
            }
        }
    }//Eom
}
