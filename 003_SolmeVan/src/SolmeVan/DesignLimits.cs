/*
 * Holds nine serializable design limits, each a numeric value paired with a flag saying whether
 * the value applies. AreThereAnyLimits reports whether any flag is set.
 */
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Windows.Forms;
using System.Windows;
using MessageBox = System.Windows.MessageBox;
using MessageBoxButton = System.Windows.MessageBoxButton;

namespace SolmeVan
{
	[Serializable]
	public class DesignLimits 
	{
		public Limit MaxShippingWeight;
		public Limit MaxFabricatedHeight;
		public Limit MaxSlabThickness;
		public Limit MaxWallThickness;
		public Limit MinClearSpan;
		public Limit MaxClearSpan;
		public Limit MinCulvertLength;
		public Limit MaxCulvertLength;
		public Limit SpanToThkRatio;

		/// <summary>
		/// Creates all nine limits so AreThereAnyLimits can read their flags without null checks.
		/// </summary>
		public DesignLimits()
		{
			MaxShippingWeight = new Limit();
			MaxFabricatedHeight = new Limit();
			MaxSlabThickness = new Limit();
			MaxWallThickness = new Limit();
			MinClearSpan = new Limit();
			MaxClearSpan = new Limit();
			MinCulvertLength = new Limit();
			MaxCulvertLength = new Limit();
			SpanToThkRatio = new Limit();
		}

		/// <summary>
		/// Checks the flags in field order and returns true at the first one set. It returns false
		/// only when all nine are unset, as they are right after construction.
		/// </summary>
		public bool AreThereAnyLimits()
		{
			if (MaxShippingWeight.NeedToCheck == true)
				return true;
			else if (MaxFabricatedHeight.NeedToCheck == true)
				return true;
			else if (MaxSlabThickness.NeedToCheck == true)
				return true;
			else if (MaxWallThickness.NeedToCheck == true)
				return true;
			else if (MinClearSpan.NeedToCheck == true)
				return true;
			else if (MaxClearSpan.NeedToCheck == true)
				return true;
			else if (MinCulvertLength.NeedToCheck == true)
				return true;
			else if (MaxCulvertLength.NeedToCheck == true)
				return true;
			else if (SpanToThkRatio.NeedToCheck == true)
				return true;
			else
				return false;
		}

	}

	[Serializable]
	public class Limit
	{
		public double Value;
		public bool NeedToCheck;

		/// <summary>
		/// A new limit is off by default, with Value 0.0 and NeedToCheck false.
		/// </summary>
		public Limit()
		{
			Value = 0.0;
			NeedToCheck = false;
		}
	}
}
