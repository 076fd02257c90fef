/*
 * Compares doubles by absolute difference, with 1e-9 as the default tolerance and the edge
 * counting as equal, so 0.1 + 0.2 equals 0.3.
 */
using System;

namespace ProcessObjects.Framework
{
	public static class DoubleExtensions
	{
		private const double Tolerance = 1e-9;

		public static bool AreEqual(this double value, double other) => value.AreNear(other, Tolerance);

		public static bool NearZero(this double value) => value.AreNear(0, Tolerance);

		public static bool AreNear(this double value, double other, double tolerance) => Math.Abs(value - other) <= tolerance;
	}
}
