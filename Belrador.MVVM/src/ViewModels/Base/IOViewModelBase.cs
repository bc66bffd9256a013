/*
 * Abstract view model that loads and saves a TModel as a file, and keeps the file name, save
 * state, error text and file dialog filters in bindable properties. Loads and saves go through the
 * serialization helper. LoadFromPath hands the result to OnModelDeserialized, rebroadcasts every
 * public model property, and raises FileLoading and FileLoaded around the load. SaveToPath trims
 * repeated extensions, stamps the model version, and raises FileSaving and FileSaved. The
 * Extensions map is filled from DefaultExtension, DefaultSelectedExportFormat and
 * AddExtensionAndExportFormat, and it drives both the dialog filters and the extension trimming.
 * DefaultFolder and DefaultExtension must be set before the default file, its backup helper or the
 * error log path can be used.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using Belrador.Logging;
using Belrador.MVVM.Commands;
using Belrador.MVVM.Interfaces;
using Belrador.MVVM.Models.Base;
using Belrador.MVVM.Modules.FileCommands;
using Belrador.MVVM.Utils.FileBackUp;
using Belrador.MVVM.Utils.Reflection;
using Belrador.MVVM.Utils.Serialization;

namespace Belrador.MVVM.ViewModels.Base
{
	/// <summary>
	/// TModel needs a public parameterless constructor because version checking creates a throwaway
	/// instance to test whether it implements IVersionable.
	/// </summary>
	public abstract class IOViewModelBase<TModel> :
		ValidatableBindableBase,
		IDefaultFileViewModelBase,
		IFileViewModelBase,
		INotifyPropertyChanged,
		IBelradorFileInfo,
		IFileCommands,
		IDisposable
		where TModel : class, new()
	{
		#region Fields

			private readonly string _ExceptionLogName;
			private string _ExceptionLogPath;
			private bool _CheckFileVersionCompatibility;
			private string _DefaultExtension;
			private string _DefaultFolder;
			private string _DefaultSelectedExportFormat;
			private string _ErrorMessage;
			private string _FileName;
			private string _FileSavedAt;
			private bool _IsFileLoaded;
			private bool _IsFileLoading;
			private bool _PreventInvalidValuesOnFileLoad;
			private List<string> _RequiredSaveIgnoreList;
			private bool _RequireSave;
			private string _RequireSaveMessage;
			private string _SelectedFileExt;
			private string _SelectedFileName;
			private FileBackUpHelper _FileBackUpHelper;

		#endregion

		#region Event Declarations

			public delegate void FileLoadedHandler(object sender, string fileName);
			public delegate void FileLoadingHandler(object sender, string fileName);
			public delegate void FileSavedHandler(object sender, string fileName);
			public delegate void FileSavingHandler(object sender, string fileName);

		#endregion

		#region Event Definitions

			public event FileLoadedHandler FileLoaded;
			public event FileLoadingHandler FileLoading;
			public event FileSavedHandler FileSaved;
			public event FileSavingHandler FileSaving;

		#endregion

		#region Protected Properties

			protected virtual string DefaultFileName { get; } = "Default";

		#endregion

		#region Constructors

			public IOViewModelBase()
			{
				// The log name uses the runtime type, so a derived class named SettingsViewModel
				// logs to SettingsViewModelErrorLog.txt inside DefaultFolder once that is set.
				_ExceptionLogName = $"{GetType().Name}ErrorLog.txt";
				FileName = string.Empty;
				FileSavedAt = string.Empty;
				// Extensions is created before Initialize and before any extension or export
				// format setter can run, because those setters add to it.
				Extensions = new Dictionary<string, string>();
				Initialize();
			}

		#endregion

		#region Public Properties

			public static string FileExtension { get; protected set; }

			public string CurrentVersion { get; protected set; }

			public string DefaultExtension
			{
				get => _DefaultExtension;
				protected set
				{
					// A new extension is registered with the current export format label only when
					// one is set; the DefaultSelectedExportFormat setter does the reverse, so the
					// two can be set in either order.
					if (SetProperty(ref _DefaultExtension, value))
					{
						if (!Extensions.ContainsKey(value) && !string.IsNullOrEmpty(DefaultSelectedExportFormat))
						{
							Extensions.Add(value, DefaultSelectedExportFormat);
						}
						// Seeds SelectedFileExt so the dialogs preselect this extension's filter,
						// and tries to create the backup helper, which also needs DefaultFolder.
						SetSelectedFileExtIfEmpty();
						CreateFileBackUpHelper();
					}
				}
			}

			private void CreateFileBackUpHelper()
			{
				// The helper is built once, with the default file path of that moment; later
				// changes to DefaultFolder or DefaultExtension keep its original path.
				if (_FileBackUpHelper != null)
				{
					return;
				}

				if (string.IsNullOrWhiteSpace(DefaultFolder))
				{
					return;
				}

				if (string.IsNullOrWhiteSpace(DefaultExtension))
				{
					return;
				}

				_FileBackUpHelper = new FileBackUpHelper(DefaultFilePath, ".BackUp");
			}

			private bool BackUpDefaultFile()
			{
				// Returns false while no helper exists, that is, while the folder or the extension
				// has never been set.
				return _FileBackUpHelper?.BackUp() ?? false;
			}

			public void LoadNewFileDefaults()
			{
				// Resets and validates the model and points FileName at NewFilePath without
				// writing anything; with folder C:\Data\ and extension ab1, FileName becomes
				// C:\Data\New File.ab1.
				SetModelDefaultValues();
				ValidateProperties();
				FileName = NewFilePath;
			}
			public virtual string GetNewFileName()
			{
				return "New File";
			}

			/// <summary>
			/// Default folder should be set before calling this function.
			/// Attempts to load the default file, if the file does not exists, it it saves a new default file.  It then
			/// tries to loads that new default file, if that fails it saves and loads a default file again.
			/// </summary>
			public virtual bool LoadDefaultFile()
			{
				try
				{
					var success = false;
					// DoesDefaultFileExist treats a zero-length file as missing, so an empty
					// default file is overwritten without a backup.
					var defaultFileExists = DoesDefaultFileExist();
					if (defaultFileExists)
					{
						success = LoadFromDefaultFilePath();
					}
					else
					{
						SetModelDefaultValues();
						if (!SaveToPath(DefaultFilePath))
						{
							throw new Exception($"{nameof(LoadDefaultFile)}: Save initial default file {DefaultFilePath} failed");
						}
						FileErrorMessage = $"{nameof(LoadDefaultFile)}: the initial default file {DefaultFilePath} was created.";
						ExceptionLogger.WriteToFile(FileErrorMessage, _ExceptionLogPath);
						// Returns false even though a usable default file now exists;
						// FileErrorMessage tells the caller which case happened.
						return false;
					}
					if (!success)
					{
						SetModelDefaultValues();
						// The unreadable file is backed up before SaveToPath overwrites it; the
						// result of the backup is ignored.
						BackUpDefaultFile();
						if (!SaveToPath(DefaultFilePath))
						{
							throw new Exception($"{nameof(LoadDefaultFile)}: Save new default file {DefaultFilePath} failed.");
						}
						FileErrorMessage = $"{nameof(LoadDefaultFile)}: The old default file could not be loaded, a new default file {DefaultFilePath} was created.";
						ExceptionLogger.WriteToFile(FileErrorMessage, _ExceptionLogPath);
						return false;
					}
					// Only a clean load of the existing default file returns true and clears
					// RequireSave.
					RequireSave = false;
					return success;
				}
				catch (Exception e)
				{
					// The save failures thrown above land here too; they are logged and false is
					// returned.
					FileErrorMessage = e.Message;
					ExceptionLogger.WriteToFile(e, _ExceptionLogPath, true, true);
					Trace.WriteLine(e.Message);
					return false;
				}
			}
			
			/// <summary>
			/// default folder can't be empty
			/// </summary>
			public string DefaultFolder
			{
				get => _DefaultFolder;
				set
				{
					// Folder and file name are joined without a separator, so the value must end
					// in one, for example C:\Data\ giving C:\Data\SettingsViewModelErrorLog.txt.
					_ExceptionLogPath = value + _ExceptionLogName;
					_DefaultFolder = value;
					CreateFileBackUpHelper();
				}
			}
			/// <summary>
			/// LoadCommandDialog and SaveCommandDialog use this value to create the filter for the file dialogs
			/// </summary>
			public string DefaultSelectedExportFormat
			{
				get => _DefaultSelectedExportFormat;
				set
				{
					if (SetProperty(ref _DefaultSelectedExportFormat, value))
					{
						// With no extension yet, nothing is registered; the DefaultExtension
						// setter adds the pair once the extension arrives.
						if (string.IsNullOrEmpty(DefaultExtension))
						{
							return;
						}
						if (!Extensions.ContainsKey(DefaultExtension) && !string.IsNullOrEmpty(value))
						{
							Extensions.Add(DefaultExtension, value);
						}
					}
				}
			}
			[Obsolete("Use DefaultExtension")]
			public string Extension
			{
				get => _DefaultExtension;
				protected set
				{
					// Writes the same field as DefaultExtension and raises its change, but unlike
					// that setter it neither seeds SelectedFileExt nor creates the backup helper.
					if (SetProperty(ref _DefaultExtension, value, nameof(DefaultExtension)))
					{
						if (!Extensions.ContainsKey(value) && !string.IsNullOrEmpty(DefaultSelectedExportFormat))
						{
							Extensions.Add(value, DefaultSelectedExportFormat);
						}
					}
				}
			}
			public string FileErrorMessage
			{
				get => _ErrorMessage;
				protected set => SetProperty(ref _ErrorMessage, value);
			}
			public string FileName
			{
				get => _FileName;
				protected set
				{
					if (SetProperty(ref _FileName, value))
					{
						// ShortFileName is computed from FileName, so bindings to it are refreshed
						// here.
						RaisePropertyChanged(nameof(ShortFileName));
					}
				}
			}
			public string FileSavedAt
			{
				get => _FileSavedAt;
				protected set => SetProperty(ref _FileSavedAt, value);
			}
			public bool IsFileLoaded
			{
				get => _IsFileLoaded;
				// Only a successful LoadFromPath sets this, and this class never sets it back to
				// false.
				private set => SetProperty(ref _IsFileLoaded, value);
			}
			public bool IsFileLoading
			{
				get => _IsFileLoading;
				protected set => SetProperty(ref _IsFileLoading, value);
			}
			public bool IsRefreshing { get; private set; }
			public BelradorCommand LoadCommand { get; private set; }

			public BelradorCommand LoadDefaultCommand { get; private set; }

			public BelradorCommand NewFileCommand { get; private set; }

			public BelradorCommand SaveToCurrentFileCommand { get; private set; }

			public bool RequireSave
			{
				get => _RequireSave;
				set => SetProperty(ref _RequireSave, value);

			}
			public virtual string RequireSaveMessage => _RequireSaveMessage;

			public BelradorCommand SaveCommand { get; private set; }

			public BelradorCommand SaveDefaultCommand { get; private set; }
			[Obsolete("Use DefaultSelectedExportFormat")]
			public string SelectedExportFormat
			{
				get => _DefaultSelectedExportFormat;
				set
				{
					if (SetProperty(ref _DefaultSelectedExportFormat, value, nameof(DefaultSelectedExportFormat)))
					{
						// As in DefaultSelectedExportFormat, nothing is registered while the
						// extension is unset.
						if (!string.IsNullOrEmpty(DefaultExtension) && !Extensions.ContainsKey(DefaultExtension) && !string.IsNullOrEmpty(value))
						{
							Extensions.Add(DefaultExtension, value);
						}
					}
				}
			}
			public string SelectedFileExt
			{
				get => _SelectedFileExt;
				private set => SetProperty(ref _SelectedFileExt, value);
			}
			public string SelectedFileName
			{
				get => _SelectedFileName;
				private set => SetProperty(ref _SelectedFileName, value);
			}
			public string ShortFileName
			{
				get
				{
					var returnValue = "";
					// A blank FileName shows a placeholder, and a name that FileInfo rejects is
					// logged and yields an empty string, so the getter does not throw.
					if (string.IsNullOrWhiteSpace(FileName))
					{
						returnValue = "File Not Loaded";
					}
					else
					{
						try
						{
							var fileInfo = new FileInfo(FileName);
							returnValue = fileInfo.Name;
						}
						catch (Exception e)
						{
							ExceptionLogger.WriteToFile(e, _ExceptionLogPath);
						}
					}
					return returnValue;
				}
			}

		#endregion

		#region Protected Properties

			protected virtual string DefaultFilePath => $"{_DefaultFolder}{DefaultFileName}.{DefaultExtension}";

			protected virtual string NewFilePath => $"{DefaultFolder}{GetNewFileName()}.{DefaultExtension}";
			string IDefaultFileViewModelBase.DefaultFilePath => DefaultFilePath;

			protected abstract void SetModelDefaultValues();

			protected List<string> RequiredSaveIgnoreList
			{
				get
				{
					// Created on first use; Initialize normally fills it first with the names of
					// the base class's bookkeeping properties.
					if (_RequiredSaveIgnoreList == null)
					{
						_RequiredSaveIgnoreList = new List<string>();
					}
					return _RequiredSaveIgnoreList;
				}
			}
		#endregion

		#region Private Properties

		    //Auto broadcast of property to prevent refreshing the properties in the LoadFromPath function
            // this is useful in scenario where the model is being preloaded before being passed into
            // the ViewModel to be used.  Then individual properties are selectively broadcasted instead.
            private bool _AutoBroadcastOnFileLoad = true;
			private readonly List<string> _CompatibleVersions = new List<string>();
			private BelradorFileSerializationHelper<TModel>
				_SerializationHelper = new BelradorFileSerializationHelper<TModel>();
			private Dictionary<string, string> Extensions { get; }

		#endregion

		#region Abstract Properties

			protected abstract TModel Model { get; set; }

		#endregion

		#region Public Functions

			public void AllowInvalidValuesOnFileLoad()
			{
				// Turns off the PreventInvalidRangeValues step that RefreshProperties runs during
				// a load.
				_PreventInvalidValuesOnFileLoad = false;
			}

			/// <summary>
			/// called during LoadFromPath before file is loaded.  This will not be called if Path is null or does not exist.
			/// </summary>
			protected virtual void OnFileLoading()
			{
			}	
			/// <summary>
			/// called during LoadFromPath after model has deserialized, override this for custom load actions.
			/// Make sure this base function is called first in the override so Model = data; is set.
			/// </summary>
			/// <param name="data"></param>
			protected virtual void OnModelDeserialized(TModel data)
			{
				// Overrides must call this first, because LoadFromPath then rebroadcasts the
				// properties of Model, and RefreshProperties does nothing while Model is null.
				Model = data;
			}

			protected virtual void OnFileLoaded() {}

			public TModel LoadFromPathReturnModel(string path)
			{
				// Runs the same checks and deserialization as LoadFromPath, but only returns the
				// result: Model, FileName, the flags and the events stay untouched, no version
				// check runs, and every failure yields null.
				if (string.IsNullOrWhiteSpace(path))
				{
					FileErrorMessage = $"{nameof(LoadFromPath)}: path cannot be null or empty.  Data Model Type is {typeof(TModel).Name}";
					ExceptionLogger.WriteToFile(FileErrorMessage, _ExceptionLogPath);
					return default(TModel);
				}

				if (!File.Exists(path))
				{
					FileErrorMessage = $"{nameof(LoadFromPath)}: file does not exist at path {path}";
					ExceptionLogger.WriteToFile(FileErrorMessage, _ExceptionLogPath);
					return default(TModel);
				}

				try
				{
					var deserializationResult = _SerializationHelper.Deserialize(path);
					if (!deserializationResult.WasSuccessful)
					{
						throw new Exception($"Deserialization Failed. Error: {deserializationResult.ErrorMessage}");
					}
					return deserializationResult.DeserializedModel;
				}
				catch (Exception e)
				{
					FileErrorMessage = $"LoadFromPath {path} Error: {e.Message}";
					ExceptionLogger.WriteToFile($"LoadFromPath: File Path is {path}", e, _ExceptionLogPath);
					Trace.WriteLine(FileErrorMessage);
					Trace.WriteLine(e.StackTrace);
					return default(TModel);
				}
			}

			/// <summary>
			/// Don't do any FileExtension work until user wants to Load or Save,
			/// pass path into this function
			/// </summary>
			public bool LoadFromPath(string path)
			{
				if (string.IsNullOrWhiteSpace(path))
				{
					FileErrorMessage = $"{nameof(LoadFromPath)}: path cannot be null or empty.  Data Model Type is {typeof(TModel).Name}";
					ExceptionLogger.WriteToFile(FileErrorMessage, _ExceptionLogPath);
					return false;
				}

				if (!File.Exists(path))
				{
					FileErrorMessage = $"{nameof(LoadFromPath)}: file does not exist at path {path}";
					ExceptionLogger.WriteToFile(FileErrorMessage, _ExceptionLogPath);
					return false;
				}

				try
				{
					// IsFileLoading is raised first so that the hooks and event handlers below can
					// tell a load is running; the finally block lowers it on every exit from the
					// try.
					IsFileLoading = true;
					OnFileLoading();
					RaiseFileLoading(path);
					if (_CheckFileVersionCompatibility)
					{
						// Reads the version stored in the file before deserializing; an
						// incompatible version throws into the catch below and leaves Model as it
						// was.
						CheckFileVersionCompatibility(path);
					}

					var deserializationResult = _SerializationHelper.Deserialize(path);
					if (!deserializationResult.WasSuccessful)
					{
						throw new Exception($"Deserialization Failed. Error: {deserializationResult.ErrorMessage}");
					}

					// Model is replaced only after a successful deserialize.
					OnModelDeserialized(deserializationResult.DeserializedModel);
					
					if(_AutoBroadcastOnFileLoad)
					{
						// Rebroadcasts every public model property so bindings re-read the new
						// values; this is skipped when a subclass broadcasts selectively.
						RefreshProperties();
					}
					IsFileLoaded = true;
					// Cleared after the broadcast, so the freshly loaded state counts as saved;
					// FileSavedAt is blanked because no save happened.
					RequireSave = false;
					FileSavedAt = "";
					// FileName is set before FileLoaded fires, because RaiseFileLoaded passes
					// FileName to its handlers.
					FileName = path;
					OnFileLoaded();
					RaiseFileLoaded();
					return true;
				}
				catch (Exception e)
				{
					FileErrorMessage = $"LoadFromPath {path} Error: {e.Message}";
					ExceptionLogger.WriteToFile($"LoadFromPath: File Path is {path}", e, _ExceptionLogPath);
					Trace.WriteLine(FileErrorMessage);
					Trace.WriteLine(e.StackTrace);
					return false;
				}
				finally
				{
					IsFileLoading = false;
				}
			}

			public void PreventInvalidValuesOnFileLoad()
			{
				_PreventInvalidValuesOnFileLoad = true;
			}

		    /// <summary>
		    /// make sure to call the save dialog recently, because it will clean up the path that is passed
		    /// in.  i.e. Test1.ab1.ab1 becomes Test1.ab1
		    /// </summary>
		    public bool SaveToPath(string path)
			{
				if (string.IsNullOrWhiteSpace(path))
				{
					FileErrorMessage = $"{nameof(SaveToPath)}: path cannot be null or empty.  Data Model Type is {typeof(TModel).Name}";
					ExceptionLogger.WriteToFile(FileErrorMessage, _ExceptionLogPath);
					return false;
				}

				if (Model == null)
				{
					FileErrorMessage = $"{nameof(SaveToPath)}: Could not save, data model is null.  Save path is {path}";
					ExceptionLogger.WriteToFile(FileErrorMessage, _ExceptionLogPath);
					return false;
				}
			    // Repeated extensions are collapsed before anything else uses the path, so the
			    // events, FileName and the written file all see the trimmed path.
			    var adjustedPath = TrimDuplicateFileExtensions(path);

				// Raised outside the try, so an exception thrown by a handler reaches the caller
				// instead of being logged.
				FileSaving?.Invoke(this, adjustedPath);
				var isSuccessful = false;
				try
				{
					// The version stamp comes before BeforeFileSaved, so overrides see the model
					// as it will be written.
					UpdateModelToCurrentVersion();
					BeforeFileSaved();
					var serializeResult = _SerializationHelper.Serialize(adjustedPath, Model);
					if (!serializeResult.WasSuccessful)
					{
						throw new Exception($"Serialization Failed.  Was StreamWriter: {serializeResult.WasStreamWriterError}, Was Xml Serializer: {serializeResult.WasXmlSerializerError}, Error: {serializeResult.ErrorMessage}");
					}
					isSuccessful = true;
					RequireSave = false;
					FileName = adjustedPath;
					// The short time uses the current culture's format.
					FileSavedAt = $"File Saved. {DateTime.Now.ToShortTimeString()}";
					OnFileSaved();
					RaiseFileSaved();
				}
				catch (Exception e)
				{
					ExceptionLogger.WriteToFile($"{nameof(SaveToPath)}: File Path is {path}", e, _ExceptionLogPath);
					FileErrorMessage = $"StreamWriter: {adjustedPath} Error: {e.Message}";
					Trace.WriteLine(FileErrorMessage);
					Trace.WriteLine(e.StackTrace);
				}
				// Every false return from this method sets FileErrorMessage first.
				return isSuccessful;
			}
			protected virtual void OnFileSaved()
			{
			}
			/// <summary>
			/// Use this to manipulate the model before its save.  Based by Version compatibility actions would be used here.
			/// </summary>
			protected virtual void BeforeFileSaved() {}
			public bool SaveToSelectedFilePath()
			{
				// CallSaveDialog stores the chosen path in SelectedFileName, which is then saved.
				if (!CallSaveDialog())
				{
					return false;
				}
				return SaveToPath(SelectedFileName);
			}
			protected bool SaveFileFromDialog()
			{
				// Unlike CallSaveDialog, this dialog always starts on the first filter and
				// suggests DefaultFileName.
				var saveFileDialog = new SaveFileDialog
				{
					DefaultExt = DefaultExtension,
					Filter = BuildFilter(),
					FilterIndex = 1,
					InitialDirectory = DefaultFolder,
					FileName = DefaultFileName
				};
				var dialogResult = saveFileDialog.ShowDialog();
				if (dialogResult != DialogResult.OK)
				{
					return false;
				}

				return SaveToPath(saveFileDialog.FileName);
			}

			public void SetSelectedFileExt(string selectedFileExt)
			{
				SelectedFileExt = selectedFileExt;
			}

		#endregion

		#region Protected Functions

			protected void AddCompatibleVersion(string version)
			{
				// Blank versions are ignored and duplicates are kept once; the list only matters
				// for versionable models whose file version differs from CurrentVersion.
				if (string.IsNullOrWhiteSpace(version))
				{
					return;
				}
				if (!_CompatibleVersions.Contains(version))
				{
					_CompatibleVersions.Add(version);
				}
			}

			protected void AddCompatibleVersions(IEnumerable<string> versions)
			{
				if (versions == null)
				{
					return;
				}
				foreach (var version in versions)
				{
					AddCompatibleVersion(version);
				}
			}

			protected void AddExtensionAndExportFormat(string extension)
			{
				// The extension serves as its own filter label, so ab2 gives "ab2 files
				// (*.ab2)|*.ab2"; an extension already present keeps its existing label.
				if (string.IsNullOrWhiteSpace(extension))
				{
					return;
				}
				if (Extensions.ContainsKey(extension))
				{
					return;
				}
				Extensions.Add(extension, extension);
			}
			protected void AddToIgnoreList(string propertyName)
			{
				// Writes the backing list directly; Initialize creates it before the first call
				// here.
				_RequiredSaveIgnoreList.Add(propertyName);
			}

			protected bool CallLoadDialog()
			{
				// The dialog preselects the filter of SelectedFileExt; on OK the extension is read
				// from the chosen name before SelectedFileName is set, and nothing is loaded.
				var openFileDialog = new OpenFileDialog
				{
					DefaultExt = DefaultExtension,
					Filter = BuildFilter(),
					FilterIndex = GetExtensionIndex(),
					InitialDirectory = _DefaultFolder
				};
				var dialogResult = openFileDialog.ShowDialog();
				if (dialogResult != DialogResult.OK)
				{
					return false;
				}
				if (!GetSelectedFileExtFromDialogFileName(openFileDialog.FileName))
				{
					return false;
				}
				SelectedFileName = openFileDialog.FileName;
				return true;
			}
			protected void DisableAutoBroadcastOnFileLoad()
			{
				_AutoBroadcastOnFileLoad = false;
			}

			protected void DisableFileVersionCompatiblityChecking()
			{
				_CheckFileVersionCompatibility = false;
			}

			protected bool DoesDefaultFileExist()
			{
				try
				{
					// DefaultFilePath joins folder, DefaultFileName and extension, so C:\Data\
					// plus Default plus ab1 gives C:\Data\Default.ab1.
					if (!File.Exists(DefaultFilePath))
					{
						return false;
					}

					var fileInfo = new FileInfo(DefaultFilePath);
					// A zero-length file counts as missing.
					if (fileInfo.Length <= 0)
					{
						return false;
					}
					return true;
				}
				catch (Exception e)
				{
					var pathString = DefaultFilePath;
					if (string.IsNullOrWhiteSpace(pathString))
					{
						pathString = "Path is null or empty";
					}
					// Errors such as an invalid path are logged and reported as a missing file.
					ExceptionLogger.WriteToFile($"DoesDefaultFileExist: Default File Path is {pathString}", e, _ExceptionLogPath);
				}
				return false;
			}

			protected void EnableAutoBroadcastOnFileLoad()
			{
				_AutoBroadcastOnFileLoad = true;
			}

			protected void EnableFileVersionCompatiblityChecking()
			{
				_CheckFileVersionCompatibility = true;
			}

			protected void LoadDefaultExecute(object arg)
			{
				LoadFromDefaultFilePath();
			}

			protected bool LoadFromDefaultFilePath()
			{
				return LoadFromPath(DefaultFilePath);
			}

			protected void RefreshProperties()
			{
				// There is nothing to broadcast without a model, and the re-entry guard stops a
				// handler that triggers another refresh from recursing.
				if (Model == null)
				{
					return;
				}
				if (IsRefreshing)
				{
					return;
				}
				IsRefreshing = true;
				if (_PreventInvalidValuesOnFileLoad)
				{
					// PreventInvalidRangeValues runs before the broadcast, and only when
					// PreventInvalidValuesOnFileLoad enabled it.
					PreventInvalidRangeValues();
				}

				try
				{
					// The names come from the model's runtime type but are raised on this view
					// model, so bindings to view model properties of the same names re-read them.
					var properties = ReflectionHelper.GetPublicProperties(Model.GetType());
					foreach (PropertyInfo propertyInfo in properties)
					{
						RaisePropertyChanged(propertyInfo.Name); 
					}
				}
				catch (Exception e)
				{
					ExceptionLogger.WriteToFile($"{nameof(RefreshProperties)}: Data Model Type is {typeof(TModel).Name}", e, _ExceptionLogPath);
					Trace.WriteLine("IOViewModelBase.RefreshProperties() Exception");
					Trace.WriteLine(e.Message);
					Trace.WriteLine(e.StackTrace);
				}
				// AllowInvalidRangeValues runs in a continuation about 500 ms later, whether or
				// not the prevent step ran, while IsRefreshing is cleared at once.
				Task.Delay(500).ContinueWith(_ => { AllowInvalidRangeValues(); });
				IsRefreshing = false;
			}
			protected void RemoveExtensionAndExportFormat(string extension)
			{
				if (string.IsNullOrWhiteSpace(extension))
				{
					return;
				}
				if (Extensions.ContainsKey(extension))
				{
					Extensions.Remove(extension);
				}
			}
			protected void SaveDefaultExecute(object arg)
			{
				SaveToDefaultFile();
			}
			public bool SaveToDefaultFile()
			{
				return SaveToPath(DefaultFilePath);
			}
			protected void UpdateSaveCommandsCanExecute()
			{
				// Called when validation errors change so the save commands re-query HasErrors;
				// SaveToCurrentFileCommand has no can-execute check, so it stays enabled.
				SaveCommand?.RaiseCanExecuteChanged();
				SaveDefaultCommand?.RaiseCanExecuteChanged();
				SaveToCurrentFileCommand?.RaiseCanExecuteChanged();
			}
		#endregion

		#region Private Functions

			private string BuildFilter()
			{
				// Entries follow Extensions' enumeration order, which GetExtensionIndex relies on;
				// the single pair ab1 with label Setup gives "Setup files (*.ab1)|*.ab1|All files
				// (*.*)|*.*".
				var filterItems = new List<string>();
				var allExtensions = string.Empty;
				foreach (KeyValuePair<string, string> extension in Extensions)
				{
					filterItems.Add($"{extension.Value} files (*.{extension.Key})|*.{extension.Key}");
				}

				foreach (var filterItem in filterItems)
				{
					allExtensions += $"{filterItem}|";
				}

				allExtensions += "All files (*.*)|*.*";
				return allExtensions;
			}

			protected SaveFileDialog GetSaveDialog()
			{
				var saveFileDialog = new SaveFileDialog
				{
					DefaultExt = DefaultExtension,
					Filter = BuildFilter(),
					FilterIndex = GetExtensionIndex(),
					InitialDirectory = DefaultFolder,
				};
				return saveFileDialog;
			}
			private bool CallSaveDialog()
			{
				var saveFileDialog = new SaveFileDialog
				{
					DefaultExt = DefaultExtension,
					Filter = BuildFilter(),
					FilterIndex = GetExtensionIndex(),
					InitialDirectory = DefaultFolder,
				};
				var dialogResult = saveFileDialog.ShowDialog();
				if (dialogResult != DialogResult.OK)
				{
					return false;
				}
				SelectedFileName = saveFileDialog.FileName;
				return true;
			}

			private void CheckFileVersionCompatibility(string path)
			{
				var fileVersion = _SerializationHelper.GetFileVersion(path);
				if (!GetIsFileVersionCompatibleWithCurrentVersion(fileVersion))
				{
					throw new Exception($"Current version {CurrentVersion} is incompatible with file version {fileVersion}");
				}
			}
			private int GetExtensionIndex()
			{
				// The count follows the same enumeration as BuildFilter, so the index points at
				// that extension's entry in the filter.
				var currentIndex = 0;
				foreach (KeyValuePair<string, string> extension in Extensions)
				{
					currentIndex++;
					// Keys are compared with the selected extension ignoring case; with no match
					// the first filter is used. The index is 1-based, as file dialogs expect.
					if (string.Equals(extension.Key, SelectedFileExt, StringComparison.OrdinalIgnoreCase))
					{
						return currentIndex;
					}
				}
				return 1;
			}

			/// <summary>
			/// Used when Loading a file.
			/// </summary>
			private bool GetIsFileVersionCompatibleWithCurrentVersion(string fileVersion)
			{
				// This throwaway instance only tests whether TModel implements IVersionable.
				var model = new TModel();
				//check to see if TModel inherits from IVersionable
				var versionableModel = model as IVersionable;
				if (versionableModel != null)
				{
					//in this case the file version checking is effectively disabled by no versions being set
					//this can occur if the child does not call AddCompatibleVersion or AddCompatibleVersions, and has a model
					//that does not say it inherits from IVersionable
					if (string.IsNullOrWhiteSpace(CurrentVersion))
					{
						return true;
					}

					//this happens if the model is versionable but no file version control is used
					if (string.IsNullOrWhiteSpace(fileVersion))
					{
						return false;
					}
					// A file passes if its version equals CurrentVersion or was registered with
					// AddCompatibleVersion; any other version fails.
					if (fileVersion == CurrentVersion)
					{
						return true;
					}
					if (_CompatibleVersions.Contains(fileVersion))
					{
						return true;
					}
				}
				else
				{
					// Models that are not versionable always pass.
					return true;
				}
				return false;
			}
			private bool GetSelectedFileExtFromDialogFileName(string fileName)
			{ 
				if (string.IsNullOrWhiteSpace(fileName))
				{
					return false;
				}
				var returnValue = string.Empty;
				// Split always gives at least one piece; for C:\Data\Test1.ab1 the last piece,
				// ab1, becomes the extension.
				var splitFileName = fileName.Split('.');
				var splitLength = splitFileName.Length;
				if (splitLength <= 0)
				{
					return false;
				}
				// A dot in any export format label switches to two-part extensions, so X.ab4.ini
				// yields ab4.ini.
				var containsDoubleExtension = false;
				foreach (var extension in Extensions)
				{
					if (extension.Value.Contains('.'))
					{
						containsDoubleExtension = true;
					}
				}
				returnValue = splitFileName[splitLength - 1];
				if (containsDoubleExtension && splitLength > 1)
				{
					returnValue = splitFileName[splitLength - 2] + "." + returnValue;
				}
				if (string.IsNullOrWhiteSpace(returnValue))
				{
					return false;
				}
				SelectedFileExt = returnValue;
				return true;
			}

			private void Initialize()
			{
				_IsFileLoading = false;
				_RequireSaveMessage = "Save Required";
				// Seeds the ignore list with the base class's own bookkeeping property names.
				_RequiredSaveIgnoreList = new List<string>
				{
					"IsFileLoading",
					"IsFileLoaded",
					"FileName",
					"Model",
					"RequireSave",
					"FileSavedAt",
					"Errors"
				};
				AddToIgnoreList("ErrorDetail");
				
				// The commands are created once, here, so their getters return non-null commands
				// after construction.
				SaveCommand = new BelradorCommand(SaveExecute, SaveCanExecute);
				LoadCommand = new BelradorCommand(LoadExecute, LoadCanExecute);
				SaveDefaultCommand = new BelradorCommand(SaveDefaultExecute, SaveDefaultCanExecute);
				LoadDefaultCommand = new BelradorCommand(LoadDefaultExecute, LoadDefaultCanExecute);
				NewFileCommand = new BelradorCommand(NewFileCommandExecute);
				SaveToCurrentFileCommand = new BelradorCommand(SaveToCurrentFileExecute);
				// Unsubscribed in Dispose(true).
				ErrorsChanged += IOViewModelBase_ErrorsChanged;
			}
		    private void SaveToCurrentFileExecute(object obj)
		    {
		        // Saves over the current FileName; before any load or save it is empty, and
		        // SaveToPath returns false.
		        SaveToPath(FileName);
		    }

		    private void NewFileCommandExecute(object obj)
			{
				LoadNewFileDefaults();
			}

			private void IOViewModelBase_ErrorsChanged(object sender, DataErrorsChangedEventArgs e)
			{
				UpdateSaveCommandsCanExecute();
			}

			public bool LoadFileFromDialog()
			{
				var openFileDialog = new OpenFileDialog
				{
					DefaultExt = DefaultExtension,
					Filter = BuildFilter(),
					FilterIndex = 1,
					InitialDirectory = _DefaultFolder
				};
				var dialogResult = openFileDialog.ShowDialog();

				// LoadFromPath runs only when the dialog returns OK.
				return dialogResult == DialogResult.OK && LoadFromPath(openFileDialog.FileName);
			}

			public TModel LoadFileReturnModelFromDialog()
			{
				var openFileDialog = new OpenFileDialog
				{
					DefaultExt = DefaultExtension,
					Filter = BuildFilter(),
					FilterIndex = 1,
					InitialDirectory = _DefaultFolder
				};
				var dialogResult = openFileDialog.ShowDialog();
				if (dialogResult == DialogResult.OK)
				{
					return LoadFromPathReturnModel(openFileDialog.FileName);
				}
				return default(TModel);
			}
			private bool LoadCanExecute(object arg)
			{
				return true;
			}

			private bool LoadDefaultCanExecute(object arg)
			{
				return true;
			}

			private void LoadExecute(object arg)
			{
				LoadFileFromDialog();
			}

			private void RaiseFileLoaded()
			{
				FileLoaded?.Invoke(this, FileName);
			}

			private void RaiseFileLoading(string path)
			{
				FileLoading?.Invoke(this, path);
			}

			private void RaiseFileSaved()
			{
				FileSaved?.Invoke(this, FileName);
			}

			private bool SaveCanExecute(object arg)
			{
				if (HasErrors)
				{
					return false;
				}
				return true;
			}

			private bool SaveDefaultCanExecute(object arg)
			{
				if (HasErrors)
				{
					return false;
				}
				return true;
			}

			private void SaveExecute(object arg)
			{
				SaveFileFromDialog();
			}

			private void SetSelectedFileExtIfEmpty()
			{
				// An extension already chosen is kept; with no DefaultExtension, the placeholder
				// NONE matches no key, so GetExtensionIndex falls back to filter 1.
				if (!string.IsNullOrWhiteSpace(SelectedFileExt))
				{
					return;
				}
				if (string.IsNullOrWhiteSpace(DefaultExtension))
				{
					SelectedFileExt = "NONE";
					return;
				}
				SelectedFileExt = DefaultExtension;
			}

		    private string TrimDuplicateFileExtensions(string fileName)
		    {
		        if (string.IsNullOrWhiteSpace(fileName))
		        {
		            return fileName;
		        }

		        if (Extensions == null || !Extensions.Any())
		        {
		            return fileName;
		        }

		        // Only the file name is looked at and trimmed; the folders are kept as they are.
		        var folder = fileName.Substring(0, fileName.LastIndexOfAny(new[] { '\\', '/' }) + 1);
		        // With no separator, LastIndexOfAny gives -1, so the folder is empty and the whole
		        // string is the name.
		        var name = fileName.Substring(folder.Length);
		        var extensionFound = false;
		        var extensionToUse = "";
		        foreach (var extension in Extensions.Keys)
		        {
		            // Keys match anywhere in the name as substrings, and the first match in
		            // enumeration order wins.
		            if(name.Contains(extension))
		            {
		                extensionFound = true;
		                extensionToUse = extension;
		                break;
		            }
		        }

		        if (!extensionFound)
		        {
		            return fileName;
		        }

		        // An empty key matches any name, and then DefaultExtension is used instead.
		        if (string.IsNullOrWhiteSpace(extensionToUse))
		        {
		            extensionToUse = DefaultExtension;
		        }

		        //i.e. .ab4
		        var singleExtensionToUse = $".{extensionToUse}";

		        var localFileName = name;
                //i.e. ini.ini or ab4.ini
		        var derivedExtension = extensionToUse.Split('.');

		        // For the two-part extension ab4.ini, X.ab4.ini loses .ab4 and then .ini, leaving
		        // X, and .ab4.ini is appended back.
		        if (derivedExtension.Length > 1)
		        {
		            //i.e. .ini or .ab4
		            foreach (var extName in derivedExtension)
		            {
		                localFileName = localFileName.Replace($".{extName}", "");
		            }
		        }
		        else
		        {
		            // For a one-part extension, Test1.ab1.ab1 loses every .ab1, leaving Test1, so
		            // Test1.ab1 is returned with the folder.
		            localFileName = name.Replace(singleExtensionToUse, "");
		        }

		        return folder + localFileName + singleExtensionToUse;
            }

            private void UpdateModelToCurrentVersion()
			{
				var versionableModel = Model as IVersionable;
				if (versionableModel != null)
				{
					// Stamps only versionable models, and only when CurrentVersion is set.
					if (!string.IsNullOrWhiteSpace(CurrentVersion))
					{
						versionableModel.Version = CurrentVersion;
					}
				}
			}

		#endregion

        #region IDisposable Support

        ~IOViewModelBase()
        {
            // The finalizer passes false, so the event unsubscription is skipped and only the
            // serialization helper reference is dropped.
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        private bool _Disposed;

        protected virtual void Dispose(bool disposing)
        {
            // Repeated Dispose calls do nothing.
            if (_Disposed)
            {
                return;
            }

            if (disposing)
            {
                ErrorsChanged -= IOViewModelBase_ErrorsChanged;
            }
            _SerializationHelper = null;
            _Disposed = true;
        }

        #endregion
        
	}
}
