/*
 * Serializable form of stored calibration: one CalibrationItem for each component, holding its
 * board, key, display name, gain and zero.
 */
using Belrador.MVVM.Models.Base;
using System.Collections.Generic;

namespace Belrador.SL2.Models.Serializable
{
	public class CalibrationCollections
	{
		public List<CalibrationItem> CalibrationItems { get; } = new List<CalibrationItem>();
	}

	public class CalibrationItem : CollectionItemBase
	{
		public byte BoardNumber { get; set; }

		public int Gain { get; set; }

		public string Key { get; set; }

		public int Zero { get; set; }
		public string DisplayName { get; set; }

		/// <summary>
		/// True while the display name still equals the key.
		/// </summary>
		public bool IsDefaultComponent
		{
			get
			{
				return DisplayName == Key;
			}
		}
	}
}
