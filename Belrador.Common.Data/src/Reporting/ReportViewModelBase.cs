/*
 * Abstract view model base that tracks the connection behind a report, the size of its database
 * file and that size as a share of 1000 MB. It also holds the report, method and sample data that
 * derived classes set. Both the constructor and SetConnectionString run Initialize, which rebuilds
 * the ConnectionModel, recomputes the size and percentage from the file on disk, and then raises
 * change notifications for the connection properties. Those properties read through the current
 * ConnectionModel, so they change only when Initialize runs again. Derived classes implement
 * LoadInitialData and read DateOrder and TimeOrder, which both default to descending.
 */
using Belrador.Common.Data.Connections;
using Belrador.MVVM.ViewModels.Base;
using System;
using System.ComponentModel;
using System.IO;

namespace Belrador.Common.Data.Reporting
{
    public abstract class ReportViewModelBase : BelradorViewModelBase, IReportView, IGroupedTree
    {
        //Constructor
        protected ReportViewModelBase(string defaultConnectionStringName)
        {
            // A null argument throws inside ConnectionModel before any figures are computed.
            Initialize(defaultConnectionStringName);
        }

        //Fields
        private ConnectionModel _ConnectionModel;
        private string _DatabasePercentage;
        private string _DatabaseSize;
        private object _Report;
        private SampleModel _SampleModel;
        private object _Method;

        //Methods
        public abstract void LoadInitialData();

        protected ListSortDirection DateOrder { get; private set; } = ListSortDirection.Descending;
        protected ListSortDirection TimeOrder { get; private set; } = ListSortDirection.Descending;

        public void SetDateOrder(ListSortDirection sortDirection) => DateOrder = sortDirection;

        public void SetTimeOrder(ListSortDirection sortDirection) => TimeOrder = sortDirection;

        //Properties
        public string ConnectionString => _ConnectionModel.ConnectionString;

        public string DatabaseFilePath => _ConnectionModel.DatabaseFilePath;

        public string DatabaseDirectory => _ConnectionModel.DatabaseDirectory;

        /// <summary>
        /// Holds the text from GetDatabasePercentage, or null when the database file does not
        /// exist.
        /// </summary>
        public string DatabasePercentage
        {
            get => _DatabasePercentage;
            private set => SetProperty(ref _DatabasePercentage, value);
        }

        /// <summary>
        /// Holds a formatted size such as "1.5MB" from BytesToString, or null when the file is
        /// missing.
        /// </summary>
        public string DatabaseSize
        {
            get => _DatabaseSize;
            private set => SetProperty(ref _DatabaseSize, value);
        }

        public string DefaultConnectionStringName => _ConnectionModel.DefaultConnectionStringName;

        public object Method
        {
            get => _Method;
            protected set => SetProperty(ref _Method, value);
        }



        public object Report
        {
            get => _Report;
            protected set => SetProperty(ref _Report, value);
        }

        public SampleModel Samples
        {
            get => _SampleModel;
            // Unlike the other settable properties, assigning Samples raises no change
            // notification.
            protected set => _SampleModel = value;
        }


        //Methods
        public string GetDefaultConnectionString()
            => string.IsNullOrEmpty(_ConnectionModel.DefaultConnectionStringName)
            ? string.Empty
            : ConnectionSupport.GetConnectionStringFromConnectionName(_ConnectionModel.DefaultConnectionStringName);

        private void GetDatabaseInfo()
        {
            // When the file is missing, DatabaseSize and DatabasePercentage are cleared, so a
            // previous database's figures are not shown for this connection.
            if (File.Exists(DatabaseFilePath))
            {
                FileInfo fileInfo = new FileInfo(DatabaseFilePath);

                // The size must be stored first, because GetDatabasePercentage parses the
                // DatabaseSize text.
                DatabaseSize = BytesToString(fileInfo.Length);
                DatabasePercentage = GetDatabasePercentage();
            }
            else
            {
                DatabaseSize = null;
                DatabasePercentage = null;
            }
        }

        private string BytesToString(long byteCount)
        {
            string[] suffix = { "B", "KB", "MB", "GB", "TB", "PB", "EB" }; //Longs run out around EB

            // Zero is handled first because the logarithm of zero is negative infinity.
            if (byteCount == 0) { return "0" + suffix[0]; }

            long bytes = Math.Abs(byteCount);
            // For 1536 bytes, log base 1024 is about 1.58, so place is 1, and 1536 / 1024 gives
            // 1.5, producing "1.5KB".
            int place = Convert.ToInt32(Math.Floor(Math.Log(bytes, 1024)));
            double num = Math.Round(bytes / Math.Pow(1024, place), 1);
            // The sign is reapplied after scaling the absolute value, so a negative count keeps
            // its minus sign. The number is formatted with the current culture.
            return (Math.Sign(byteCount) * num).ToString() + suffix[place];
        }

        private string GetDatabasePercentage()
        {
            // Works from the formatted size string, so the percentage is relative to 1000 MB. For
            // example, "250.5MB" gives "25.1", "GB" and larger sizes give "> 100", and any "B"
            // (a digit before the B) or "KB" size gives "< 1".
            if (DatabaseSize.EndsWith("KB") || char.IsDigit(DatabaseSize[DatabaseSize.Length - 2]))
            {
                // The second-to-last-character test catches plain byte sizes such as "512B" or
                // "0B", since "MB" and larger units end in two letters.
                return "< 1";
            }
            else if (DatabaseSize.EndsWith("MB"))
            {
                // Sizes from 1000 MB up to the GB step still end in "MB", so 1010MB gives "101.0"
                // rather than "> 100". Parsing uses the current culture, the same one
                // BytesToString formatted with.
                return (Convert.ToDouble(DatabaseSize.Replace("MB", "")) / 1000 * 100).ToString("N1");
            }

            return "> 100";
        }

        private void Initialize(string defaultConnectionStringName)
        {
            // A fresh ConnectionModel replaces the old one, so every connection-derived property
            // switches at once.
            _ConnectionModel = new ConnectionModel(defaultConnectionStringName);

            // This must run after the model is replaced, because it reads DatabaseFilePath from
            // the new model.
            GetDatabaseInfo();

            UpdateView();
        }

        /// <summary>
        /// Accepts either a full connection string or a configured name; ConnectionModel decides
        /// which it is.
        /// </summary>
        protected void SetConnectionString(string connectionString) => Initialize(connectionString);

        private void UpdateView()
        {
            // These three properties are read-only pass-throughs with no setter to raise the
            // notification themselves.
            RaisePropertyChanged("ConnectionString");
            RaisePropertyChanged("DatabaseFilePath");
            RaisePropertyChanged("DatabaseDirectory");
        }
    }
}
