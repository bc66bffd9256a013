/*
 * Holds the Unicard port, four oven port numbers and the Unicard device description, all fixed at
 * construction. Each constructor takes a different share of these values from an override model:
 * all ports, only the oven ports, or only the Unicard port.
 */
using TalreBex.Infrastructure.Interfaces;
using TalreBex.Modules.Override.Models;

namespace TalreBex.Models.Instruments
{
    public sealed class E3100Comports : I3100Comports
    {
        #region Constructor

        /// <summary>
        /// Used when the Unicard override is enabled. UnicardDeviceDescription stays null, which
        /// the parameters factory treats as an unknown device and maps to E3100A when the
        /// configuration is Autodetect.
        /// </summary>
        internal E3100Comports(IOverrideModel overrideModel)
        {
            UnicardComport = overrideModel.UnicardComport;
            Oven1Comport = overrideModel.Oven1Comport;
            Oven2Comport = overrideModel.Oven2Comport;
            Oven3Comport = overrideModel.Oven3Comport;
            Oven4Comport = overrideModel.Oven4Comport;
        }

        /// <summary>
        /// Used after device detection: the found port and description take the place of the
        /// override Unicard values, while the oven ports still come from the override model.
        /// </summary>
        internal E3100Comports(byte unicardComport, string unicardDeviceDescription, IOverrideModel overrideModel)
        {
            UnicardComport = unicardComport;
            UnicardDeviceDescription = unicardDeviceDescription;
            
            Oven1Comport = overrideModel.Oven1Comport;
            Oven2Comport = overrideModel.Oven2Comport;
            Oven3Comport = overrideModel.Oven3Comport;
            Oven4Comport = overrideModel.Oven4Comport;
        }

        /// <summary>
        /// Takes the oven ports directly and only the Unicard port from the override model;
        /// UnicardDeviceDescription is left null.
        /// </summary>
        internal E3100Comports(byte oven1Comport,
                                byte oven2Comport,
                                byte oven3Comport,
                                byte oven4Comport,
                                IOverrideModel overrideModel)
        {
            UnicardComport = overrideModel.UnicardComport;
            Oven1Comport = oven1Comport;
            Oven2Comport = oven2Comport;
            Oven3Comport = oven3Comport;
            Oven4Comport = oven4Comport;
        }

        #endregion
        
        #region Properties

        public byte Oven1Comport { get; }

        public byte Oven2Comport { get; }

        public byte Oven3Comport { get; }

        public byte Oven4Comport { get; }
        public byte UnicardComport { get; }
        public string UnicardDeviceDescription { get; }
        #endregion
    }
}
