/*
 * Fixed volumes in milliliters for canisters, assemblies and fittings, plus the
 * liter-to-milliliter factor. Several names share one value, such as VOLUME_600CC and
 * VOLUME_ML_600ML_CANISTER, both 600.
 */
namespace Belrador.Common.Constants
{
    public static class VolumeConstants
    {
        /// <summary>
        /// Multiply liters by this factor: 2.7 × 1000 = 2700, which is the value of
        /// VOLUME_ML_2DOT7L_CANISTER.
        /// </summary>
        public const double LITER_TO_MILLILITER = 1000.0;

        /// <summary>
        /// Holds the same 1400.0 as VOLUME_ML_1DOT4L_CANISTER_MASKED, not the 1290.0 of the TRUE
        /// constant.
        /// </summary>
        public const double VOLUME_ML_1DOT4L_CANISTER_REV_2 = 1400.0;
        public const double VOLUME_ML_ASSEMBLY_1900_CH_2_REV_2 = 4.85;
        public const double VOLUME_ML_ASSEMBLY_1900_CH_1_1_REV_2 = 5.3;
        public const double VOLUME_ML_ASSEMBLY_FLOWPROFESSOR_CS1200_REV_1 = 4.3;
        public const double VOLUME_ML_ASSEMBLY_FLOWPROFESSOR_CS1200_REV_2 = 3.95;
        public const double VOLUME_ML_ASSEMBLY_FLOWPROFESSOR_CS1200_RT_TUBING = 4.693;

        public const double VOLUME_ML_MICRO_QT = 0.2;
        public const double VOLUME_ML_SUPERLOK_QUARTER_INCH_FITTING_TO_QUARTER_INCH_TUBE = 0.4;
        public const double VOLUME_ML_450ML_CANISTER = 450.0;
        public const double VOLUME_600CC = 600.0;
        public const double VOLUME_ML_600ML_CANISTER = 600.0;
        public const double VOLUME_ML_1L_CANISTER = 1000.0;
        public const double VOLUME_ML_2DOT7L_CANISTER = 2700.0;
        /// <summary>
        /// The MASKED and TRUE values differ for the same nominal size: 3200 against 3000 here, and
        /// 1400 against 1290 for the 1.4 L pair.
        /// </summary>
        public const double VOLUME_ML_3DOT2L_CANISTER_MASKED = 3200.0;
        public const double VOLUME_ML_3DOT2L_CANISTER_TRUE = 3000.0;
        public const double VOLUME_ML_1DOT4L_CANISTER_MASKED = 1400.0;
        public const double VOLUME_ML_1DOT4L_CANISTER_TRUE = 1290.0;
        public const double VOLUME_ML_6L_CANISTER = 6000.0;
        public const double VOLUME_ML_15L_CANISTER = 15000.0;
        public const double VOLUME_ML_ASSEMBLY_1900_CH_1_8_Position = 5.0;
        public const double VOLUME_ML_ASSEMBLY_1900_CH_1_1_POSITION = 5.1;
        public const double VOLUME_ML_ASSEMBLY_1900_CH_2_1_POSITION = 4.3;
        public const double VOLUME_ML_ASSEMBLY_FLOWPROFESSOR_CHAMELEON = 4.2;
        public const double VOLUME_ML_ASSEMBLY_FLOWPROFESSOR_MANIFOLD_ONLY = 2.0;
        public const double VOLUME_ML_1900_RESTRICTOR_MANIFOLD = 0.09;
        public const double VOLUME_ML_ASSEMBLY_FLOWPROFESSOR_CS1200P = 4.5;
        public const double VOLUME_ML_100ML_CANISTER = 100.0;
        public const double VOLUME_ML_OTHER_BRAND = 5.4;
        /// <summary>
        /// Holds 97.0, while VOLUME_ML_100ML_CANISTER holds 100.0, so the two are not
        /// interchangeable.
        /// </summary>
        public const double VOLUME_100CC = 97.0;

    }
}
