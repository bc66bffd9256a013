/*
 * Drives one board through the refresh, communication and listening interfaces. It exposes the
 * board's comports, safety trips, link-active message, shutdown and calibration save, with an
 * event for a saved calibration.
 */
using Belrador.Common.Communication;
using Belrador.MVVM.Models;
using Belrador.SL2.Models;
using Belrador.SL2.Models.Serializable;
using System;
using System.Collections.Generic;

namespace Belrador.SL2.Interfaces
{
    public interface IUnicardController
        : IRefreshable,
        ICommunicationListener,
        ICommunication,
        INotifyCommunicationChanged
    {
        IComports Comports { get; }

        byte BoardNumber { get; }

        ISafetyTrips SafetyTrips { get; }

        void SaveCalibrationData();

        /// <summary>
        /// Import and export take a board number explicitly instead of using BoardNumber.
        /// </summary>
        void ImportCalibrationData(byte boardNumber, IEnumerable<CalibrationItem> calibrationData);

        IEnumerable<CalibrationItem> ExportCalibrationData(byte boardNumber);

        void SendLinkActive();

        event Action UnicardCalibrationSaved;

        void ShutDown();
    }
}
