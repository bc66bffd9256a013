/*
 * Holds the override settings that are saved and loaded as a file: two enable flags, a comport
 * number for the unicard and for each of four ovens, and a controller type per oven. Through
 * BindableBase, each property raises a change notification only when its value actually changes.
 * The override view model relies on that to mark unsaved edits.
 */
using Belrador.Modbus.Enums;
using Belrador.MVVM.Interfaces;
using Belrador.MVVM.Models;
using TalreBex.Infrastructure.Interfaces;
using Prism.Mvvm;

namespace TalreBex.Modules.Override.Models
{
    [System.Serializable]
    public class OverrideModel : BindableBase, IOverrideModel, I3100Comports, IOvenControllers, IFileModel<OverrideModel>, IShallowCloneable<OverrideModel>
    {
        private bool _IsOvenOverrideEnabled;
        private bool _IsUnicardOverrideEnabled;

        /// <summary>
        /// Comport numbers are bytes, so only 0 to 255 can be stored.
        /// </summary>
        private byte _UnicardComport;
        private byte _Oven1Comport;        
        private byte _Oven2Comport;
        private byte _Oven3Comport;
        private byte _Oven4Comport;

        private OvenControllerType _Oven1Controller;
        private OvenControllerType _Oven2Controller;
        private OvenControllerType _Oven3Controller;
        private OvenControllerType _Oven4Controller;

        public bool IsOvenOverrideEnabled { get { return _IsOvenOverrideEnabled; } set { SetProperty(ref _IsOvenOverrideEnabled, value); } }
        public bool IsUnicardOverrideEnabled { get { return _IsUnicardOverrideEnabled; } set { SetProperty(ref _IsUnicardOverrideEnabled, value); } }
        public byte UnicardComport { get { return _UnicardComport; } set { SetProperty(ref _UnicardComport, value); } }
        public byte Oven1Comport { get { return _Oven1Comport; } set { SetProperty(ref _Oven1Comport, value); } }
        public byte Oven2Comport { get { return _Oven2Comport; } set { SetProperty(ref _Oven2Comport, value); } }
        public byte Oven3Comport { get { return _Oven3Comport; } set { SetProperty(ref _Oven3Comport, value); } }
        public byte Oven4Comport { get { return _Oven4Comport; } set { SetProperty(ref _Oven4Comport, value); } }

        public OvenControllerType Oven1Controller { get { return _Oven1Controller; } set { SetProperty(ref _Oven1Controller, value); } }
        public OvenControllerType Oven2Controller { get { return _Oven2Controller; } set { SetProperty(ref _Oven2Controller, value); } }
        public OvenControllerType Oven3Controller { get { return _Oven3Controller; } set { SetProperty(ref _Oven3Controller, value); } }
        public OvenControllerType Oven4Controller { get { return _Oven4Controller; } set { SetProperty(ref _Oven4Controller, value); } }
      
        public void SetDefaultValues()
        {
            // Only the oven flag and the four controller types are reset; the unicard flag and all
            // comports keep their current values.
            IsOvenOverrideEnabled = true;            

            Oven1Controller = OvenControllerType.None;
            Oven2Controller = OvenControllerType.None;
            Oven3Controller = OvenControllerType.None;
            Oven4Controller = OvenControllerType.None;
        }       
        /// <summary>
        /// MemberwiseClone copies every field, and the fields here are all value types, so later
        /// edits to either object do not affect the other. Inherited fields, such as the
        /// PropertyChanged delegate list, are copied too.
        /// </summary>
        public OverrideModel ShallowClone() { return (OverrideModel)this.MemberwiseClone(); }
    }
}
