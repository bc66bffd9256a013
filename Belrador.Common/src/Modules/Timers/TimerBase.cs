using System;
using System.Threading;
using Belrador.Common.Modules.Process;
using Belrador.Common.Modules.StepStatus.Enums;
using Belrador.Common.Utils;

namespace Belrador.Common.Modules.Timers
{
    /// <summary>
    /// Runs <see cref="Tick"/> every interval on its own timer until <see cref="StopTimer"/>, a
    /// time-out or an exception ends the run. Status, error, elapsed time and step state go out
    /// through the <see cref="IProcessStatusPublisher"/> given at construction. Plain logic: no
    /// WPF type is named here.
    /// </summary>
    public abstract class TimerBase : IDisposable
    {
        #region Private Fields

        private readonly IProcessStatusPublisher _ProcessStatusPublisher;
        private readonly int _Interval;
        private readonly Timer _Timer;
        private readonly BelradorStopwatch _Stopwatch = new BelradorStopwatch();
        /// <summary>
        /// Set while no run is going on; <see cref="Run"/> waits on it.
        /// </summary>
        private readonly ManualResetEventSlim _Stopped = new ManualResetEventSlim(true);
        /// <summary>
        /// Held for the whole of a tick, so a stop from another thread waits for the tick to end.
        /// </summary>
        private readonly object _TickLock = new object();
        private bool _IsRunning;
        private bool _Disposed;

        #endregion Private Fields

        #region Constructor

