/*
 * Tracks thermocouple readings, discarding the first few after creation and keeping a sliding
 * window whose size is TemperatureReadingsSize. Each SetValue adds the reading to the window. Once
 * the window is full, it recomputes Slope as the change per reading between the oldest and newest
 * entries, and only then does the base store the value. Changes of Value are forwarded as the
 * internal ThermoCoupleChanged event, and Dispose removes that subscription.
 */
using Belrador.SL2.Handlers;
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models.Base;
using Belrador.SLX.Events;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace Belrador.SL2.Models
{
    internal class ThermoCouple : ComponentCalibration<ThermoCoupleEvent, ThermoCoupleEventArgs, double>
    {
        private const int NUM_OF_INITIAL_READINGS_TO_TOSS = 5;
        private const int DEFAULT_READINGS_SIZE = 20;
        private readonly Queue<double> _Readings;
        private int _ReadingsTossedCnt;
        private bool _TossInitialReadings = true;

        public ThermoCouple(IEventAggregator eventAggregator, byte boardNumber, string key, string name, IUnicardCalibrationDefaultValues calDefault) :
            base(eventAggregator, boardNumber, key, name, calDefault)
        {
            _Readings = new Queue<double>(DEFAULT_READINGS_SIZE);
            // The window starts at 20 readings. A smaller size set later takes effect on the next
            // AddValue, which dequeues down to it.
            TemperatureReadingsSize = DEFAULT_READINGS_SIZE;

            PropertyChanged += ThermoCouple_PropertyChanged;
        }
        
        internal event ThermoCoupleChangedEventHandler ThermoCoupleChanged;

        public double? Rise { get; private set; }
        public double? Run { get; private set; }
        public double? Slope { get; private set; }
        public int TemperatureReadingsSize { get; private set; }

        public void SetTemperatureReadingsSize(int value)
        {
            TemperatureReadingsSize = value;
        }

        public override bool SetValue(double value)
        {
            // The window and Slope are updated before the base SetValue runs, so they already
            // include this reading by then.
            AddValue(value);
            GetSlope();
            return base.SetValue(value);
        }

        internal IEnumerable<double> TemperatureReadings()
        {
            // ToList copies the queue, so callers get a snapshot that later readings do not
            // change.
            return _Readings.ToList();
        }

        private void AddValue(double value)
        {
            if (_TossInitialReadings)
            {
                // The counter is incremented before the check: calls one to four return early, and
                // the fifth reaches the limit of 5, clears the flag and is enqueued.
                _ReadingsTossedCnt++;
                if (_ReadingsTossedCnt < NUM_OF_INITIAL_READINGS_TO_TOSS)
                    return;

                _TossInitialReadings = false;
            }

            _Readings.Enqueue(value);
            while (_Readings.Count > TemperatureReadingsSize)
                _Readings.Dequeue();
        }

        private double CalcSlope(Point p1, Point p2)
        {
            Rise = p2.Y - p1.Y;
            Run = p2.X - p1.X;
            // A zero rise returns 0 without dividing. Run is zero only for a one-reading window,
            // whose rise is zero too.
            return Rise == 0 ? 0 : Rise.Value / Run.Value;
        }

        private void GetSlope()
        {
            // Until the window is full, Slope is left as it was, which is null before the first
            // full window.
            if (_Readings.Count < TemperatureReadingsSize)
                return;

            // X runs from 0 to Count - 1, so with 20 readings rising from 100 to 110 the slope is
            // 10/19 per reading.
            Point p1 = new Point(0, _Readings.First());
            Point p2 = new Point(_Readings.Count - 1, _Readings.Last());
            Slope = CalcSlope(p1, p2);
        }

        private void RaiseThermocoupleChanged()
        {
            ThermoCoupleChanged?.Invoke(this, Value);
        }

        private void ThermoCouple_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Value))
                RaiseThermocoupleChanged();
        }

        private bool _Disposed;
        protected override void Dispose(bool disposing)
        {
            if (!_Disposed)
            {
                if (disposing)
                    PropertyChanged -= ThermoCouple_PropertyChanged;

                _Disposed = true;
            }
            base.Dispose(disposing);
        }
    }
}
