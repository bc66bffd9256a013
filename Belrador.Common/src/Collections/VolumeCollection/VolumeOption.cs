/*
 * Defines a volume option that compares by menu item name and VolumeTypes value, and builds one
 * shared list of options whose labels come from GetDisplayName. VolumeOptionCollection creates
 * each entry through GetVolumeOption. Equals and GetHashCode use the same two fields, so equal
 * options hash alike in dictionaries and sets.
 */
using System.Collections.ObjectModel;
using Belrador.Common.Collections.OptionModels;
using Belrador.Common.Enums;
using Belrador.Common.Extensions;

namespace Belrador.Common.Collections.VolumeCollection
{
    public class VolumeOption : OptionModelBase<VolumeTypes>, System.IEquatable<VolumeOption>
    {
        public VolumeOption()
        {
        }

        public VolumeOption(string displayName, VolumeTypes volumeValue) : base(displayName, volumeValue)
        {

        }

        /// <summary>
        /// Two options are equal only when MenuItemName matches under ordinal, case-sensitive
        /// comparison and Value matches.
        /// </summary>
        public bool Equals(VolumeOption other)
        {
            if (!string.Equals(MenuItemName, other.MenuItemName))
            {
                return false;
            }

            if (Value != other.Value)
            {
                return false;
            }

            return true;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // This checks the exact runtime type, so an instance of a derived type never equals a
            // plain VolumeOption.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals(obj as VolumeOption);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Multiplication binds tighter than XOR, so this computes 5161 ^ the hash of
                // Value. An enum hashes as its underlying number, so Canister1L (3) gives 5162.
                int hashCode = 13 * 397 ^ Value.GetHashCode();

                // Null and empty names both contribute 0. Continuing the example with an empty
                // name: 5162 * 397 ^ 0 = 2049314.
                int menuNameHashCode = !string.IsNullOrEmpty(MenuItemName) ? MenuItemName.GetHashCode() : 0;

                hashCode = hashCode * 397 ^ menuNameHashCode;

                return hashCode;
            }
        }
    }

    public static class VolumeOptionCollection
    {
        private static VolumeOption GetVolumeOption(VolumeTypes volume)
        {
            var displayName = volume.GetDisplayName();
            return new VolumeOption(displayName, volume);
        }

        private static ObservableCollection<VolumeOption> GetVolumeOptions()
        {
            // Nine entries. Error, Canister1_4LREV2 and Canister100mL are not offered.
            return new ObservableCollection<VolumeOption>()
            {
                GetVolumeOption(VolumeTypes.Canister450mL),
                GetVolumeOption(VolumeTypes.Canister600mL),
                GetVolumeOption(VolumeTypes.Canister1L),
                GetVolumeOption(VolumeTypes.Canister1_4L),
                GetVolumeOption(VolumeTypes.Canister2_7L),
                GetVolumeOption(VolumeTypes.Canister3_2L),
                GetVolumeOption(VolumeTypes.Canister6L),
                GetVolumeOption(VolumeTypes.Canister15L),
                GetVolumeOption(VolumeTypes.Custom)
            };
        }

        public static ObservableCollection<VolumeOption> VolumeOptions = GetVolumeOptions();
    }
}