        /// <summary>
        /// The timer is created stopped; <see cref="StartTimer"/> or <see cref="Run"/> starts it.
        /// </summary>
        /// <param name="processStatusPublisher">Receives status, error, elapsed and step state.</param>
        /// <param name="interval">Milliseconds between two ticks.</param>
        protected TimerBase(IProcessStatusPublisher processStatusPublisher, int interval)
        {
            _ProcessStatusPublisher = processStatusPublisher;
            _Interval = interval;
            _Timer = new Timer(OnTimerElapsed, null, Timeout.Infinite, Timeout.Infinite);
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Id of the step; it matches the id of its StepItem in the step list.
        /// </summary>
        public string UniqueId { get; protected set; }

        public string GroupId { get; protected set; }

        public string Description { get; protected set; }

        /// <summary>
        /// True once an error, an exception or a time-out has ended or marked the run.
        /// </summary>
        public bool IsErrored { get; protected set; }

        /// <summary>
        /// When true, the run ends through <see cref="OnTimeOut"/> once <see cref="Elapsed"/>
        /// passes <see cref="TimeOutMinutes"/>.
        /// </summary>
        protected bool IsTimeOutEnabled { get; set; } = true;

        /// <summary>
        /// Defaults to 60 minutes.
        /// </summary>
        protected double TimeOutMinutes { get; set; } = 60;

        /// <summary>
        /// Time since the timer was started; it stops counting when the run ends.
        /// </summary>
        protected TimeSpan Elapsed => _Stopwatch.Elapsed;

        #endregion Properties

        #region Internal Methods

        /// <summary>
        /// Runs the work to its end on the timer and blocks the caller meanwhile: <see cref="Start"/>
        /// once, then a tick every interval until the run ends. Returns false when Start refused or
        /// the run ended errored.
        /// </summary>
        internal bool Run()
        {
            try
            {
                if (!Start()) { return false; }
            }
            catch (Exception ex)
            {
                RaiseErrorThrown(ex);
                return false;
            }

            StartTimer();
            _Stopped.Wait();
            return !IsErrored;
        }

        /// <summary>
        /// Ends the run from outside as if the work had called <see cref="StopTimer"/>.
        /// </summary>
        internal void End() => StopTimer();

        #endregion Internal Methods

        #region Protected Methods

        /// <summary>
        /// Called once before the first tick; returning false cancels the run.
        /// </summary>
        protected virtual bool Start() => true;

        /// <summary>
        /// The work done on every tick.
        /// </summary>
        protected abstract void Tick();

        /// <summary>
        /// Called when the run ends through <see cref="StopTimer"/>; not on error or time-out.
        /// </summary>
        protected virtual bool Finish() => true;

        /// <summary>
        /// Called before every <see cref="Tick"/>.
        /// </summary>
        protected virtual void OnTickBeginning() { }

        /// <summary>
        /// Called once the run has timed out and stopped; marks the run errored.
        /// </summary>
        protected virtual void OnTimeOut()
        {
            SetError($"Timed out after {TimeOutMinutes} minutes");
        }

        /// <summary>
        /// Called once an exception has ended the run; marks the run errored.
        /// </summary>
        protected virtual void OnErrorThrown(Exception ex)
        {
            SetError(ex.Message);
        }

        /// <summary>
        /// Starts ticking every interval and restarts <see cref="Elapsed"/>.
        /// </summary>
        protected void StartTimer()
        {
            lock (_TickLock)
            {
                if (_Disposed) { return; }
                _Stopped.Reset();
                _IsRunning = true;
                _Stopwatch.Restart();
                _Timer.Change(_Interval, _Interval);
            }
        }

        /// <summary>
        /// Ends the run normally: the timer stops, then <see cref="Finish"/> runs. A second call does
        /// nothing.
        /// </summary>
        protected void StopTimer()
        {
            if (!Halt()) { return; }

            try
            {
                Finish();
            }
            catch (Exception ex)
            {
                RaiseErrorThrown(ex);
            }
            finally
            {
                _Stopped.Set();
            }
        }

        protected void SetStatus(string status) => _ProcessStatusPublisher?.PublishStatus(status);

        protected void SetElapsed(TimeSpan elapsed) => _ProcessStatusPublisher?.PublishElapsed(elapsed);

        protected void SetStepState(StepStatusTypes state) => _ProcessStatusPublisher?.PublishStepState(UniqueId, state);

        /// <summary>
        /// Marks the run errored and publishes the message.
        /// </summary>
        protected bool SetError(string message)
        {
            IsErrored = true;
            _ProcessStatusPublisher?.PublishError(message);
            return true;
        }

        protected void ClearError()
        {
            IsErrored = false;
            _ProcessStatusPublisher?.ClearError();
        }

        #endregion Protected Methods

        #region Private Methods

        /// <summary>
        /// A tick that finds the previous one still running is dropped.
        /// </summary>
        private void OnTimerElapsed(object state)
        {
            if (!Monitor.TryEnter(_TickLock)) { return; }

            try
            {
                if (!_IsRunning) { return; }

                if (IsTimeOutEnabled && Elapsed.TotalMinutes > TimeOutMinutes)
                {
                    Halt();
                    try
                    {
                        OnTimeOut();
                    }
                    catch (Exception ex)
                    {
                        RaiseErrorThrown(ex);
                    }
                    _Stopped.Set();
                    return;
                }

                OnTickBeginning();
                Tick();
            }
            catch (Exception ex)
            {
                Halt();
                RaiseErrorThrown(ex);
                _Stopped.Set();
            }
            finally
            {
                Monitor.Exit(_TickLock);
            }
        }

        /// <summary>
        /// Stops the timer; returns false when it was not running.
        /// </summary>
        private bool Halt()
        {
            lock (_TickLock)
            {
                if (!_IsRunning) { return false; }
                _IsRunning = false;
                _Timer.Change(Timeout.Infinite, Timeout.Infinite);
                _Stopwatch.Stop();
                return true;
            }
        }

        /// <summary>
        /// An exception thrown by the handler itself still leaves the run errored, never on the
        /// timer thread.
        /// </summary>
        private void RaiseErrorThrown(Exception ex)
        {
            try
            {
                OnErrorThrown(ex);
            }
            catch (Exception)
            {
                IsErrored = true;
            }
        }

        #endregion Private Methods

        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Stops the timer without <see cref="Finish"/> and releases a caller waiting in Run.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_Disposed) { return; }

            if (disposing)
            {
                Halt();
                _Stopped.Set();
                lock (_TickLock)
                {
                    _Disposed = true;
                    _Timer.Dispose();
                }
            }
            _Disposed = true;
        }

        #endregion IDisposable
    }
}
