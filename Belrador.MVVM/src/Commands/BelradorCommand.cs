/*
 * Implements an ICommand that runs its action on a BackgroundWorker, optionally passed to the UI
 * dispatcher, and answers CanExecute from an enable flag, the worker's busy state and an optional
 * predicate. Each watched property is held in a private wrapper that listens to a container's
 * PropertyChanged and re-raises when the named property changes. The command turns every such
 * notification into CanExecuteChanged on the UI thread. Initialize makes the command watch its own
 * IsBusy and _IsEnabled names, so starting or ending a run and calling Enable or Disable refresh
 * bound controls. A run that ends without an exception raises Completed, one that throws is
 * written to an error log, and Dispose detaches the worker and every wrapper, ending the command's
 * subscription to itself.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Prism.Mvvm;
using System.Threading.Tasks;
using Belrador.Logging;

namespace Belrador.MVVM.Commands
{
    /// <summary>
    /// This inherits <see cref="BindableBase"/> so if there are ever additional Can Execute conditions that require their own properties,
    /// then one can extend the command and call any of the <see cref="BindableBase"/> methods to call <see cref="RaisePropertyChanged"/>.
    /// Now there is monitoring of external properties that perform can execute functions but still allow for an additional
    /// collection of functions to do more complex can executes.
    /// </summary>
    public class BelradorCommand : BindableBase, ICommand, IDisposable
    {
        #region Public Events
        /// <summary>
        /// Raised through the application dispatcher, so handlers run on the UI thread; it
        /// carries a null sender and is skipped when no application is running.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Raised after each background run that finishes without an exception, on the UI thread,
        /// with a null sender; an exception is written to the error log instead.
        /// </summary>
        public event EventHandler Completed;
        #endregion Public Events

        #region Constants
        /// <summary>
        /// Destination for exceptions thrown by a background run; BgMain_RunWorkerCompleted writes
        /// e.Error here instead of raising Completed.
        /// </summary>
        private const string ERROR_LOG_PATH = @"C:\SmartLabs\Data\ErrorLogs\BelradorCommandErrorLog.txt";
        #endregion Constants

        #region Protected Fields
        protected readonly Func<object, bool> _canExecuteMethod;
        /// <summary>
        /// Every constructor stores the caller's Action wrapped so it runs synchronously and then
        /// returns an already completed task; DoWork discards that task, so a run counts as
        /// finished when the Action returns.
        /// </summary>
        protected readonly Func<object, Task> _executeMethod;
        #endregion Protected Fields

        #region Private Fields
        /// <summary>
        /// Runs each execution off the calling thread; its IsBusy backs the command's IsBusy, and
        /// Dispose disposes it and sets it to null.
        /// </summary>
        private BackgroundWorker _BackgroundWorker;
        /// <summary>
        /// One wrapper per distinct container and property name pair; a notification from any of
        /// them raises CanExecuteChanged.
        /// </summary>
        private readonly List<BelradorCommandCanExecutePropertyWrapper> _CanExecutePropertiesToMonitor = new List<BelradorCommandCanExecutePropertyWrapper>();
        /// <summary>
        /// When true, DoWork hands the action to the application dispatcher, so the worker thread
        /// waits while the action runs on the UI thread.
        /// </summary>
        private readonly bool _IsPerformedOnUI;
        private bool _Disposed;
        /// <summary>
        /// Toggled by Enable and Disable; while false CanExecute returns false whatever the
        /// predicate says, though Execute does not read it.
        /// </summary>
        private bool _IsEnabled = true;
        #endregion Private Fields

        #region Public Constructors
        public BelradorCommand(Action<object> executeMethod)
        {
            _executeMethod = (arg) =>
            {
                executeMethod(arg);

                return Task.Delay(0);
            };
            _canExecuteMethod = null;
            _IsPerformedOnUI = false;
            Initialize();
        }

        public BelradorCommand(Action<object> executeMethod, bool isPerformedOnUI)
        {
            _executeMethod = (arg) =>
            {
                executeMethod(arg);

                return Task.Delay(0);
            };
            _canExecuteMethod = null;
            _IsPerformedOnUI = isPerformedOnUI;
            Initialize();
        }

        public BelradorCommand(Action<object> executeMethod, Func<object, bool> canExecuteMethod)
        {
            _executeMethod = (arg) =>
            {
                executeMethod(arg);

                return Task.Delay(0);
            };
            _canExecuteMethod = (arg) => canExecuteMethod(arg);
            _IsPerformedOnUI = false;
            Initialize();
        }

        /// <summary>
        /// Watches one property of any INotifyPropertyChanged object, so a change to it makes bound
        /// controls query CanExecute again; watching the same container and name twice keeps one
        /// wrapper.
        /// </summary>
        public void MonitorPropertyForCanExecute(INotifyPropertyChanged propertyContainer, string propertyName)
        {
            var wrapper = new BelradorCommandCanExecutePropertyWrapper(propertyContainer, propertyName);

            // The new wrapper already subscribed to the container in its constructor, so a
            // duplicate is disposed to drop that subscription rather than simply abandoned.
            if (_CanExecutePropertiesToMonitor.Contains(wrapper))
            {
                wrapper.Dispose();

                return;
            }

            wrapper.PropertyChanged += CanExecutePropertyChangedWrapper_PropertyChanged;

            _CanExecutePropertiesToMonitor.Add(wrapper);
        }

        private void CanExecutePropertyChangedWrapper_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCanExecuteChanged();
        }

        public BelradorCommand(Action<object> executeMethod, Func<object, bool> canExecuteMethod, bool isPerformedOnUI)
        {
            _executeMethod = (arg) =>
            {
                executeMethod(arg);

                return Task.Delay(0);
            };
            _canExecuteMethod = (arg) => canExecuteMethod(arg);
            _IsPerformedOnUI = isPerformedOnUI;
            Initialize();
        }
        #endregion Public Constructors

        #region Public Methods
        /// <summary>
        /// Checks stop at the first false: disabled, then busy, then the optional predicate with
        /// the same parameter; with no predicate an enabled, idle command returns true.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            if (!_IsEnabled)
            {
                return false;
            }

            if (IsBusy)
            {
                return false;
            }

            return _canExecuteMethod == null || _canExecuteMethod(parameter);
        }

        public void Execute(object parameter)
        {
            if (_executeMethod == null)
            {
                return;
            }

            // A call during a run is dropped, not queued; RunWorkerAsync would throw on a busy
            // worker.
            if (IsBusy)
            {
                return;
            }

            _BackgroundWorker.RunWorkerAsync(parameter);
        }

        /// <summary>
        /// Callable from any thread: Dispatcher.Invoke runs the handlers on the UI thread and
        /// blocks the caller until they return.
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            if (CanExecuteChanged == null)
            {
                return;
            }

            System.Windows.Application.Current?.Dispatcher?.Invoke(() => 
            {
                CanExecuteChanged(null, new EventArgs());
            });
        }

        private void RaiseCompleted()
        {
            if (Completed == null)
            {
                return;
            }

            System.Windows.Application.Current?.Dispatcher?.Invoke(() =>
            {
                Completed(null, new EventArgs());
            });
        }

        /// <summary>
        /// The change is raised under the field's own name because Initialize watches exactly that
        /// name; it fires even when the command was already disabled.
        /// </summary>
        public void Disable()
        {
            _IsEnabled = false;
            RaisePropertyChanged(nameof(_IsEnabled));
        }

        public void Enable()
        {
            _IsEnabled = true;
            RaisePropertyChanged(nameof(_IsEnabled));
        }

        /// <summary>
        /// Called by every constructor after its fields are set. The command subscribes to its own
        /// PropertyChanged through two wrappers, so its IsBusy and _IsEnabled notifications loop
        /// back into CanExecuteChanged.
        /// </summary>
        private void Initialize()
        {
            MonitorPropertyForCanExecute(this, nameof(IsBusy));
            MonitorPropertyForCanExecute(this, nameof(_IsEnabled));

            _BackgroundWorker = new BackgroundWorker
            {
                WorkerReportsProgress = true,
                WorkerSupportsCancellation = true
            };

            SubscribeToEvents();
        }

        private void SubscribeToEvents()
        {
            if (_BackgroundWorker != null)
            {
                _BackgroundWorker.DoWork += BgMain_DoWork;
                _BackgroundWorker.ProgressChanged += BgMain_ProgressChanged;
                _BackgroundWorker.RunWorkerCompleted += BgMain_RunWorkerCompleted;
            }
        }

        private void UnsubscribeFromEvents()
        {
            if (_BackgroundWorker != null)
            {
                _BackgroundWorker.DoWork -= BgMain_DoWork;
                _BackgroundWorker.ProgressChanged -= BgMain_ProgressChanged;
                _BackgroundWorker.RunWorkerCompleted -= BgMain_RunWorkerCompleted;
            }
        }
        #endregion Public Methods

        #region Public Properties
        /// <summary>
        /// True from RunWorkerAsync until the worker finishes, and false once Dispose has cleared
        /// the worker.
        /// </summary>
        public bool IsBusy => _BackgroundWorker?.IsBusy ?? false;
        #endregion Public Properties

        #region Private Methods
        /// <summary>
        /// Runs on a worker thread. The IsBusy notification reaches CanExecuteChanged, which blocks
        /// this thread until the UI handlers have re-queried CanExecute; only then does the action
        /// start.
        /// </summary>
        private void BgMain_DoWork(object sender, DoWorkEventArgs e)
        {
            RaisePropertyChanged(nameof(IsBusy));
            if (_IsPerformedOnUI)
            {
                // The action runs synchronously on the UI thread with e.Argument; with no running
                // application it is skipped, yet the run still ends as a success.
                System.Windows.Application.Current?.Dispatcher?.Invoke(_executeMethod, e.Argument);
            }
            else
            {
                _executeMethod?.Invoke(e.Argument);
            }

            e.Result = true;
        }

        private void BgMain_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {

        }

        /// <summary>
        /// Raises IsBusy again so watchers re-query CanExecute, then either logs the action's
        /// exception without raising Completed, or raises Completed.
        /// </summary>
        private void BgMain_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            RaisePropertyChanged(nameof(IsBusy));
            if (e.Error != null)
            {
                ExceptionLogger.WriteToFile(e.Error, ERROR_LOG_PATH, true, true);
                return;
            }
            RaiseCompleted();
        }
        #endregion Private Methods

        #region IDisposable Implementation
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        // Destructor
        ~BelradorCommand()
        {
            // Passing false only marks the object disposed; wrappers and worker are left
            // untouched.
            Dispose(false);
        }

        /// <summary>
        /// Only the first call acts. Disposing detaches the worker handlers, unsubscribes and
        /// disposes every wrapper while iterating a copy of the list, clears the list, then
        /// disposes and nulls the worker.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_Disposed)
            {
                return;
            }

            if (disposing)
            {
                // Free up remaining managed resources
                UnsubscribeFromEvents();

                foreach (var wrapper in _CanExecutePropertiesToMonitor.ToList())
                {
                    wrapper.PropertyChanged -= CanExecutePropertyChangedWrapper_PropertyChanged;
                    wrapper.Dispose();
                }

                _CanExecutePropertiesToMonitor.Clear();

                if (_BackgroundWorker != null)
                {
                    _BackgroundWorker.Dispose();
                }

                _BackgroundWorker = null;
            }

            _Disposed = true;
        }
        #endregion IDisposable Implementation

        #region Belrador Command Can Execute Property Wrapper
        private sealed class BelradorCommandCanExecutePropertyWrapper : BindableBase, IEquatable<BelradorCommandCanExecutePropertyWrapper>, IDisposable
        {
            #region Private Fields
            private readonly string _PropertyName;
            private readonly INotifyPropertyChanged _PropertyContainer;
            private bool disposedValue;
            #endregion Private Fields

            #region Public Constructors
            /// <summary>
            /// A null container or blank name leaves both fields null and subscribes to nothing;
            /// such a wrapper never fires but can still enter the command's list.
            /// </summary>
            public BelradorCommandCanExecutePropertyWrapper(INotifyPropertyChanged propertyContainer, string propertyName)
            {
                if (propertyContainer == null)
                {
                    return;
                }

                if (string.IsNullOrWhiteSpace(propertyName))
                {
                    return;
                }

                _PropertyContainer = propertyContainer;
                _PropertyName = propertyName;
                _PropertyContainer.PropertyChanged += _PropertyContainer_PropertyChanged;
            }
            #endregion Public Constructors

            #region Public Methods and Operators
            public static bool operator !=(BelradorCommandCanExecutePropertyWrapper item1, BelradorCommandCanExecutePropertyWrapper item2) => !(item1 == item2);

            public static bool operator ==(BelradorCommandCanExecutePropertyWrapper item1, BelradorCommandCanExecutePropertyWrapper item2)
            {
                if (item1 is null)
                {
                    return item2 is null;
                }

                return item1.Equals(item2);
            }

            public bool Equals(BelradorCommandCanExecutePropertyWrapper other)
            {
                if (other is null)
                {
                    return false;
                }

                if (ReferenceEquals(this, other))
                {
                    return true;
                }
                else
                {
                    return GetHashCode() == other.GetHashCode();
                }
            }

            public override bool Equals(object obj)
            {
                if (obj is null)
                {
                    return false;
                }
                else if (ReferenceEquals(this, obj))
                {
                    return true;
                }
                else if (obj is BelradorCommandCanExecutePropertyWrapper wrapper)
                {
                    return Equals(wrapper);
                }
                else
                {
                    return false;
                }
            }

            /// <summary>
            /// Combines the container's and the name's hash codes with fixed multipliers, unchecked
            /// so overflow wraps; since ?? binds looser than +, a null container zeroes the first
            /// bracket and a null name makes the whole result 0.
            /// </summary>
            public override int GetHashCode() => unchecked((1816595785 * -1521134295 + _PropertyContainer?.GetHashCode() ?? 0) * -1521134295 + _PropertyName?.GetHashCode() ?? 0);
            #endregion Public Methods and Operators

            #region Private Methods
            /// <summary>
            /// Every change the container reports is traced, but only the watched name is passed
            /// on; the command reacts to the wrapper's notification whatever its name.
            /// </summary>
            private void _PropertyContainer_PropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                Debug.WriteLine($"{sender?.GetType()?.Name} Property Changed Handler: {e.PropertyName}");

                if (e.PropertyName == _PropertyName)
                {
                    RaisePropertyChanged("Changed");
                }
            }

            #region IDispose Implementation
            /// <summary>
            /// Only the first call detaches from the container; with no finalizer here, the
            /// command's Dispose is what releases it.
            /// </summary>
            private void Dispose(bool disposing)
            {
                if (!disposedValue)
                {
                    if (disposing)
                    {
                        // Free up remaining Managed Resources
                        if (_PropertyContainer != null)
                        {
                            _PropertyContainer.PropertyChanged -= _PropertyContainer_PropertyChanged;
                        }
                    }

                    disposedValue = true;
                }
            }

            public void Dispose()
            {
                Dispose(true);
            }
            #endregion IDispose Implementation
            #endregion Private Methods
        }
        #endregion Belrador Command Can Execute Property Wrapper
    }
}
