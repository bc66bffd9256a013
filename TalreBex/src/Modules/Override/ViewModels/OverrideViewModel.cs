/*
 * Edits override settings by exposing an OverrideModel through pass-through properties with the
 * same names. Separately, it shows the comports the instrument currently uses. A change made
 * through the view model lands on the model, whose notification is caught here; the handler marks
 * the file as needing a save and re-raises the notification under the same name so bindings
 * refresh. File defaults point at the configuration folder with the override extension, and a
 * command opens the Windows Device Manager.
 */
using Belrador.MVVM.Commands;
using Belrador.MVVM.ViewModels;
using Belrador.MVVM.ViewModels.Base;
using TalreBex.Infrastructure.Constants;
using TalreBex.Infrastructure.Directories;
using TalreBex.Infrastructure.Interfaces;
using TalreBex.Modules.Override.Models;
using TalreBex.Models.Instruments;
using System;
using System.Diagnostics;

namespace TalreBex.Modules.Override.ViewModels
{
    public class OverrideViewModel : IOViewModelBase<OverrideModel>, IFileViewModel<OverrideModel>, IOverrideModel,
        I3100Comports, IOvenControllers
    {
        /// <summary>
        /// Current* values are filled from the instrument by LoadInitialCurrentComports and are not
        /// stored on the model, so changing them does not set RequireSave.
        /// </summary>
        private byte _CurrentUnicardComport;
        private byte _CurrentOven1Comport;
        private byte _CurrentOven2Comport;
        private byte _CurrentOven3Comport;
        private byte _CurrentOven4Comport;
        
        private OverrideModel _Model;

        public OverrideViewModel()
        {
            if (IsDesignTime)
            {
                InitializeForDesignTime();
                return;
            }

            Initialize();
        }
        public byte CurrentUnicardComport { get { return _CurrentUnicardComport; } set { SetProperty(ref _CurrentUnicardComport, value); } }
        public byte CurrentOven1Comport { get { return _CurrentOven1Comport; } set { SetProperty(ref _CurrentOven1Comport, value); } }
        public byte CurrentOven2Comport { get { return _CurrentOven2Comport; } set { SetProperty(ref _CurrentOven2Comport, value); } }
        public byte CurrentOven3Comport { get { return _CurrentOven3Comport; } set { SetProperty(ref _CurrentOven3Comport, value); } }
        public byte CurrentOven4Comport { get { return _CurrentOven4Comport; } set { SetProperty(ref _CurrentOven4Comport, value); } }

        protected override OverrideModel Model
        {
            get { return _Model; }
            set
            {
                // Swapping models moves the handler from the old model to the new one, so a
                // replaced model can no longer flag edits here.
                if (_Model != null)
                    _Model.PropertyChanged -= this.Model_PropertyChanged;

                _Model = value;

                if (_Model != null)
                    _Model.PropertyChanged += this.Model_PropertyChanged;
            }
        }
        /// <summary>
        /// These read and write straight through Model, so they need a model in place; both
        /// constructor paths create one first.
        /// </summary>
        public bool IsUnicardOverrideEnabled { get { return Model.IsUnicardOverrideEnabled; } set { Model.IsUnicardOverrideEnabled = value; } }
        public bool IsOvenOverrideEnabled { get { return Model.IsOvenOverrideEnabled; } set { Model.IsOvenOverrideEnabled = value; } }
        public byte UnicardComport { get { return Model.UnicardComport; } set { Model.UnicardComport = value; } }
        public byte Oven1Comport { get { return Model.Oven1Comport; } set { Model.Oven1Comport = value; } }
        public byte Oven2Comport { get { return Model.Oven2Comport; } set { Model.Oven2Comport = value; } }
        public byte Oven3Comport { get { return Model.Oven3Comport; } set { Model.Oven3Comport = value; } }
        public byte Oven4Comport { get { return Model.Oven4Comport; } set { Model.Oven4Comport = value; } }    
        
        public Belrador.Modbus.Enums.OvenControllerType Oven1Controller { get { return Model.Oven1Controller; } set { Model.Oven1Controller = value; } }
        public Belrador.Modbus.Enums.OvenControllerType Oven2Controller { get { return Model.Oven2Controller; } set { Model.Oven2Controller = value; } }
        public Belrador.Modbus.Enums.OvenControllerType Oven3Controller { get { return Model.Oven3Controller; } set { Model.Oven3Controller = value; } }
        public Belrador.Modbus.Enums.OvenControllerType Oven4Controller { get { return Model.Oven4Controller; } set { Model.Oven4Controller = value; } }

        public BelradorCommand DeviceManagerCommand { get; private set; }

        private void Initialize()
        {
            Model = new OverrideModel();

            DefaultExtension = FileExtensions.OVERRIDE;
            DefaultSelectedExportFormat = FileExtensions.OVERRIDE;
            DefaultFolder = Paths.Current.Configuration;

            DeviceManagerCommand = new BelradorCommand(DeviceManagerExecute, DeviceManagerCanExecute);           
        }
        private void InitializeForDesignTime()
        {
            // This assigns the field and bypasses the setter, so no handler is attached and the
            // sample values below do not set RequireSave.
            _Model = new OverrideModel();            
            UnicardComport = 9;
            Oven1Comport = 1;
            Oven2Comport = 2;
            Oven3Comport = 3;
            Oven4Comport = 4;

            CurrentUnicardComport = 99;
            CurrentOven1Comport = 11;
            CurrentOven2Comport = 12;
            CurrentOven3Comport = 13;
            CurrentOven4Comport = 14;
        }

        private bool DeviceManagerCanExecute(object obj) { return true; }
        private void DeviceManagerExecute(object arg)
        {            
            try
            {
                // Asks Windows to open the Device Manager console; any failure to launch is caught
                // and ignored without a message.
                Process.Start("devmgmt.msc");
            }
            catch (Exception)
            {               
            }
        }

        protected override void SetModelDefaultValues()
        {
            // Creating the model through the setter attaches the handler before the defaults are
            // written. Any default that differs from the current value, such as the oven flag
            // going from false to true, then sets RequireSave.
            if (Model == null)
                Model = new OverrideModel();
            Model.SetDefaultValues();
        }       
        internal void LoadInitialCurrentComports(Instrument instrument)
        {
            // The unicard port comes from the instrument-level comport, and each oven port comes
            // from its oven object.
            CurrentUnicardComport = instrument.Instrument3100Comport;
            CurrentOven1Comport = instrument.Oven1.Comport;
            CurrentOven2Comport = instrument.Oven2.Comport;
            CurrentOven3Comport = instrument.Oven3.Comport;
            CurrentOven4Comport = instrument.Oven4.Comport;
        }        
        private void Model_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Any model change counts as an unsaved edit. For example, changing Oven2Comport from
            // 2 to 5 sets RequireSave, clears FileSavedAt and raises Oven2Comport on this view
            // model. Writing the same value raises nothing, so nothing is marked.
            RequireSave = true;
            FileSavedAt = string.Empty;
            RaisePropertyChanged(e.PropertyName);
        }

        /// <summary>
        /// Returns a separate copy of the model's values that is unaffected by later edits in the
        /// view.
        /// </summary>
        public OverrideModel ShallowCloneOfUnderLyingModel() { return Model.ShallowClone(); }
        
    }
}
