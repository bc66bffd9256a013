/*
 * Maps hardware item names to the names of the components that use them. At construction, every
 * property name that ReflectionHelper.GetPublicProperties returns for the listed component
 * interfaces goes into a dictionary that maps the name to itself, which marks it as unclaimed. A
 * derived property then calls SetMapItemKey with a key, and its own member name replaces the
 * value. A key can be claimed only once, and lookups by default use the calling member's name.
 */
using Belrador.MVVM.Utils.Reflection;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Belrador.SL2.Models.Base
{
	public abstract class MapBase
	{
		private Dictionary<string, string> _MapItems;
		public abstract string CalibrationPath { get; }
		public abstract string SettingsPath { get; }
		public MapBase()
		{
			// Runs before any derived constructor body, so the map is full before derived code
			// touches it.
			Initialize();
		}

		internal bool ContainsKey(string key)
		{
			return _MapItems.ContainsKey(key);
		}
		internal string GetMapItemValue([CallerMemberName]string key = "")
		{
			// Unknown keys throw KeyNotFoundException.
			return _MapItems[key];
		}

		internal IEnumerable<string> GetMapItemValues()
		{
			return _MapItems.Values;
		}

		[Obsolete("Use SetMapItemKey")]
		protected T MapItem<T>(string key, [CallerMemberName]string componentName = null)
		{
			// Behaves exactly like SetMapItemKey.
			if (_MapItems[key] != key)
			{
				throw new Exception(string.Format("{0} Key is already mapped.", key));
			}

			_MapItems[key] = componentName;

			return default(T);
		}

		/// <summary>
		/// Example: "X" starts as "X"; a property Foo calling SetMapItemKey&lt;T&gt;("X") stores
		/// "Foo", and a second claim on "X" throws. The method returns default(T), so it can serve
		/// as a property body.
		/// </summary>
		protected T SetMapItemKey<T>(string key, [CallerMemberName]string componentName = null)
		{
			if (_MapItems[key] != key)
			{
				throw new Exception(string.Format("{0} Key is already mapped.", key));
			}

			_MapItems[key] = componentName;

			return default(T);
		}

		protected void UpdateMap()
		{
			foreach (var @interface in GetType().GetInterfaces())
			{
				string typeName = @interface.Name;
				foreach (var item in @interface.GetProperties())
				{
					string name = item.Name;
					var value = item.GetValue(this);
				}
			}
		}

		private void AddMapItem(Type type)
		{
			foreach (var item in ReflectionHelper.GetPublicProperties(type))
			{
				// A property name that appears in two interfaces makes Dictionary.Add throw during
				// construction.
				_MapItems.Add(item.Name, item.Name);
			}
		}

		private void Initialize()
		{
			_MapItems = new Dictionary<string, string>();

			AddMapItem(typeof(Interfaces.IAnalogIns));
			AddMapItem(typeof(Interfaces.IAnalogOuts));
			AddMapItem(typeof(Interfaces.IGCIns));
			AddMapItem(typeof(Interfaces.IGCOuts));
			AddMapItem(typeof(Interfaces.IMPOSBits));
			AddMapItem(typeof(Interfaces.ILEDs));
			AddMapItem(typeof(Interfaces.IPressureSensors));
			AddMapItem(typeof(Interfaces.ISolenoids));
			AddMapItem(typeof(Interfaces.ITemperatureZones));
			AddMapItem(typeof(Interfaces.ITwoPosValves));
			AddMapItem(typeof(Interfaces.IVoltageSensors));
			AddMapItem(typeof(Interfaces.IMultiPositionValves));

			UpdateMap();
		}
	}
}
