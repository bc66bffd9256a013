/*
 * Keeps a rolling window of the most recent readings and exposes their mean, rounded to four
 * decimal places. The window holds at least two readings.
 */
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrador.SL2.Models.AverageValue
{
	internal sealed class AverageValueHelper : BindableBase
	{
		private readonly List<double> _Readings = new List<double>();
		private int _AverageReadingSize = 2;

		internal double AverageValue { get; private set; }
		internal void AddReadingToAverage(double value)
		{
			_Readings.Add(value);

			// Oldest readings are dropped first. Example: with a size of 2, the readings 1.0, 2.0
			// and 4.0 leave [2.0, 4.0] and an average of 3.0.
			while (_Readings.Count > _AverageReadingSize)
			{
				_Readings.RemoveAt(0);
			}

			AverageValue = Math.Round(_Readings.Average(), 4);
		}

		private void WorkInProgress()
		{
			if (_AverageReadingSize > 2)
			{
				double average = _Readings.Average();
				int count = 0;
				var diffsByIndex = new Dictionary<int, double>();
				foreach (double d in _Readings)
				{
					diffsByIndex.Add(count++, Math.Abs(d - average));
				}
				int indexClosestToAverage = diffsByIndex.First(q => q.Value == diffsByIndex.Max(x => x.Value)).Key;

				List<double> tempList = _Readings.ToList();
				tempList.RemoveAt(indexClosestToAverage);

				AverageValue = Math.Round(tempList.Average(), 4);
			}
			else
			{
				AverageValue = Math.Round(_Readings.Average(), 4);
			}
		}

		/// <summary>
		/// Sizes below 2 are raised to 2. A smaller size trims the list only on the next
		/// AddReadingToAverage.
		/// </summary>
		internal void SetAverageReadingSize(int size)
		{
			int tempSize = size;
			if (tempSize < 2)
			{
				tempSize = 2;
			}

			_AverageReadingSize = tempSize;
		}
	}
}
