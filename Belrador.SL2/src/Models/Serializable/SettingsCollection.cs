/*
 * Serializable list of settings, each one a board number, a name and an untyped value.
 */
using System.Collections.Generic;

namespace Belrador.SL2.Models.Serializable
{
	public sealed class SettingsCollection
	{
		public List<SettingsItem> Settings { get; } = new List<SettingsItem>();
	}

	public sealed class SettingsItem
	{
		public byte BoardNumber { get; set; }
		public string Name { get; set; }
		public object Value { get; set; }
	}
}
